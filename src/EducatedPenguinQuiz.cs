/*
 * Checks each item dropped into the quiz trigger against the expected answer for the current quiz
 * step.
 */
using UnityEngine;

public class EducatedPenguinQuiz : MonoBehaviour
{
    public string[] answersItemName;
    [SerializeField] EducatedPenguin edp;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Item"))
        {
            // The progress counter starts at 0 on the first drop and indexes answersItemName, so
            // step 0 expects answersItemName[0].
            if(!DataManager.instance._playerData.ContentsProgression.ContainsKey("PenguinQuiz"))
            {
                DataManager.instance._playerData.ContentsProgression.Add("PenguinQuiz", 0);
            }

            string correctAnswer = answersItemName[DataManager.instance._playerData.ContentsProgression["PenguinQuiz"]];
            if (other.GetComponent<MyItemScript>().itemName == correctAnswer)
            {
                edp.QuizAnswer();
                DataManager.instance._playerData.ContentsProgression["PenguinQuiz"]++;
                // After two correct answers, which take progress from 0 to 1 and then from 1 to 2,
                // the achievement is unlocked and the data saved.
                if(DataManager.instance._playerData.ContentsProgression["PenguinQuiz"] >= 2)
                {
                    SteamManager.instance.UnlockAchievements("PenguinQuiz");
                    DataManager.instance.DataSaving();
                }
            }
            else
            {
                edp.QuizWrong();
            }
            // The dropped item is destroyed whether the answer was right or wrong.
            Destroy(other.gameObject);
        }
    }
}
