/*
 * Gates the ice-plate step of the orca quest through the dialogue. CheckQuest sets conversation
 * flags from the glass stage, from whether QuestStart has run, and from the player's ice cube
 * count. EndQuest takes 20 cubes and shows the plate.
 */
using DialogueEditor;
using UnityEngine;

public class OrcaQuestIce : MonoBehaviour
{
    private bool _iceQuestOn;
    private bool _iceQuestEnd;

    public OrcaQuest orcaQuest;
    public GameObject icePlate;
    
    public void CheckQuest()
    {
        if (!_iceQuestEnd)
        {
            if (orcaQuest.GlassCut2)
            {
                ConversationManager.Instance.SetBool("IcePlate",true);
            }

            if (_iceQuestOn)
            {
                ConversationManager.Instance.SetBool("IcePlateOn",true); 
            }

            // ContainsKey is checked first so the indexer is not read for a missing item; 20 or
            // more cubes pass.
            if (DataManager.instance.itemManager.PlayerItemStacks.ContainsKey("IceCube") && DataManager.instance.itemManager.PlayerItemStacks["IceCube"] >= 20)
            {
                ConversationManager.Instance.SetBool("IceCubeCheck",true); 
            }
        }
    }

    public void QuestStart()
    {
        _iceQuestOn = true;
    }

    public void EndQuest()
    {
        DataManager.instance.itemManager.ItemStackChange("IceCube", -20);
        icePlate.SetActive(true);
        // Once set, CheckQuest sets no more flags.
        _iceQuestEnd = true;

    }
}
