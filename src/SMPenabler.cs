/*
 * Turns on the referenced SMPboss when this component or its object is disabled.
 */
using UnityEngine;

public class SMPenabler : MonoBehaviour
{
    public SMPboss SmPboss;
    private void OnDisable()
    {
        SmPboss.enabled = true;
    }
}
