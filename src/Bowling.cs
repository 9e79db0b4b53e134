/*
 * Starts a bowling run when the player enters this trigger while a run is ready and none is
 * active.
 */
using UnityEngine;

public class Bowling : MonoBehaviour
{
    [SerializeField] GameObject[] pinguins;

    public bool bowlingReady;
    public bool isbowling;

    public BowlingMode BowlingMode;
    public Animation playerAnim;
    public PlayerPenguin PlayerPenguin;
    public Collider playerCollider;
    public GameObject slidingCollider;

    public bool SoundPlayed;
    public AudioSource audioSource;


    private void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player") && !isbowling && bowlingReady)
        {
            // Hands control from the player's movement script to BowlingMode and swaps in the
            // sliding collider; BowlingEndTrigger.EndBowling undoes each step.
            PlayerPenguin.enabled = false;
            playerCollider.enabled = false;
            slidingCollider.SetActive(true);
            playerAnim.CrossFade("StaySliding");
            isbowling = true;
            bowlingReady = false;
            BowlingMode.enabled = true;
            SoundPlayed = false;
        }
    }

}
