/*
 * Makes the mouse cursor visible and unlocked once, when this component starts.
 */
using UnityEngine;

public class CursorON : MonoBehaviour
{
    void Start()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }
}
