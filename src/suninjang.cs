/*
 * When the player touches this object, it pushes the player with an impulse to one side along this
 * object's right axis and subtracts 140 health.
 */
using UnityEngine;

public class suninjang : MonoBehaviour
{
    Rigidbody _rigid;
    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Player"))
        {

            // Int Range excludes the max, so 301 makes 300 reachable: the impulse is 150 to 300.
            int random = UnityEngine.Random.Range(150, 301);
            // The push goes to one side, picked at random, along with the 140 damage.
            if (UnityEngine.Random.Range(0, 2) == 0)
                StaticInfoholder.PlayerTransform.GetComponent<Rigidbody>().AddForce(transform.right * -random, ForceMode.Impulse);
            else
                StaticInfoholder.PlayerTransform.GetComponent<Rigidbody>().AddForce(transform.right * random, ForceMode.Impulse);
            StaticInfoholder.PlayerTransform.GetComponent<PlayerPenguin>().health -= 140;
        }
    }
}
