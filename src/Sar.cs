/*
 * Moves toward the player object found by name, and knocks the player back on contact.
 */
using UnityEngine;

public class Sar : MonoBehaviour
{
    Rigidbody rigid;

    void Start()
    {
        
    }

    void Update()
    {
        Vector3 player = GameObject.Find("Super Third Person Controller").transform.position;
        // The step is 0.01 units per frame and is not scaled by frame time.
        transform.position = Vector3.MoveTowards(transform.position, player, 0.01f);
    }

    void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag == "Player")
        {
            other.rigidbody.freezeRotation = false;
            // Example: a player 2 units along x gives (2, 1, 0), an impulse of (30, 15, 0), and a
            // torque ten times as large.
            Vector3 hitMonsterVec = other.transform.position - transform.position;
            hitMonsterVec += Vector3.up;
            other.rigidbody.AddForce(hitMonsterVec * 15, ForceMode.Impulse);
            other.rigidbody.AddTorque(hitMonsterVec * 150, ForceMode.Impulse);
        }
    }
}
