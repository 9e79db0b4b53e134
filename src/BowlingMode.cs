/*
 * Pushes the player down the lane each physics step while enabled, with steering that weakens over
 * time, and ends the run after 10 seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BowlingMode : MonoBehaviour
{
    public Rigidbody playerRigid;
    public Transform playerTransform;
    public float acc;
    public float maxhAcc=1f;
    public float minhAcc=0.2f;
    public float timeToReachTarget = 0.5f;
    public BowlingEndTrigger BowlingEndTrigger;
    private float hAcc;
    private float timeWhenstart;

    private void OnEnable() 
    {
        hAcc = maxhAcc;
        timeWhenstart = Time.time;
    }

    private void FixedUpdate() 
    {
        float input = Input.GetAxis("Horizontal");
        Vector3 horizontal = playerTransform.TransformDirection(Vector3.right);
        Vector3 forward = playerTransform.TransformDirection(Vector3.forward);
        LerpAcc();
        // Steering input scales only the sideways part, so full input with hAcc 1 gives equal
        // forward and sideways push.
        Vector3 direction = forward + horizontal * input * hAcc;
        playerRigid.AddForce(direction * acc * Time.fixedDeltaTime, ForceMode.Impulse);
    }

    void LerpAcc()
    {
        float elapsedTime = Time.time - timeWhenstart;
        if (elapsedTime>10)
        {
            BowlingEndTrigger.EndBowling();
        }
        if (hAcc > minhAcc)
        {
            float elapsedFraction = elapsedTime / timeToReachTarget;
            // With the defaults, at 0.25 s the fraction is 0.5 and hAcc is 0.6; at 0.5 s it
            // reaches minhAcc and stops changing.
            hAcc = Mathf.Lerp(maxhAcc, minhAcc, elapsedFraction);
        }
    }
}
