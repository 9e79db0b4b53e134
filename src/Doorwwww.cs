/*
 * Swings a door open only once. Interact starts OpenDoor and returns true the first time and false
 * after that. The coroutine removes this component when the swing ends.
 */
using System.Collections;
using SUPERCharacter;
using UnityEngine;



public class Doorwwww : MonoBehaviour, IInteractable
{
    public float openAngle = -105;
     public bool reverse;

    public bool doorOpen;

    public bool Interact()
    {
        if (!doorOpen)
        {
            StartCoroutine(OpenDoor());
            doorOpen = true;
            return true;
            
        }
        else
        {
            return false;
        }
     
    }
    
    
    IEnumerator OpenDoor()
    {
        float alpha = 0;
        float newY;
        // The target yaw is the current yaw plus openAngle, or minus it when reverse is set; with
        // the default -105, a yaw of 0 becomes -105, or 105 with reverse.
        newY = transform.localEulerAngles.y + (reverse ? -openAngle : openAngle);
        while (alpha < 1)
        {
            // Each frame moves a growing fraction from the current rotation toward the target; the
            // loop ends once alpha reaches 1, after about one second.
            transform.localRotation = Quaternion.Lerp(transform.localRotation,Quaternion.Euler(0f, newY, 0f), alpha);
            alpha += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        Destroy(this);
        yield return null;

    }
}
