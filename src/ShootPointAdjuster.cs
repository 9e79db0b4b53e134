/*
 * Each frame casts a ray 50 units forward against layer 3 only. On a hit it moves the shoot point
 * along its local z axis to the depth of the hit object's pivot, not the hit point; with no hit it
 * sets z to 50.
 */
using UnityEngine;

public class ShootPointAdjuster : MonoBehaviour
{
    [SerializeField]
    private Transform shootPoint;
    private void Update()
    {
        if (Physics.Raycast(transform.position, transform.forward, out RaycastHit hit, 50f, 1 << 3))
        {
            shootPoint.position = hit.transform.position;
            shootPoint.localPosition = new Vector3(0, 0, shootPoint.localPosition.z);
        }
        else
        {
            shootPoint.localPosition = new Vector3(0, 0, 50f);
        }
    }
}
