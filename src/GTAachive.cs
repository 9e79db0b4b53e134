/*
 * Grants the one-time "Grand theft auto" achievement when E is pressed after the Player has
 * touched this object. Checking the ContentsProgression key first keeps it from being recorded,
 * unlocked or saved twice.
 */
using UnityEngine;

public class GTAachive : MonoBehaviour
{
    private bool inAc;
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E) && inAc)
        {
            if (!(DataManager.instance._playerData.ContentsProgression.ContainsKey("Grand theft auto")))
            {
                DataManager.instance._playerData.ContentsProgression.Add("Grand theft auto", 1);
                SteamManager.instance.UnlockAchievements("Grand theft auto");
                DataManager.instance.DataSaving();
            }
        }
    }
    private void OnCollisionStay(Collision other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            inAc = true;
        }
    }
}
