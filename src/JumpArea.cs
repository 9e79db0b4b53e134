/*
 * Sets the player's isJump to false when a collider that is not tagged Player stays in this
 * trigger, then waits out a 0.7 second cooldown. A non-Player collider leaving the trigger sets
 * isJump back to true.
 */
using System.Collections;
using UnityEngine;

public class JumpArea : MonoBehaviour
{
    public PlayerPenguin player;
    public bool fuckyou;
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            return;
        }

        // While this flag is set, no new coroutine starts. JumpFalse clears it after 0.7 seconds,
        // and InCar also clears it on exit.
        if (fuckyou)
        {
            return;
        }
        StartCoroutine(JumpFalse());
    }

    private void OnTriggerExit(Collider other)
    {
        //areaout에 관련된거 
        if (!other.CompareTag("Player"))
        {
            if (player.isJump == false)
            {
                player.isJump = true;
            }
            return;
        }
    }

    private IEnumerator JumpFalse()
    {
        fuckyou = true;
        player.isJump = false;
        yield return new WaitForSeconds(0.7f);
        fuckyou = false;
    }
}
