using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Watches player health for game over and toggles the pause menu, which freezes time and frees the
/// cursor.
/// </summary>
public class GameObjectManeger : MonoBehaviour
{
    // GameObject
    public GameObject player; // 게임 오버시 사용할 플레이어 오브젝트
    public GameObject GameOverUI; // 게임 오버시 나오는 UI

    public GameObject playerUI; //게임 중 나오는 체력 UI
    public GameObject escUI; //ESC 눌렀을 때 나오는 UI

    public AudioMixer audioMixer;

    public GameObject optObj; //옵션 창
    public GameObject conObj; //조작 창
    int curHp;

    //게임 정지를 판단하는 bool
    public static bool gameIsPause = false;
    /// <summary>
    /// While talking, Escape neither opens nor closes the pause menu.
    /// </summary>
    public bool talkOn;



    void Update()
    {
        //현재 체력을 체크
        curHp = player.GetComponent<PlayerPenguin>().health;

        //캐릭터가 죽었을 때 게임오버 창이 뜨도록 설정.

        if (curHp <= 0)
        {
            // Needs the player to carry PlayerPenguin; health of zero or below shows game over
            // every frame.
            GameOverUI.SetActive(true);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {   if(!talkOn)
            {
            if (gameIsPause) CloseESC();//ESC창이 나와있을 시 창을 끔.
            else // ESC창이 나와있지 않을 시 (게임 중일 시) ESC창을 꺼냄.
            {
                escUI.SetActive(true);
                gameIsPause = true;
                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.None;
                // Time scale 0 stops physics and scaled timers, including WaitForSeconds
                // coroutines, until CloseESC sets it back to 1.
                Time.timeScale = 0f;
            }}
        }
    }

    //ESC 창을 닫는 함수
    public void CloseESC()
    {
        escUI.SetActive(false);
        gameIsPause = false;
        optObj.SetActive(false);
        conObj.SetActive(false);
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        Time.timeScale = 1.0f;
    }
}
