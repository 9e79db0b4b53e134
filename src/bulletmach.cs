/*
 * Controls a projectile's lifetime: it removes itself 1.4 seconds after it spawns, or when it
 * touches an object tagged Floor or Wall.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bulletmach : MonoBehaviour
{
    public int damage;
    public bool melee;
    public bool cyberJump;


    bool shot;

    void Awake()
    {

        if(!shot)
        StartCoroutine(Timer());

    }

    IEnumerator Timer()
    {
        yield return new WaitForSeconds(1.4f);

        Destroy(gameObject);

        shot = !shot;
    }

    private void OnCollisionEnter(Collision collision)
    {
            // This is skipped only when melee and cyberJump are both true; in every other
            // combination, floor and wall hits remove the object.
            if (!melee || !cyberJump)
            {
                if (collision.gameObject.tag == "Floor")
                {
                    Destroy(gameObject);
                }

                else if (collision.gameObject.tag == "Wall")
                {
                    Destroy(gameObject);
                }
            }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Applies the same rule as the collision handler, so both trigger and solid colliders
        // work.
        if (!melee|| !cyberJump)
        {
            if (other.gameObject.tag == "Floor")
            {
                Destroy(gameObject);
            }

            else if (other.gameObject.tag == "Wall")
            {
                Destroy(gameObject);
            }
        }
    }
}
