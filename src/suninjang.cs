using UnityEngine;

public class suninjang : MonoBehaviour
{
    Rigidbody _rigid;
    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Player"))
        {

            // Int Range excludes the max, so this is 150 to 300.
            int random = UnityEngine.Random.Range(150, 301);
            // These two opposite impulses are equal in size and cancel, so the net push is zero.
            // Only the 140 damage has any effect.
            StaticInfoholder.PlayerTransform.GetComponent<Rigidbody>().AddForce(transform.right * -random, ForceMode.Impulse);
            StaticInfoholder.PlayerTransform.GetComponent<Rigidbody>().AddForce(transform.right * random, ForceMode.Impulse);
            StaticInfoholder.PlayerTransform.GetComponent<PlayerPenguin>().health -= 140;
        }
    }
}
