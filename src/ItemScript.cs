/*
 * Spins the object by spin degrees per second on each axis.
 */
using UnityEngine;

public class ItemScript : MonoBehaviour
{
    [SerializeField]
    public Vector3 spin;

    private void Update()
    {
        transform.Rotate(spin * Time.deltaTime);
    }
}
