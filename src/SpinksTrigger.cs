/*
 * When the player enters this trigger before the sphinx is beaten, it enables the Spinks component
 * and the wall, then destroys itself so it fires only once.
 */
using UnityEngine;

public class SpinksTrigger : MonoBehaviour
{
    public GameObject spinks;
    public GameObject spinksWall;

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player") && DataManager.instance._playerData.ContentsProgression.ContainsKey("destroy the sphinx") == false)
        {
            spinks.GetComponent<Spinks>().enabled = true;
            spinksWall.SetActive(true);
            Destroy(gameObject);
        }
    }
}
