/*
 * Checks each collider entering, staying in or leaving this trigger for the Player tag. All three
 * handlers have empty bodies.
 */
using UnityEngine;

public class umpa : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
        }
    }

}
