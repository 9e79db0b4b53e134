/*
 * When enabled, spawns five swords under this object, one per JustPos entry, then disables itself.
 * JustPos needs at least five entries.
 */
using UnityEngine;

public class FlyingKatanas : MonoBehaviour
{
    public Vector3[] JustPos;

    public Transform flySwordPrefab;
    private void OnEnable()
    {
        for (int i = 0; i < 5; i++)
        {
            FlyingKatanaROT _fly = Instantiate(flySwordPrefab, this.transform).GetComponent<FlyingKatanaROT>();
            _fly.pos = JustPos[i];
            _fly.SetPos();
        }
        enabled = false;
    }
}
