/*
 * Only holds a Hand2Obj prefab reference; its Start does nothing.
 */
using UnityEngine;

public class Hand2 : MonoBehaviour
{
    public GameObject Hand2Obj;
    void Start()
    {
        
    }
   
}
