/*
 * Stages a timed attack. At 5 seconds Motion plays the special-attack animation and shows the fog.
 * Once `seconds` have passed, Update hides the fog each frame, enables the afterimage effect, and
 * moves the object forward at speed units per second.
 */
using UnityEngine;

public class hekirekiissen : MonoBehaviour
{
    public SkinnedMeshAfterImage Sandevistan;
    public GameObject fog;

    public Animation anim;

    public float seconds;

    public float speed;

    private float startTime;

    private void Start()
    {
        startTime = Time.time;
        Invoke("Motion", 5);
    }

    private void Update()
    {
       

        if (Time.time - startTime > seconds)
        {
            fog.SetActive(false);
            Sandevistan.enabled = true;
            transform.Translate(Vector3.forward * (Time.deltaTime * speed));
        }
    }

    void Motion()
    {
       
        anim.CrossFade("SwordMasterSpecialAttack", 0.5f);

        fog.SetActive(true);

    }
}
