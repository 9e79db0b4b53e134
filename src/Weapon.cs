/*
 * Drives a weapon's melee swing. use() runs the Swing timing only for the Melee type, and the hit
 * area and trail start disabled until a swing turns them on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Weapon : MonoBehaviour
{
    Rigidbody rigid;

    public enum Type { Melee, Range};
    public Type type;
    public int damage;
    public float rate;
    public CapsuleCollider meleeArea;
    public TrailRenderer trailEffect;

    public void use()
    {
        if(type == Type.Melee)
        {
            // Restarts by name so a fresh swing cancels any half-finished one.
            StopCoroutine("Swing");
            StartCoroutine("Swing");
        }
    }

    private void Awake()
    {
        meleeArea.enabled = false;
        trailEffect.enabled = false;
    }

    /// <summary>
    /// The hit area is live from 0.1 s to about 0.6 s plus one frame. The trail stays until about
    /// 1.1 s.
    /// </summary>
    IEnumerator Swing()
    {
        yield return new WaitForSeconds(0.1f);
        meleeArea.enabled = true;
        trailEffect.enabled = true;

        yield return null;

        yield return new WaitForSeconds(0.5f);
        meleeArea.enabled = false;

        yield return new WaitForSeconds(0.5f);
        trailEffect.enabled = false;
    }


}
