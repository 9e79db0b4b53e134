/*
 * Removes this fox 3 seconds after it is hit by an object named "Fox Drink_(Clone)".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JailFox : MonoBehaviour
{
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
    }
    
    
    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.name == "Fox Drink_(Clone)")
        {
            StartCoroutine(DiEaDiE());
        }
    }

    IEnumerator DiEaDiE()
    {
        yield return new WaitForSeconds(3f);
        // JailFoxAttackTrigger reads this flag, and checks whether the fox has been destroyed,
        // before it deals damage.
        anim.SetBool("IsDie", true);
        Destroy(gameObject);
    }
}
