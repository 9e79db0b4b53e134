/*
 * Dialogue hooks for the sword master. They start the rhythm game by moving player and camera to
 * swordGamePos and flagging SwordGameNote to reset. They also read and deduct money and push the
 * round flags into the conversation.
 */
using DialogueEditor;
using UnityEngine;

public class SwordGame : MonoBehaviour
{
    public GameObject player;
    public GameObject camera;
    public Transform swordGamePos;
    public GameObject swordGame;
    public GameObject swgsm;
    public bool rhytmClear;
    public bool retryRhytm;
    public bool penkiro;
    public GameObject gameManager;

    public void StartSwordGame()
    {
        player.transform.position = swordGamePos.position;
        camera.transform.position = swordGamePos.position;
        player.transform.LookAt(swordGamePos);
        player.GetComponent<PlayerPenguin>().ChageWeapon(0);
        // ItemManager stays disabled until SwordGameNote.EndSwordGame re-enables it.
        gameManager.GetComponent<ItemManager>().enabled = false;
        swordGame.SetActive(true);
        swgsm.GetComponent<SwordGameNote>().gameReset = true;
    }

    public void haveMoney()
    {
        ConversationManager.Instance.SetInt("haveMoney", DataManager.instance._playerData.PlayerMoney);
    }

    public void payMoney()
    {
        // Deducts a flat 100000, so for example 250000 becomes 150000.
        DataManager.instance._playerData.PlayerMoney -= 100000;
    }

    public void RhytmClearCheck()
    {
        // Each flag only sets its dialogue bool to true, and nothing here clears it.
        if (rhytmClear)
        {
            ConversationManager.Instance.SetBool("rhytmClear", true);
        }

        if (retryRhytm)
        {
            ConversationManager.Instance.SetBool("retryRhytm", true);
        }

        if (penkiro)
        {
            ConversationManager.Instance.SetBool("Penkiro", true);
        }
    }

    public void OnRetryRhytm()
    {
        retryRhytm = true;
    }

    public void OnPenkiro()
    {
        penkiro = true;
    }
}
