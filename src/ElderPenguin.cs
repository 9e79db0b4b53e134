/*
 * Links an elder character's dialogue to the air conditioner delivery quest. CheckAircon passes
 * the held count and the free shelf space into dialogue variables. SubmitAirconditioner moves held
 * units into a running delivered total kept in ContentsProgression. EndingChecker starts the
 * ending once that total reaches 30, and progress flags make the first submission and the ending
 * each unlock their achievement once.
 */
using UnityEngine;
using DialogueEditor;

public class ElderPenguin : MonoBehaviour
{
    [SerializeField]IceShelfsManager _iceShelfsManager;

    public void CheckAircon()
    {
        // When the player holds none, the key is absent and AirCon keeps whatever value the
        // dialogue had before.
        if (DataManager.instance.itemManager.PlayerItemStacks.TryGetValue("Air Conditioner", out int count))
        {
            ConversationManager.Instance.SetInt("AirCon", count);
        }
        // CheckSpace is called before RemainSpace is read, so the dialogue gets a freshly computed
        // free count.
        _iceShelfsManager.CheckSpace();
        ConversationManager.Instance.SetInt("RemainSpace", _iceShelfsManager.RemainSpace);
    }

    public void SubmitAirconditioner()
    {
        if (DataManager.instance.itemManager.PlayerItemStacks.TryGetValue("Air Conditioner", out int count))
        {
            ConversationManager.Instance.SetInt("AirCon", count);
            // Hands over the smaller of held count and free space: holding 5 with 3 free removes 3
            // and adds 3 to the total, and when the two are equal the else branch hands over all.
            if (count > _iceShelfsManager.RemainSpace)
            {
                DataManager.instance.itemManager.ItemStackChange("Air Conditioner", -_iceShelfsManager.RemainSpace);
                if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("Air Conditioner"))
                {
                    DataManager.instance._playerData.ContentsProgression.Add("Air Conditioner", 0);
                }
                DataManager.instance._playerData.ContentsProgression["Air Conditioner"] += _iceShelfsManager.RemainSpace;
            }
            else
            {
                DataManager.instance.itemManager.ItemStackChange("Air Conditioner", -count);
                if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("Air Conditioner"))
                {
                    DataManager.instance._playerData.ContentsProgression.Add("Air Conditioner", 0);
                }
                DataManager.instance._playerData.ContentsProgression["Air Conditioner"] += count;
            }
            _iceShelfsManager.ShowAircons();

            // A missing SubmitAircon key marks the first ever submission, so its achievement and
            // save happen once.
            if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("SubmitAircon"))
            {
                DataManager.instance._playerData.ContentsProgression.Add("SubmitAircon", 1);
                SteamManager.instance.UnlockAchievements("Air Conditioner");
                DataManager.instance.DataSaving();
            }
        }
    }

    [SerializeField] GameObject Ending;
    public void EndingChecker()
    {
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("Air Conditioner"))
        {
            DataManager.instance._playerData.ContentsProgression.Add("Air Conditioner", 0);
        }
        // The key is created with 0 just above, so this lookup cannot throw, and the Ending key
        // stops the block from repeating.
        if (DataManager.instance._playerData.ContentsProgression["Air Conditioner"] >= 30)
        {
            if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("Ending"))
            {
                DataManager.instance._playerData.ContentsProgression.Add("Ending", 1);
                SteamManager.instance.UnlockAchievements("Ending");
                DataManager.instance.DataSaving();
                // Invoke finds the method by its name string, so renaming InvokeEnding would keep
                // the Ending object from ever showing.
                Invoke("InvokeEnding", 1f);
                GetComponent<PressEtoTalk>().NextConversation();
            }
        }
    }

    void InvokeEnding()
    {
        Ending.SetActive(true);
    }
}
