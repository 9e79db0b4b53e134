/*
 * Makes a keeper chase a ball tagged SBall once the ball enters its trigger, stop when it reaches
 * a GoalDae zone, and walk back to backPos when the ball leaves. FixedUpdate pushes the keeper
 * toward whichever transform is in target. Update keeps it facing sbPos during a chase or while it
 * is in the zone.
 */
using UnityEngine;

public class SoccerGoalKeeper : MonoBehaviour
{
    private float moveSpeed = 8.0f;
    private Transform target;
    public Transform backPos;
    public Transform sbPos;
    public Animation anim;
    private Rigidbody rigid;
    private bool tOn = false;
    private bool gOn = false;

    void Awake()
    {
        rigid = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if (tOn || gOn)
        {
            transform.LookAt(sbPos);
        }
    }

    void FixedUpdate()
    {
        if (target != null)
        {
            var dir = target.position - transform.position;
            dir = dir.normalized;
            // Acceleration mode ignores mass, so the push is 8 units per second squared toward
            // target, whatever the distance.
            rigid.AddForce(dir * moveSpeed, ForceMode.Acceleration);
        }
    }
    
    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("SBall"))
        {
            target = col.gameObject.transform;
            tOn = true;
            anim.CrossFade("Sliding");
        }

        if (col.CompareTag("GoalDae"))
        {
            // The gOn guard makes further GoalDae entries do nothing until an exit clears it.
            if (!gOn)
            {
                target = null;
                rigid.velocity = Vector3.zero;
                rigid.angularVelocity = Vector3.zero;
                gOn = true;
                anim.CrossFade("idle");
            }
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.CompareTag("GoalDae"))
        {
            gOn = false;
        }

        if (col.CompareTag("SBall"))
        {
            transform.LookAt(backPos);
            target = backPos;
            rigid.velocity = Vector3.zero;
            rigid.angularVelocity = Vector3.zero;
            anim.CrossFade("walk");
            tOn = false;
        }
    }
}
