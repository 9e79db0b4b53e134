/*
 * Plays the bowling hit sound on the first player contact with any pin in a run.
 */
using UnityEngine;

public class BowlingPin : MonoBehaviour
{
    public Bowling bowling;
    private void OnCollisionEnter(Collision collision) 
    {
        if (collision.transform.CompareTag("Player") && !bowling.SoundPlayed)
        {
            bowling.audioSource.Play(); 
            bowling.SoundPlayed = true;
        }
    }
}
