using UnityEngine;

public class AutoRot : MonoBehaviour
{
    public float rotSpeed;
    float t;

    // Update is called once per frame
    void Update()
    {
        // t is total elapsed time, so the Y angle is set outright, not added per frame; rotSpeed
        // is degrees per second.
        t += Time.deltaTime;
        transform.eulerAngles = new Vector3(transform.rotation.x, transform.rotation.y + t * rotSpeed, transform.rotation.z);
    }
}
