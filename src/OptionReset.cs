/*
 * On start, copies the current values of the language, display, volume and fullscreen widgets into
 * the saved player data, then hides both the options panel and this object, so it runs as a
 * one-time sync step.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OptionReset : MonoBehaviour
{
    public GameObject obtionObj;
    public TMP_Dropdown langDrop;
    public TMP_Dropdown displayDrop;
    public Slider BGMSlider;
    public Slider SESlider;
    public Toggle FullscreenToggle;

    private void Start()
    {
        DataManager.instance._playerData.LanguageOption = langDrop.value;
        DataManager.instance._playerData.BGMOption = BGMSlider.value;
        DataManager.instance._playerData.SEOption = SESlider.value;
        DataManager.instance._playerData.DisplayOption = displayDrop.value;
        DataManager.instance._playerData.FullScreen = FullscreenToggle.isOn;
        
        obtionObj.SetActive(false);
        gameObject.SetActive(false);
    }
}
