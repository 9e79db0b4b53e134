/*
 * Re-renders the probe each frame at the main camera's mirror image across z = 0, so a camera at z
 * 5 puts it at -5.
 */
using UnityEngine;

public class RealtimeReflection1 : MonoBehaviour
{
    ReflectionProbe probe;
    private void Awake()
    {
        probe = GetComponent<ReflectionProbe>();
    }
    void Update()
    {
        probe.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, -Camera.main.transform.position.z);

        probe.RenderProbe();
    }
}
