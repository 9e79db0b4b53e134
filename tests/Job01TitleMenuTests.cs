/*
 * Tests for the title screen: the legacy title scene is built by hand, then the tests check the
 * menu's first state, the volume sliders, the option and control panels, quitting, new game and
 * continue. One test covers a return to the title, where the title's DataManager replaces the
 * running one but the first SteamManager is kept. The last two tests cover OptionReset and
 * LanguageChange copying widget values into the player record, and the title penguin walking. Each
 * test calls Title() first, which registers the scene builder, loads the scene and runs one frame
 * so that the components start.
 */
using System.IO;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

public class Job01TitleMenuTests : Scene
{
    /// <summary>
    /// One mixer asset per test instance; the menu writes into it, and Host.Mixer reads its exposed
    /// parameters back.
    /// </summary>
    readonly AudioMixer mixer = Host.Asset<AudioMixer>("mixer");
    MainMenu menu;
    Animation penguin;
    DataManager data;
    SteamManager steam;

    void Title()
    {
        // The builder runs when the scene loads. The penguin and menu objects are created
        // inactive, so every field is wired before they are activated at the end of the builder.
        Host.Scene("TitleLegecy", () =>
        {
            data = new GameObject("data").AddComponent<DataManager>();
            steam = new GameObject("steam").AddComponent<SteamManager>();
            new GameObject("cursor").AddComponent<CursorON>();
            var p = Inactive("penguin");
            // The chained assignment stores the same Animation on TitlePenguin.anim and in the
            // penguin field, so the test can ask what the title penguin is playing.
            penguin = p.AddComponent<TitlePenguin>().anim = p.AddComponent<Animation>();
            var ui = Inactive("menu");
            menu = ui.AddComponent<MainMenu>();
            menu.OptionObj = Inactive("options");
            menu.ControlObj = Inactive("controls");
            menu.fullscreenBtn = ui.AddComponent<Toggle>();
            menu.displayDropdown = ui.AddComponent<TMP_Dropdown>();
            menu.loadButton = ui.AddComponent<Button>();
            // The listener is wired by hand so that the continue test can reach OnClickLoad
            // through onClick.Invoke().
            menu.loadButton.onClick.AddListener(menu.OnClickLoad);
            menu.mixer = mixer;
            p.SetActive(true);
            ui.SetActive(true);
        });
        Host.LoadScene("TitleLegecy");
        Host.Frames(1);
    }

    [Fact]
    public void Job01_TitleMenu()
    {
        // The cursor is hidden and locked before loading, so the assert below proves that the
        // title screen frees it.
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        Title();
        Assert.Equal(2, menu.displayDropdown.options.Count);
        Assert.Equal("1920 x 1080 60Hz", Host.Shown(menu.displayDropdown));
        Assert.True(menu.fullscreenBtn.isOn);
        // No save file has been written in this test, so Continue must start disabled.
        Assert.False(menu.loadButton.interactable);
        Assert.True(Cursor.visible && Cursor.lockState == CursorLockMode.None);
        Assert.Equal("Idle", Host.Playing(penguin));

        menu.SetBgmVolume(0.1f);
        menu.SetSfxVolume(1f);
        // The expected levels match 20·log10 of the slider value: 0.1 gives -20 dB and 1 gives 0
        // dB. The player pref keeps the raw 0.1.
        Assert.Equal(-20f, Host.Mixer(mixer, "BGM"), 3);
        Assert.Equal(0f, Host.Mixer(mixer, "SFX"), 3);
        Assert.Equal(0.1f, Host.Pref("BGM"));

        // Opening the controls hides the options, and going back reverses that.
        menu.OnClickOption();
        menu.OnClickControl();
        Assert.True(menu.ControlObj.activeSelf && !menu.OptionObj.activeSelf);
        menu.OnClickControlBack();
        Assert.True(!menu.ControlObj.activeSelf && menu.OptionObj.activeSelf);
        // Display option 0, windowed, once applied, gives 1280x720 windowed and closes the option
        // panel.
        menu.DrowdownOptionChange(0);
        menu.FullScreenBtn(false);
        menu.OnClickOptionApply();
        Assert.Equal((1280, 720, FullScreenMode.Windowed), (Screen.width, Screen.height, Screen.fullScreenMode));
        Assert.False(menu.OptionObj.activeSelf);

        menu.OnclickQuit();
        Assert.True(Host.QuitCalled);
        menu.OnClickNewGame();
        Host.Frames(1);
        Assert.Equal("Antarctic", Host.ActiveScene);
    }

    [Fact]
    public void ContinueNeedsTheSaveAndLoadsItBeforeAntarctic()
    {
        // A save holding only PlayerMoney is enough to enable Continue, and loading it must set
        // the money before the scene changes.
        File.WriteAllText(Path.Combine(dataPath, "savedData"), "{\"PlayerMoney\":1234}");
        Title();
        Assert.True(menu.loadButton.interactable);
        menu.loadButton.onClick.Invoke();
        Assert.Equal(1234, DataManager.instance._playerData.PlayerMoney);
        Host.Frames(1);
        Assert.Equal("Antarctic", Host.ActiveScene);
    }

    [Fact]
    public void BackToTitleKeepsOneManagerOfEachStartsFreshOrContinuesAndSteamRuns()
    {
        Title();
        // The first title's managers are kept so they can be compared after the title loads again.
        var (firstData, firstSteam) = (data, steam);
        menu.OnClickNewGame();
        Host.Frames(1);
        DataManager.instance._playerData.PlayerMoney = 500;
        DataManager.instance._playerData.PlayerItemStacks["Fish"] = 1;
        File.WriteAllText(Path.Combine(dataPath, "savedData"), "{\"PlayerMoney\":1234}");
        // The save is written before the return so that the later Continue has something to load.
        Title();
        // The newer DataManager wins and the first is destroyed; SteamManager keeps its first
        // instance, destroys the new one and stays running.
        Assert.True(DataManager.instance == data && !Host.Alive(firstData));
        Assert.True(SteamManager.instance == firstSteam && !Host.Alive(steam) && Host.SteamRunning);
        menu.OnClickNewGame();
        Host.Frames(1);
        // New game clears the money and item stacks that were set before, even though a save file
        // exists.
        Assert.Equal(0, DataManager.instance._playerData.PlayerMoney);
        Assert.Empty(DataManager.instance._playerData.PlayerItemStacks);
        SteamManager.instance.UnlockAchievements("quiz");
        Assert.True(Host.Achieved("quiz"));
        Title();
        menu.loadButton.onClick.Invoke();
        Assert.Equal(1234, DataManager.instance._playerData.PlayerMoney);
    }

    [Fact]
    public void OptionResetAndLanguageChangeCopyWidgetsIntoRecord()
    {
        // OptionReset copies its widgets into the record when it starts. Here that is language 0,
        // display 1, BGM 0.3 and SE 0.5, and the untouched toggle is false. It then hides both the
        // option panel and its own object.
        new GameObject("data").AddComponent<DataManager>();
        var go = Inactive("reset");
        var reset = go.AddComponent<OptionReset>();
        reset.obtionObj = new GameObject("options");
        (reset.langDrop = go.AddComponent<TMP_Dropdown>()).value = 0;
        (reset.displayDrop = new GameObject("d").AddComponent<TMP_Dropdown>()).value = 1;
        (reset.BGMSlider = go.AddComponent<Slider>()).value = 0.3f;
        (reset.SESlider = new GameObject("s").AddComponent<Slider>()).value = 0.5f;
        reset.FullscreenToggle = go.AddComponent<Toggle>();
        go.SetActive(true);
        Host.Frames(1);
        var data = DataManager.instance._playerData;
        Assert.Equal((0, 1, 0.3f, 0.5f, false), (data.LanguageOption, data.DisplayOption, data.BGMOption, data.SEOption, data.FullScreen));
        Assert.False(reset.obtionObj.activeSelf || go.activeSelf);

        var lang = new GameObject("lang").AddComponent<LanguageChange>();
        (lang.langDrop = lang.gameObject.AddComponent<Dropdown>()).value = 1;
        // LanguageChange writes the legacy Dropdown's value into LanguageOption.
        lang.LangChan();
        Assert.Equal(1, data.LanguageOption);
    }

    [Fact]
    public void TitlePenguinWalksPlusX()
    {
        var go = new GameObject("penguin");
        go.AddComponent<TitlePenguinMove>();
        // 50 frames of 0.02 s make one second, so 3 units along +x means a walk speed of 3 per
        // second.
        Host.Frames(50, 0.02f);
        Assert.Equal(3f, go.transform.position.x, 1);
    }
}
