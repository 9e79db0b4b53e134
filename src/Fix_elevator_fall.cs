/*
 * Lets the player ride a moving platform by parenting it to this object while it is inside the
 * trigger and unparenting it on exit. Only colliders tagged Player are affected.
 */
using UnityEngine;

public class Fix_elevator_fall : MonoBehaviour
{
    public float PlayerHeightLocal;
    public bool inElevator;
    public GameObject Player;
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            inElevator = true;
            Player = other.gameObject;
            Player.transform.parent = this.transform;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            inElevator = false;
            Player = null;
            other.transform.parent = null;
        }
    }
}
