/*
 * Tests for pausing, game over and the scroll-wheel time scale. Build wires a GameObjectManeger
 * with a player and its panels, and the tests drive it through Escape presses and health. A
 * TextMeshPro label carrying AdjustTimeScale is checked through Wheel, which asserts the scale,
 * the fixed step and the label together.
 */
using StandIn;
using TMPro;
using UnityEngine;
using Xunit;

public class Job03PauseAndTimeScaleTests : Scene
{
    GameObjectManeger manager;

    void Build()
    {
        // gameIsPause is static and outlives each test, so it is cleared before the manager is
        // built.
        GameObjectManeger.gameIsPause = false;
        manager = Inactive("manager").AddComponent<GameObjectManeger>();
        manager.player = Inactive("player", "Player");
        manager.player.AddComponent<PlayerPenguin>().health = 100;
        manager.GameOverUI = Inactive("over");
        manager.escUI = Inactive("esc");
        manager.optObj = new GameObject("options");
        manager.conObj = new GameObject("controls");
        manager.gameObject.SetActive(true);
    }

    /// <summary>
    /// Sets the wheel axis, runs the frames, then checks that fixedDeltaTime stays at 0.02 times
    /// the scale and that the label shows the scale.
    /// </summary>
    static void Wheel(float axis, int frames, float scale, string text, TextMeshProUGUI shown)
    {
        Host.Axis("Mouse ScrollWheel", axis);
        Host.Frames(frames);
        Assert.Equal(scale, Time.timeScale, 4);
        Assert.Equal(0.02f * scale, Time.fixedDeltaTime, 4);
        Assert.Equal("Time Scale : " + text, shown.text);
    }

    static TextMeshProUGUI ScaleText()
    {
        var text = new GameObject("scale").AddComponent<TextMeshProUGUI>();
        text.gameObject.AddComponent<AdjustTimeScale>();
        return text;
    }

    [Fact]
    public void Job03_PauseGameOverAndTimeScale()
    {
        Build();
        Host.Press(KeyCode.Escape);
        Assert.True(manager.escUI.activeSelf && GameObjectManeger.gameIsPause);
        // While paused, time stops and the cursor is freed; the second Escape closes all three
        // panels and locks the cursor again.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Cursor.visible && Cursor.lockState == CursorLockMode.None);
        Host.Press(KeyCode.Escape);
        Assert.False(manager.escUI.activeSelf || manager.optObj.activeSelf || manager.conObj.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(!Cursor.visible && Cursor.lockState == CursorLockMode.Locked);

        manager.player.GetComponent<PlayerPenguin>().health = 0;
        Host.Frames(1);
        Assert.True(manager.GameOverUI.activeSelf);

        var text = ScaleText();
        // The wheel at -1 for 2 frames takes the scale from 1 to 0.8, which is 0.1 per frame; one
        // frame at +1 gives 0.9.
        Wheel(-1, 2, 0.8f, "0.8", text);
        Wheel(1, 1, 0.9f, "0.9", text);
    }

    [Fact]
    public void NoPauseToggleWhileTalking()
    {
        Build();
        manager.talkOn = true;
        Host.Press(KeyCode.Escape);
        Assert.False(GameObjectManeger.gameIsPause || manager.escUI.activeSelf);
        manager.talkOn = false;
        Host.Press(KeyCode.Escape);
        // Once the game is paused, talking also blocks Escape from unpausing, so the menu stays
        // open and time stays stopped.
        manager.talkOn = true;
        Host.Press(KeyCode.Escape);
        Assert.True(manager.escUI.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void WheelStopsNearPointOneAndAtOne()
    {
        var text = ScaleText();
        // Fifteen frames downward stop at 0.1 rather than going below it, and fifteen frames
        // upward stop at 1.
        Wheel(-1, 15, 0.1f, "0.1", text);
        Wheel(1, 15, 1f, "1", text);
    }
}
