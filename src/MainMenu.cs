/*
 * Runs the main menu: panel switching, resolution and fullscreen options, volume sliders, and new
 * game or load. Start fills the resolution dropdown, sets both mixer groups to 0 dB, and enables
 * the load button only if a save file exists under persistentDataPath. The dropdown and toggle
 * callbacks only store the choice; OnClickOptionApply applies it.
 */
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public GameObject MainObj;
    public GameObject OptionObj;
    public GameObject ControlObj;

    private FullScreenMode screenMode;
    List<Resolution> resolutions = new List<Resolution>();
    public Toggle fullscreenBtn;

    public string SceneOpening;

    public TMP_Dropdown displayDropdown;
    public TMP_Dropdown languageDropdown;
    private int resolutionNum;

    private int _languageNum;

    public AudioMixer mixer;
    public Slider bgmSlider;
    public Slider sfxSlider;

    public Button loadButton; // 클릭했을 때만 로드할 수 있도록 제어할 버튼
    private string _savePath; // 세이브 파일이 저장될 경로
    private const string SaveFileName = "savedData"; // 보통 mySaveData.json같은 파일로 할 때가 많지만 재미있게.

    private void Start()
    {
        InitUI();
        mixer.SetFloat("BGM", 0);
        mixer.SetFloat("SFX", 0);
        // 파일이 저장되는 경로 지정
        _savePath = Application.persistentDataPath + "/";

        // 세이브 파일을 하나 만들면 계속 이어하기는 당연히 활성화 됨 (파일이 있는지 체크해서 있으면 버튼 활성화)
        if (!File.Exists(_savePath + SaveFileName))
        {
            loadButton.interactable = false;
        }
        else
        {
            loadButton.interactable = true;
        }
    }

    private void InitUI()
    {
        // AddRange appends, so calling InitUI a second time would add every resolution to the list
        // again.
        resolutions.AddRange(Screen.resolutions);

        displayDropdown.options.Clear();

        int count = 0;
        foreach (Resolution resolution in resolutions)
        {
            TMP_Dropdown.OptionData option = new TMP_Dropdown.OptionData();
            option.text = resolution.width + " x " + resolution.height + " " + resolution.refreshRate + "Hz";
            displayDropdown.options.Add(option);

            // Entries are matched on width and height only. If the current size has several
            // refresh rates, the last matching entry ends up selected.
            if (resolution.width == Screen.width && resolution.height == Screen.height)
            {
                displayDropdown.value = count;
            }

            count++;
        }

        displayDropdown.RefreshShownValue();

        // The toggle shows on only for ExclusiveFullScreen, so any other screen mode shows it off.
        fullscreenBtn.isOn = Screen.fullScreenMode.Equals(FullScreenMode.ExclusiveFullScreen);
    }

    public void SetBgmVolume(float volume)
    {
        // Turns the linear slider value into decibels: 1 gives 0 dB, 0.5 gives about -6 dB, and
        // 0.1 gives -20 dB.
        mixer.SetFloat("BGM", Mathf.Log10(volume) * 20);
        PlayerPrefs.SetFloat("BGM", volume);
    }

    public void SetSfxVolume(float volume)
    {
        mixer.SetFloat("SFX", Mathf.Log10(volume) * 20);
        PlayerPrefs.SetFloat("SFX", volume);
    }

    public void FullScreenBtn(bool isFull)
    {
        screenMode = isFull ? FullScreenMode.ExclusiveFullScreen : FullScreenMode.Windowed;
    }

    public void OnClickOptionApply()
    {
        // resolutionNum stays 0 until the dropdown callback runs, so applying before any change
        // uses resolutions[0].
        Screen.SetResolution(resolutions[resolutionNum].width, resolutions[resolutionNum].height, screenMode);

        OptionObj.SetActive(false);
    }

    public void DrowdownOptionChange(int x)
    {
        resolutionNum = x;
    }

    public void OnClickOptionBack()
    {
        OptionObj.SetActive(false);
    }

    public void OnClickNewGame()
    {
        SceneManager.LoadScene("Antarctic");
    }

    public void OnClickLoad()
    {
        // The save data is loaded before the scene change, so it is ready when the Antarctic scene
        // starts.
        DataManager.instance.DataLoading();
        SceneManager.LoadScene("Antarctic");
    }

    public void OnClickOption()
    {
        OptionObj.SetActive(true);
    }

    public void OnclickQuit()
    {
        Application.Quit();
    }

    public void OnClickControl()
    {
        // The control panel takes the place of the options panel, and OnClickControlBack swaps
        // them back.
        ControlObj.SetActive(true);
        OptionObj.SetActive(false);
    }

    public void OnClickControlBack()
    {
        OptionObj.SetActive(true);
        ControlObj.SetActive(false);
    }

    public void DropdownLanguageChange()
    {
        // Only stores the dropdown index; nothing in this class reads it yet.
        _languageNum = languageDropdown.value;
    }
}
