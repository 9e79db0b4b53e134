/*
 * Handles the pause menu buttons. Save and load go through DataManager and close the menu through
 * GameObjectManeger; the other buttons open options, load the title scene or quit. The load button
 * starts disabled when persistentDataPath has no savedData file, and it is re-enabled after a
 * save.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EscMenu : MonoBehaviour
{
    public GameObjectManeger gameObjManeger;
    public GameObject OptionObj;

    public Button loadButton;
    string _savePath;
    const string SaveFileName = "savedData";
    void Start()
    {
        _savePath = Application.persistentDataPath + "/";
        if (!System.IO.File.Exists(_savePath + SaveFileName))
        {
            loadButton.interactable = false;
        }
    }

    //데이터 저장
    public void OnClickSave()
    {
        DataManager.instance.DataSaving();
        loadButton.interactable = true;
        // CloseESC sets time scale back to 1 and locks the cursor, ending the pause.
        gameObjManeger.CloseESC();
    }
    //데이터 불러오기
    public void OnClickLoad()
    {
        DataManager.instance.DataLoading();
        gameObjManeger.CloseESC();
        // The menu is closed first, so the Antarctic scene loads with time scale 1 rather than
        // paused at 0.
        SceneManager.LoadScene("Antarctic");
    }
    public void OnClickOption()
    {
        OptionObj.SetActive(true);
    }
    public void OnClickTitle()
    {
        gameObjManeger.CloseESC();
        SceneManager.LoadScene("TitleLegecy");
    }
    public void OnclickQuit()
    {
        Application.Quit();
    }

}
