/*
 * Plays a death animation and then removes the camel after it is hit by an object named "Fox
 * Drink_(Clone)".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Camel : MonoBehaviour
{
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
    }
    
    private void OnCollisionEnter(Collision other)
    {
        // Unity names an instantiated prefab clone with a "(Clone)" suffix, so only spawned drinks
        // match this test, and each such hit starts another coroutine.
        if (other.gameObject.name == "Fox Drink_(Clone)")
        {
            StartCoroutine(DiEDiE());
        }
    }

    IEnumerator DiEDiE()
    {
        anim.SetBool("isDie", true);
        // The 4 s wait lets the isDie animation play before Destroy removes the object.
        yield return new WaitForSeconds(4f);
        Destroy(gameObject);
    }
}
