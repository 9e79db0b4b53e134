/*
 * Runs a 40-second basketball round: enabling the component resets the score and shows the score
 * text, Update ends the round once time runs out, and AddScore counts a basket only while the
 * player is on the board.
 */
using UnityEngine;
using TMPro;

public class BasketballMode : MonoBehaviour
{
    private const float gameTime = 40f;
    private float _startTime;
    public int score;
    public bool onBoard;
    public GameObject scoreTrigger;

    [SerializeField] TMP_Text _scoreText;
    [SerializeField] AudioSource _audioSource;

    private void OnEnable() {
        score = 0;
        _scoreText.text = "Score : " + score.ToString();
        _scoreText.gameObject.SetActive(true);
        _startTime = Time.time;
        scoreTrigger.SetActive(true);
    }

    private void Update() 
    {
        if (Time.time - _startTime > gameTime)
            GameEnd();    
    }

    private void GameEnd() {
        scoreTrigger.SetActive(false);
        _scoreText.gameObject.SetActive(false);  
        // Disabling stops Update, so GameEnd runs once per round.
        enabled = false;
        DataManager.instance._playerData.NPCConvProgression["BasketballPenguin"] = 3;
    }

    public void AddScore() {
        if (onBoard) {
            score++;
            _scoreText.text = "Score : " + score.ToString();
            _audioSource.PlayOneShot(_audioSource.clip);
        }
    }
}
