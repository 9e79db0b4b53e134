/*
 * Sends the NavMesh agent toward target every frame and zeroes the rigidbody's velocities each
 * physics step, so movement comes from the agent rather than from collisions or forces.
 */
using UnityEngine;
using UnityEngine.AI;

public class SoccerNpc : MonoBehaviour
{
    public Transform target;
    private Rigidbody rigid;
    private NavMeshAgent nav;

    void Awake()
    {
        rigid = GetComponent<Rigidbody>();
        nav = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        nav.SetDestination(target.position);
    }

    void FixedUpdate()
    {
        FreezeVelocity();
    }

    void FreezeVelocity()
    {
        rigid.velocity = Vector3.zero;
        rigid.angularVelocity = Vector3.zero;
    }
}
