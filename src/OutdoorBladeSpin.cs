/*
 * Turns the blade 30 degrees about its local z axis every physics step.
 */
using UnityEngine;

public class OutDoorBladeSpin : MonoBehaviour
{
    private void FixedUpdate()
    {
        transform.Rotate(0,0,30);
    }
}
