/*
 * Holds two transform references assigned in the inspector.
 */
using UnityEngine;

public class bulletInfoHolder : MonoBehaviour
{
    public Transform chongu;
    public Transform gunHolder;
}
