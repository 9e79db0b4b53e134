/*
 * Publishes this object in a static field on Awake, so other scripts can reach the player
 * directly.
 */
using UnityEngine;

public class PlayerTransformStatic : MonoBehaviour
{
    public static GameObject playerGameObject;

    private void Awake()
    {
        playerGameObject = gameObject;
    }
}
