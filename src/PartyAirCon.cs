/*
 * While a GameController-tagged collider stays in the trigger and E is held, switches every party
 * guest and the host from talking NPC to enemy. Their dance bools are cleared, NpcTalkMotion is
 * disabled and EnemyHuman is enabled. The host also loses its talk prompt and tooltip.
 */
using DialogueEditor;
using UnityEngine;

public class PartyAirCon : MonoBehaviour
{
    public GameObject[] partyHumans;
    public GameObject partyOwner;

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("GameController"))
        {
            if (Input.GetKey(KeyCode.E))
            {
                foreach (var human in partyHumans)
                {
                    human.GetComponent<NpcTalkMotion>().IdleReset();
                    human.GetComponent<NpcTalkMotion>().enabled = false;
                    human.GetComponent<EnemyHuman>().enabled = true;
                }
                Destroy(partyOwner.GetComponent<PressEtoTalk>());
                Destroy(partyOwner.GetComponent<TooltipHolder>());
                
                partyOwner.GetComponent<NpcTalkMotion>().IdleReset();
                partyOwner.GetComponent<NpcTalkMotion>().enabled = false;
                partyOwner.GetComponent<EnemyHuman>().enabled = true;
            }
        }
    }
}
