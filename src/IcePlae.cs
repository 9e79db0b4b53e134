/*
 * Lets the player cut this ice piece by pressing E while a GameController-tagged collider is in
 * its trigger. Each cut raises the static OrcaQuest.RopeIceCut count by one and destroys the
 * piece, so each piece counts once.
 */
using UnityEngine;

public class IcePlae : MonoBehaviour
{
   
   bool onLook;
    private void Update() {


        if(onLook && Input.GetKeyDown(KeyCode.E)){
            OrcaQuest.RopeIceCut++;
            Destroy(gameObject);
        }
    }
   private void OnTriggerStay(Collider other) {
        if (other.CompareTag("GameController"))
        {
            onLook = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("GameController"))
        {
            onLook = false;
        }
    }

}
