/*
 * Sets the mode's onBoard flag while the player stays inside this trigger; baskets count only
 * then.
 */
using UnityEngine;

public class BasketballBoard : MonoBehaviour
{
    [SerializeField] BasketballMode bm;

    private void OnTriggerEnter(Collider other) {
        if (other.transform.CompareTag("Player"))
            bm.onBoard = true;
    }

    private void OnTriggerExit(Collider other) {
        if (other.transform.CompareTag("Player"))
            bm.onBoard = false;
    }
}
