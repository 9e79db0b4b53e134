/*
 * Takes 100 health from the player on the first collision with a Player-tagged object only,
 * because archswitch blocks later hits.
 */
using UnityEngine;

public class ggasi : MonoBehaviour
{
    public PlayerPenguin pp;
    public GameObject arch;
    bool archswitch;
    void Start()
    {

    }

    void Update()
    {

    }

    private void OnCollisionEnter(Collision other)
    {
        if(other.transform.CompareTag("Player") && !archswitch)
        {
            pp.health -= 100;
            archswitch = true;
        }
    }
}
