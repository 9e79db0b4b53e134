/*
 * Draws a line between startPoint and endPoint with the attached LineRenderer. Start sets the
 * point count to two, and every frame both ends are rewritten so the rope follows the objects as
 * they move.
 */
using UnityEngine;

public class IceRope : MonoBehaviour
{
    public GameObject startPoint;
    public GameObject endPoint;

    /// <summary>
    /// Cached once in Start, so startPoint and endPoint must be assigned before the first frame.
    /// </summary>
    Transform startPointTransform;
    Transform endPointTransform;
    LineRenderer lineRenderer;

    // Start is called before the first frame update
    void Start()
    {
        startPointTransform = startPoint.transform;
        endPointTransform = endPoint.transform;
        lineRenderer = GetComponent<LineRenderer>();

        lineRenderer.positionCount = 2;
        lineRenderer.SetPosition(0, startPointTransform.position);
        lineRenderer.SetPosition(1, endPointTransform.position);
    }

    // Update is called once per frame
    void Update()
    {
        lineRenderer.SetPosition(0, startPointTransform.position);
        lineRenderer.SetPosition(1, endPointTransform.position);
    }
}
