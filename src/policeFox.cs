using UnityEngine;

/// <summary>
/// Plays the attack trigger once when attack is set from outside.
/// </summary>
public class policeFox : MonoBehaviour
{
    private Animator anim;
    public bool attack = false;
    // Start is called before the first frame update
    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (attack)
        {
            attacka();
        }
    }

    public void attacka()
    {
        anim.SetTrigger("isAttack");
        // Clears the flag so the trigger fires once per request.
        attack = !attack;
    }
}
