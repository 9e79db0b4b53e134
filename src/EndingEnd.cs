/*
 * When this object is disabled, it records the Ending flag and unlocks its achievement if they are
 * not already set, then hides the Ending object.
 */
using UnityEngine;

public class EndingEnd : MonoBehaviour
{
    public GameObject Ending;
    void OnDisable()
    {
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("Ending"))
        {
            DataManager.instance._playerData.ContentsProgression.Add("Ending", 1);
            SteamManager.instance.UnlockAchievements("Ending");
        }
        Ending.SetActive(false);
    }
}
