/*
 * Turns an NPC hostile. The first Weapon-tagged trigger entry enables EnemyHuman, then removes
 * this component so the switch happens once.
 */
using UnityEngine;

public class NpcChangeEnemy : MonoBehaviour
{

    CapsuleCollider _capsuleCollider;
    EnemyHuman _enemyHuman;

    void Awake()
    {
        _capsuleCollider = GetComponent<CapsuleCollider>();
        _enemyHuman = GetComponent<EnemyHuman>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Weapon"))
        {
            _enemyHuman.enabled = true;
            Destroy(gameObject.GetComponent<NpcChangeEnemy>());
        }
    }

}
