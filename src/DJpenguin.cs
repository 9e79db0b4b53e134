/*
 * Dialogue callbacks for a 300-money headset: Check pushes money and ownership into dialogue
 * variables, and BuyHeadset charges the player and records the headset.
 */
using UnityEngine;
using DialogueEditor;

public class DJpenguin : MonoBehaviour
{
    public void Check()
    {
        ConversationManager.Instance.SetInt("Money", DataManager.instance._playerData.PlayerMoney);
        if (DataManager.instance._playerData.HaveClothes.ContainsKey("MintHeadset"))
        {
            ConversationManager.Instance.SetBool("Headset", true);
        }
    }
    public void BuyHeadset()
    {
        if (DataManager.instance._playerData.PlayerMoney >= 300)
        {
            DataManager.instance._playerData.PlayerMoney -= 300;
            // Adding only when the key is absent keeps Dictionary.Add from throwing on a duplicate
            // key.
            if (DataManager.instance._playerData.HaveClothes.ContainsKey("MintHeadset")) { return; }
            DataManager.instance._playerData.HaveClothes.Add("MintHeadset", true);
        }
    }
}
