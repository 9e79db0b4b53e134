/*
 * Plays a one-time ghost fly-by the first time something enters this trigger. The ghost is shown,
 * moved from sPos to ePos over about 4 seconds, then hidden.
 */
using UnityEngine;

public class TposeGhost : MonoBehaviour
{
   public GameObject Ghost;
   public Transform sPos;
   public Transform ePos;
   private bool Triggered;

   private void OnTriggerEnter(Collider other)
   {
      if (Triggered)
         return;
      Triggered = true;
      Ghost.SetActive(true);
      StartCoroutine(GhostMove());
      // Disabling the component does not stop the coroutine just started; the Triggered flag is
      // what guards against repeat entries.
      enabled = false;
   }

   System.Collections.IEnumerator GhostMove()
   {
      Transform t = Ghost.transform;
      var progress = 0f;

      while (true)
      {
         progress += Time.fixedDeltaTime * 0.25f;
         // Both endpoints are read again each physics step, so moving markers are followed.
         t.position = Vector3.Lerp(sPos.position, ePos.position, progress);
      
         if (progress >= 1f)
         {
            break;
         }

         yield return new WaitForFixedUpdate();
      }
      
      Ghost.SetActive(false);
      yield return null;
   }
   
}
