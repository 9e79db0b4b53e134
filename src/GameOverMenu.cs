using UnityEngine;
using UnityEngine.SceneManagement; // 씬 매니지먼트를 사용하기 위한 코드 (게임오버 시 재시작 코드에 사용)
using UnityEngine.UI;

//게임 오버 시 뜨는 게임 메뉴 스크립트
public class GameOverMenu : MonoBehaviour
{
    public Button loadButton;
    string _savePath;
    const string SaveFileName = "savedData";
    public void Start()
    {
        _savePath = Application.persistentDataPath + "/";
    }
    /// <summary>
    /// The file check runs each frame, so the load button is disabled as soon as the save file is
    /// gone but never enabled again here.
    /// </summary>
    public void Update()
    {
        if (!System.IO.File.Exists(_savePath + SaveFileName))
        {
            loadButton.interactable = false;
        }
    }
    //게임 메뉴
    public void OnClickBackToMenu()
    {
        SceneManager.LoadScene("TitleLegecy"); // 게임 오버 시 Title 씬으로 이동.
    }

    //현재 씬 다시 시작
    public void OnClickCheckPoint()
    {
        // Data is loaded before the scene change so the new scene starts from the saved state.
        DataManager.instance.DataLoading();
        SceneManager.LoadScene("Antarctic"); //씬 이동
    }
}
