/*
 * Grants the Airconditioner party achievement once. The progression key blocks repeats, and the
 * Steam unlock and a save follow.
 */
using UnityEngine;

public class TalkAchievement : MonoBehaviour
{
    public void AirconPartyAC() 
    {
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("Airconditioner party"))
        {
            DataManager.instance._playerData.ContentsProgression.Add("Airconditioner party",1);
            SteamManager.instance.UnlockAchievements("Airconditioner party");
            DataManager.instance.DataSaving();
        }
    }
}
