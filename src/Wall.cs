/*
 * Sets freezeRotation on the rigidbody of a Player-tagged object that collides with this wall.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {
            other.rigidbody.freezeRotation = true;
        }
    }
}
