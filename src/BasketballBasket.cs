/*
 * Adds a basketball point when an Item-tagged collider enters this trigger.
 */
using UnityEngine;

public class BasketballBasket : MonoBehaviour
{
    [SerializeField] BasketballMode bm;

    private void OnTriggerEnter(Collider other) 
    {
        if (other.CompareTag("Item"))
            bm.AddScore();
    }
}
