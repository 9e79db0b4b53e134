/*
 * Re-renders the probe each frame at the main camera's mirror image below y = 0, so a camera at
 * height 3 puts it at -3.
 */
using UnityEngine;

public class RealtimeReflection : MonoBehaviour
{
    ReflectionProbe probe;

    private void Awake()
    {
        probe = GetComponent<ReflectionProbe>();
    }
    void Update()
    {
        probe.transform.position = new Vector3(Camera.main.transform.position.x, -Camera.main.transform.position.y, Camera.main.transform.position.z);

        probe.RenderProbe();
    }
}
