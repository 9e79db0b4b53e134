using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Four seconds after the player enters, the fox attacks for 150 unless it is dead or removed.
/// </summary>
public class JailFoxAttackTrigger : MonoBehaviour
{
    public GameObject JailFox;
    public PlayerPenguin Player;
    Animator anim;
    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            StartCoroutine(FoxAttack());
        }
    }

    IEnumerator FoxAttack()
    {
        // Read before the wait; if the fox is removed the stale reference is checked against null
        // below. A fox already gone does not attack.
        if (JailFox == null) yield break;
        anim = JailFox.GetComponent<Animator>();
        yield return new WaitForSeconds(4);
        // Unity's null check reports destroyed objects as null, so a fox killed during the wait
        // does not attack.
        if(JailFox != null && !anim.GetBool("IsDie"))
        {
            anim.SetBool("IsAttack", true);

            if (JailFox != null && !anim.GetBool("IsDie"))
            {
                Player.health -= 150;
            }
        }
    }
}
