/*
 * Provides the bowling NPC's dialogue actions: charging the fee or granting a free game, resetting
 * the pins, reporting money and results to the dialogue, and awarding the air conditioner. Start
 * records pin positions, which PinguinReady restores before marking the lane ready for Bowling.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class BowlingPenguin : MonoBehaviour
{
    public Bowling bowling;
    public int BowlingFee;
    public Transform[] Pinguins;
    List<Vector3> PinguinsOriginalPosition = new List<Vector3>();
    public int score;
    bool freeBowling;
    public GameObject aircon;
private void Start()
{
    foreach (Transform t in Pinguins)
    {
        PinguinsOriginalPosition.Add(t.position);
    }
}
    public void getCurrentMoney(){
        DialogueEditor.ConversationManager.Instance.SetInt("Money", DataManager.instance._playerData.PlayerMoney);
        DialogueEditor.ConversationManager.Instance.SetBool("FreeBowling", freeBowling);
    }

    public void getScore()
    {
        if (score>=10)
        {
            // Reaching 10 downed pins counts as a strike.
            DialogueEditor.ConversationManager.Instance.SetBool("isStrike", true);
        }
        if (DataManager.instance._playerData.ContentsProgression.ContainsKey("BowlingAircon"))
        {
            DialogueEditor.ConversationManager.Instance.SetBool("isAirconGet", true);
        }
        // Resetting here keeps one run's pin count from adding to the next.
        score = 0;

    }

    public void payToBowling(){
        // Nothing is charged or reset when money is short; e.g. 50 money with a fee of 30 leaves
        // 20 and readies the lane.
        if (DataManager.instance._playerData.PlayerMoney >= BowlingFee){
            DataManager.instance._playerData.PlayerMoney-=BowlingFee;
            PinguinReady();
        }
    }

    public void GiveAircon()
    {
        aircon.SetActive(true);
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("BowlingAircon"))
        {
            DataManager.instance._playerData.ContentsProgression.Add("BowlingAircon", 1);
            SteamManager.instance.UnlockAchievements("BowlingAircon");
            DataManager.instance.DataSaving();
        }
    }

    public void FreeBowling(){
        freeBowling = true;
        PinguinReady();
    }

    public void PinguinReady()
    {
        bowling.bowlingReady = true;
        for (int i = 0; i < Pinguins.Length; i++)
        {
            // Pins are placed upright with rotation frozen so they stay standing, then
            // PinguinReady2 unfreezes them two seconds later so they can fall when hit.
            Pinguins[i].GetComponent<Rigidbody>().freezeRotation = true;
            Pinguins[i].position = PinguinsOriginalPosition[i];
            Pinguins[i].localRotation = Quaternion.Euler(0, -90, 0);
        }
        Invoke("PinguinReady2", 2f);
    }    

    public void PinguinReady2()
    {
        for (int i = 0; i < Pinguins.Length; i++)
        {
            Pinguins[i].GetComponent<Rigidbody>().freezeRotation = false;
        }
    }
}
