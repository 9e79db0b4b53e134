/*
 * Holds a GameObject reference assigned in the inspector; no behaviour is defined in this class.
 */
using UnityEngine;

public class pass_on_parent : MonoBehaviour
{
    public GameObject MyParent;
}
