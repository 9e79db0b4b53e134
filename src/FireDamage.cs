/*
 * Takes 50 health from the player each time a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class FireDamage : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
       if(other.CompareTag("Player"))
        {
            StaticInfoholder.PlayerTransform.GetComponent<PlayerPenguin>().health -= 50;
        }
    }
}
