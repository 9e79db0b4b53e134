/*
 * Ends a bowling run when the player reaches this trigger, optionally knocking them sideways
 * first, then counts toppled pins three seconds later.
 */
using UnityEngine;
using TMPro;
public class BowlingEndTrigger : MonoBehaviour
{
    public Bowling bowling;
    public bool bbung;
    public float bbungForce = 100f;
    public AudioSource AudioSource;
    public BowlingPenguin bp;

    private void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player") && bowling.isbowling)
        {
            if (bbung) {
                knockSideways(other);
            }
            EndBowling();
        }
    }

    private void knockSideways(Collider other)
    {
        Rigidbody rb = bowling.BowlingMode.playerRigid;
        // Pushes along this trigger's local right axis, so rotating the trigger changes the knock
        // direction.
        Vector3 side = transform.TransformDirection(Vector3.right);
        side.Normalize();
        rb.AddForce(side*bbungForce, ForceMode.Impulse);
        AudioSource.Play();
    }

    public void EndBowling()
    {
        bowling.PlayerPenguin.enabled = true;
        bowling.playerCollider.enabled = true;
        bowling.slidingCollider.SetActive(false);
        bowling.BowlingMode.enabled = false;
        bowling.isbowling = false;
        bp.transform.GetComponent<PressEtoTalk>().NextConversation();
        // The delay lets pins finish falling before they are counted; Invoke finds the method by
        // its name string.
        Invoke("BowlingScore", 3f);
    }

    public void BowlingScore()
    {
        foreach (Transform p in bp.Pinguins)
        {
            // A pin counts as down when its up axis tilts more than about 49 degrees from
            // vertical.
            if (Vector3.Dot(p.up,Vector3.up)<0.66f)
            {
                bp.score++;
            }
        }
    }
}
