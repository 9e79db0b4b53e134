/*
 * Sets the dialogue bool Fish once PenguinQuiz is recorded, and otherwise leaves Fish unchanged.
 */
using UnityEngine;
using DialogueEditor;

public class FishingPenguin : MonoBehaviour
{
    public void check()
    {
        if (DataManager.instance._playerData.ContentsProgression.ContainsKey("PenguinQuiz"))
        {
            ConversationManager.Instance.SetBool("Fish", true);
        }
    }
}
