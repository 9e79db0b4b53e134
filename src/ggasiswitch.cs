/*
 * Drops ironBar fallDelay seconds after the player first enters this trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ggasiswitch : MonoBehaviour
{
    public GameObject ironBar;
    public float fallDelay;
    private bool isTriggered = false;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !isTriggered)
        {
            isTriggered = true;
            StartCoroutine(FallIronBar());
        }
    }

    IEnumerator FallIronBar()
    {
        yield return new WaitForSeconds(fallDelay);

        Rigidbody rb = ironBar.GetComponent<Rigidbody>();
        // The bar stays kinematic until this point; turning that off and enabling gravity lets
        // physics drop it.
        rb.isKinematic = false;
        rb.useGravity = true;
    }
}
