/*
 * Drives a cutscene camera: each event index snaps it to a start transform, then it glides toward
 * the matching target transform every frame.
 */
using UnityEngine;

public class EventsceneCameraMove : MonoBehaviour
{
    public Transform[] startPositions;
    public Transform[] targetPositions;
    /// <summary>
    /// -1 leaves the camera untouched; any other value must index both arrays.
    /// </summary>
    public int eventNum = -1;

    public float moveSpeed;
    private bool _init = false;
    void Start()
    {
        if (eventNum == -1) return;
        transform.position = startPositions[eventNum].position;
        transform.localRotation = startPositions[eventNum].localRotation;
    }

    public void PositionChange()
    {
        // The first call only arms the camera, so it is the second call that advances to the next
        // event.
        if (_init == false)
        {
            _init = true;
            return;
        }
        eventNum += 1;
        transform.position = startPositions[eventNum].position;
        transform.localRotation = startPositions[eventNum].localRotation;
    }
    private void LateUpdate()
    {
        if (eventNum == -1) return;
        Vector3 targetPosition = targetPositions[eventNum].position;
        // moveSpeed is a fraction per frame, not scaled by frame time: 0.1 covers a tenth of the
        // remaining gap each frame. Rotation is not blended.
        transform.position = Vector3.Lerp(transform.position, targetPosition, moveSpeed);
    }
}
