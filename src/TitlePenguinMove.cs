/*
 * Slides the object along +x at a steady 3 units per second.
 */
using UnityEngine;

public class TitlePenguinMove : MonoBehaviour
{
    void Update()
    {
        transform.position += new Vector3(3.0f, 0.0f, 0.0f) * Time.deltaTime;
    }
}
