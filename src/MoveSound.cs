/*
 * Empty component: its Start and Update do nothing.
 */
using UnityEngine;

public class MoveSound : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
