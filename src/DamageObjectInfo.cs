/*
 * Holds a fragility flag and damage amount set per object.
 */
using UnityEngine;

public class DamageObjectInfo : MonoBehaviour
{
    public bool isFragile;
    public float damage;
}
