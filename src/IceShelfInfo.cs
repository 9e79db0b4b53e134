/*
 * Holds one shelf's air-conditioner objects, which IceShelfsManager shows five per shelf.
 */
using UnityEngine;

public class IceShelfInfo : MonoBehaviour
{
    public GameObject[] Aircons;
}
