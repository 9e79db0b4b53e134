/*
 * Drives a quiz penguin from dialogue events: QuizOn shows the drop trigger, and the quiz checker
 * calls QuizAnswer or QuizWrong, which go through PressEtoTalk and the dialogue system. It also
 * shows aircon objects and switches between dance and idle animations.
 */
using DialogueEditor;
using UnityEngine;

public class EducatedPenguin : MonoBehaviour
{
    [SerializeField] GameObject trigger;
    [SerializeField] Animation anim;

    [SerializeField] GameObject[] aircon;

    public NPCConversation[] conversationsKR;
    public NPCConversation[] conversationsEN;
    NPCConversation[] _conversations;

    public void GiveAircon(int n)
    {
        aircon[n].SetActive(true);
    }


    public void QuizOn()
    {
        trigger.SetActive(true);
    }
    public void QuizAnswer()
    {
        PressEtoTalk ptt = GetComponent<PressEtoTalk>();
        // Moves to the next conversation before forcing it to start, then hides the trigger until
        // QuizOn shows it again.
        ptt.NextConversation();
        ptt.ForcedConversationStart();
        trigger.SetActive(false);
    }

    public void QuizWrong()
    {
        GetComponent<PressEtoTalk>().StartConversation();
        // LanguageOption 0 selects the English conversations and 1 the Korean ones, and the first
        // conversation of that set is started.
        if (DataManager.instance._playerData.LanguageOption == 0)
        {_conversations = conversationsEN;}
        else if (DataManager.instance._playerData.LanguageOption == 1)
        {_conversations = conversationsKR;}
        
        ConversationManager.Instance.StartConversation(_conversations[0]);

    }


    public void DanceOn()
    {
        anim.Play("Dance");
    }
    public void DanceOff()
    {
        anim.Play("EducatedPenguinIdle");
    }
}
