using UnityEngine;

public class AutoRot : MonoBehaviour
{
    public float rotSpeed;
    float t;
    Vector3 startAngles;

    void Start()
    {
        startAngles = transform.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        // t is total elapsed time, so the Y angle is set outright from the starting angles, not
        // added per frame; rotSpeed is degrees per second.
        t += Time.deltaTime;
        transform.eulerAngles = new Vector3(startAngles.x, startAngles.y + t * rotSpeed, startAngles.z);
    }
}
