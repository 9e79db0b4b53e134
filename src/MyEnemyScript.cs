/*
 * Takes damage from trigger contacts with objects tagged objectToReduceHealth, reading the amount
 * from their DamageObjectInfo. It plays a hit clip when damaged and a death clip when it dies.
 */
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class MyEnemyScript : MonoBehaviour
{
    public float health = 100;
    public String objectToReduceHealth = "DamageObject";
    public AudioSource audioSource;
    public AudioClip[] audioClips;
    public bool isDead;


    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag(objectToReduceHealth) && isDead==false)
        {
            ReduceHealth(other.GetComponent<DamageObjectInfo>().damage);
        }
    }

    void ReduceHealth(float reductionAmount)
    {
        // The hit clip (index 0) starts only when nothing else is playing.
        if (!audioSource.isPlaying)
        {
            audioSource.clip = audioClips[0];
            audioSource.Play();
        }
        health -= reductionAmount;
        
        // Death needs health strictly below zero: 100 health after two hits of 50 is 0 and still
        // alive, and a third hit kills.
        if (health < 0)
        {
            Dead();
        }
    }

    void Dead()
    {
        audioSource.Stop();
        audioSource.clip = audioClips[1];
        audioSource.Play();
        // Setting isDead makes OnTriggerEnter ignore any further hits.
        isDead = true;
    }
}
