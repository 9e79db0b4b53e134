/*
 * Both lifecycle methods are empty, so this component does nothing.
 */
using UnityEngine;

public class TitleCamera : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
