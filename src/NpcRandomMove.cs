/*
 * Walks the object through waypoints in a repeating loop at speed units per second and faces each
 * new leg. A Weapon-tagged trigger removes this component, which stops the walking.
 */
using UnityEngine;

public class NpcRandomMove : MonoBehaviour
{
    Animator _animator;

    public Transform[] waypoints;
    public float speed = 2;
    private int currentWaypointIndex;
    private Vector3 currentWaypoint;
    private Vector3 previousWaypoint;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        _animator.SetBool("isWalk", true);
    }

    private void Start()
    {
        // Needs at least one waypoint; the index starts at 0.
        currentWaypoint = waypoints[currentWaypointIndex].position;
        previousWaypoint = currentWaypoint;
    }

    private void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, currentWaypoint, speed * Time.deltaTime);

        // Arrival is counted within 1 unit. With three waypoints, index 2 advances to (2+1)%3 = 0,
        // wrapping to the start.
        if (Vector3.Distance(transform.position, currentWaypoint) <= 1f)
        {
            previousWaypoint = currentWaypoint;

            currentWaypointIndex = (currentWaypointIndex + 1) % waypoints.Length;
            currentWaypoint = waypoints[currentWaypointIndex].position;

            Vector3 direction = currentWaypoint - previousWaypoint;

            // Skips turning when consecutive waypoints coincide, for example with a single
            // waypoint, because LookRotation cannot use a zero vector.
            if (direction != Vector3.zero)
            {
                _animator.SetBool("isWalk", true);

                transform.rotation = Quaternion.LookRotation(direction);
            }
            
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Weapon"))
        {
            Destroy(gameObject.GetComponent<NpcRandomMove>());
        }
    }
}
