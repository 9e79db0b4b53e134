/*
 * Starts an NPC's dialogue when the player holds E inside its trigger, or on request from other
 * code, choosing the conversation from the language option and a per-NPC progress counter in the
 * shared player data. StartConversation and EndConversation switch player control, cursor and
 * camera between play and dialogue, and the counter methods choose which conversation the next
 * start opens.
 */
using UnityEngine;
using DialogueEditor;

public class PressEtoTalk : MonoBehaviour
{
    public string NPCName;

    public NPCConversation[] conversationsKR;
    public NPCConversation[] conversationsEN;

    NPCConversation[] _conversations;

    // Tag Name
    const string showboxTag = "GameController";

    PlayerPenguin characterController;

    public bool isTalking = false;

    void Start() {
        // Registering the NPC with 0 ensures the dictionary lookup at conversation start finds a
        // key.
        if (!DataManager.instance._playerData.NPCConvProgression.ContainsKey(NPCName)) {
            DataManager.instance._playerData.NPCConvProgression.Add(NPCName, 0);
        }

        characterController = StaticInfoholder.PlayerTransform.GetComponent<PlayerPenguin>();
    }

    void OnTriggerStay(Collider other) {
        if (Input.GetKey(KeyCode.E) && other.gameObject.CompareTag(showboxTag) && !isTalking) {
            StartConversation();
 
            // Option 0 selects English and 1 Korean; any other value leaves the previously chosen
            // array in place.
            if (DataManager.instance._playerData.LanguageOption == 0) { _conversations = conversationsEN; }
            else if (DataManager.instance._playerData.LanguageOption == 1) { _conversations = conversationsKR; }
            // The progress counter is the array index, so a counter of 2 opens the third
            // conversation.
            ConversationManager.Instance.StartConversation(_conversations[DataManager.instance._playerData.NPCConvProgression[NPCName]]);
        }
    }

    public void ForcedConversationStart(){
        StartConversation();
 
        if (DataManager.instance._playerData.LanguageOption == 0) { _conversations = conversationsEN; }
        else if (DataManager.instance._playerData.LanguageOption == 1) { _conversations = conversationsKR; }
        ConversationManager.Instance.StartConversation(_conversations[DataManager.instance._playerData.NPCConvProgression[NPCName]]);
    }

    public void StartConversation() {
        // Disabling movement and camera and unlocking the cursor lets the mouse work the dialogue;
        // EndConversation reverses each of these steps.
        characterController.enabled = false;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        isTalking = true;
        StaticInfoholder.GameObjectManeger.GetComponent<GameObjectManeger>().talkOn = true;
        StaticInfoholder.PlayerCM.enabled = false;
    }

    public void EndConversation(){
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        isTalking = false;
        characterController.enabled = true;
        StaticInfoholder.GameObjectManeger.GetComponent<GameObjectManeger>().talkOn = false;
        StaticInfoholder.PlayerCM.enabled = true;
    }

    public void NextConversation(){
        // These change only the index used by the next start; the value must remain a valid index
        // into both conversation arrays.
        DataManager.instance._playerData.NPCConvProgression[NPCName] += 1;
    }

    public void PreviousConversation(){
        DataManager.instance._playerData.NPCConvProgression[NPCName] -= 1;
    }

    public void ConversationChange(int i){
        DataManager.instance._playerData.NPCConvProgression[NPCName] = i;
    }
}
