/*
 * Lets a dialogue read the player's money into its Money variable. Open charges 100 when the
 * balance allows it and deactivates the blocking wall.
 */
using UnityEngine;
using DialogueEditor;

public class Gangster : MonoBehaviour
{
    public GameObject GangsterWall;
    public void Check()
    {
        ConversationManager.Instance.SetInt("Money", DataManager.instance._playerData.PlayerMoney);
    }
    public void Open()
    {
        if (DataManager.instance._playerData.PlayerMoney >= 100)
        {
            DataManager.instance._playerData.PlayerMoney -= 100;
        }
        GangsterWall.SetActive(false);
    }
}
