using UnityEngine;

/// <summary>
/// Player camera: turns with the mouse, pitch held within clampAngle, and follows objectTofollow,
/// sitting behind it at a distance kept between minDistance and maxDistance. Disabling it freezes
/// the camera.
/// </summary>
public class CameraMovement : MonoBehaviour
{
    public Transform objectTofollow;
    public float followSpeed = 10f;
    public float clampAngle = 70f;
    public float minDistance = 3f;
    public float maxDistance = 3f;

    /// <summary>
    /// In the car the heading follows the car; in the scope the mouse turns at a quarter speed.
    /// </summary>
    public bool carMode;
    public bool snipeMode;

    private const float Sensitivity = 100f;

    private Vector3 pivot;
    private float distance;

    void Start()
    {
        distance = Vector3.Distance(transform.position, objectTofollow.position);
    }

    void Update()
    {
        // The angles and the follow point are read back each frame, so a rotation or position set
        // by another script is kept.
        pivot = transform.position + transform.forward * distance;
        float speed = snipeMode ? Sensitivity / 4 : Sensitivity;
        float pitch = transform.eulerAngles.x > 180f ? transform.eulerAngles.x - 360f : transform.eulerAngles.x;
        float rotX = Mathf.Clamp(pitch - Input.GetAxis("Mouse Y") * speed * Time.deltaTime, -clampAngle, clampAngle);
        float rotY = transform.eulerAngles.y + Input.GetAxis("Mouse X") * speed * Time.deltaTime;
        if (carMode)
        {
            rotY = objectTofollow.eulerAngles.y;
        }
        transform.rotation = Quaternion.Euler(rotX, rotY, 0);
    }

    void LateUpdate()
    {
        pivot = Vector3.MoveTowards(pivot, objectTofollow.position, followSpeed * Time.deltaTime);
        distance = Mathf.Clamp(distance, minDistance, maxDistance);
        transform.position = pivot - transform.forward * distance;
    }
}
