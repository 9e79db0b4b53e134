/*
 * Provides the basketball NPC's dialogue actions: starting a round, refunding leftover balls,
 * reporting money and score to the dialogue, and awarding the air conditioner. Start records each
 * ball's position and hides it, so BasketballStart can return the balls to those spots.
 */
using System.Collections.Generic;
using UnityEngine;

public class BasketballPenguin : MonoBehaviour
{
    [SerializeField]UITimer Timer;
    [SerializeField] BasketballMode basketballMode;
    public GameObject[] balls;
    public GameObject aircon;
    List<Vector3> origins = new List<Vector3>();

    private void Start()
    {
        for (int i = 0; i < balls.Length; i++)
        {
            origins.Add(balls[i].transform.position);
            balls[i].SetActive(false);
        }    
    }

    public void BasketballStart()
    {
        // Matches the 40-second round length in BasketballMode.
        Timer.timeSet = 40f;
        Timer.gameObject.SetActive(true);
        basketballMode.enabled = true;

        for (int i = 0; i < balls.Length; i++)
        {
            // origins is filled in Start in the same order as balls, so Start must have run first.
            balls[i].transform.position = origins[i];
            balls[i].SetActive(true);
        }
    }

    public void Refund()
    {
        // Sells back every held ball at 10 money each, e.g. 3 balls are removed and 30 money is
        // added.
        if (DataManager.instance.itemManager.PlayerItemStacks.TryGetValue("BasketballBall", out int n))
        {
            DataManager.instance.itemManager.ItemStackChange("BasketballBall", -n);
            DataManager.instance._playerData.PlayerMoney += n * 10;
        }
    }

    public void getCurrentMoney()
    {
        DialogueEditor.ConversationManager.Instance.SetInt("Money", DataManager.instance._playerData.PlayerMoney);
    }

    public void GetScore()
    {
        DialogueEditor.ConversationManager.Instance.SetInt("Score", basketballMode.score);
        if (DataManager.instance._playerData.ContentsProgression.ContainsKey("BasketballAircon"))
                DialogueEditor.ConversationManager.Instance.SetBool("AirconGet", true);
    }

    public void GiveAircon()
    {
        aircon.SetActive(true);
        // The object is shown on every call, but the progression entry, achievement and save
        // happen only the first time.
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("BasketballAircon"))
        {
            DataManager.instance._playerData.ContentsProgression.Add("BasketballAircon", 1);
            SteamManager.instance.UnlockAchievements("BasketballAircon");
            DataManager.instance.DataSaving();
        }
    }
}
