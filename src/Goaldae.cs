/*
 * Reacts to a ball tagged SBall entering the goal trigger. It shows the goal effect and grants the
 * SoccerAircon reward once per save. Three seconds later it hides the effect and moves the ball
 * back to sbPos.
 */
using UnityEngine;

public class Goaldae : MonoBehaviour
{
    private BoxCollider boxCollider;
    public GameObject goalEffect;
    public GameObject soccerBall;
    public Transform sbPos;
    [SerializeField]
    GameObject Aircon;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("SBall"))
        {
            goalEffect.SetActive(true);
            GiveAircon();
            Invoke("GoalReset",3f);
        }
    }

    void GoalReset()
    {
        goalEffect.SetActive(false);
        // Only the position is reset; the ball keeps whatever velocity it had.
        soccerBall.transform.position = sbPos.position;
    }

    void GiveAircon()
    {
        int content;
        // A stored value of 1 means the reward was already given, so the method returns before
        // showing Aircon, unlocking or saving again.
        if (DataManager.instance._playerData.ContentsProgression.TryGetValue("SoccerAircon", out content))
        {
            if(content == 1)
            {
                return;
            }
        }
        Aircon.SetActive(true);
        DataManager.instance._playerData.ContentsProgression.Add("SoccerAircon", 1);
        SteamManager.instance.UnlockAchievements("SoccerAircon");
        DataManager.instance.DataSaving();

    }
}
