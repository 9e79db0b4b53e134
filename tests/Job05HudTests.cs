/*
 * Tests for the HUD: the health bar, the money and ammo labels, the inventory panel that slides in
 * and out, the countdown timer and the trigger tooltip. Small helpers build each widget. Time is
 * advanced with Host.Frames, whose frame counts act as the durations being checked.
 */
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job05HudTests : Scene
{
    /// <summary>
    /// Creates a named object that holds only the given component.
    /// </summary>
    static T Ui<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    GameObject me;

    /// <summary>
    /// Creates the GameController-tagged collider that enters tooltip triggers, and registers the
    /// tooltip label on StaticInfoholder.
    /// </summary>
    TMP_Text Tooltip()
    {
        me = new GameObject("Me") { tag = "GameController" };
        me.AddComponent<SphereCollider>();
        var text = Ui<TMP_Text>("Tooltip");
        var info = Inactive("Info");
        Host.Set(info.AddComponent<StaticInfoholder>(), "tTextGameObject", text.gameObject);
        info.SetActive(true);
        return text;
    }

    static TooltipHolder Holder(string tip)
    {
        var h = Ui<TooltipHolder>(tip);
        h.tooltip = tip;
        return h;
    }

    /// <summary>
    /// Builds a panel whose visible height is 100, runs a frame so it starts, then calls showOnUse
    /// so it begins to slide in.
    /// </summary>
    static (RectTransform, InventoryPanel) Panel(float wait)
    {
        var panel = Inactive("Panel");
        var rect = panel.AddComponent<RectTransform>();
        var inv = panel.AddComponent<InventoryPanel>();
        (inv.visiblePos, inv.waitTime) = (new Vector2(0, 100), wait);
        panel.SetActive(true);
        Host.Frames(1);
        inv.showOnUse();
        return (rect, inv);
    }

    static UITimer Timer(float set)
    {
        var timer = Inactive("Timer").AddComponent<UITimer>();
        (timer.timeText, timer.timeSet) = (Ui<TMP_Text>("T"), set);
        timer.gameObject.SetActive(true);
        return timer;
    }

    [Fact]
    public void Job05_Hud()
    {
        var dm = Ui<DataManager>("DM");
        var player = Inactive("Player");
        var pp = player.AddComponent<PlayerPenguin>();
        (pp.health, pp.maxHealth) = (100, 100);
        var hud = Inactive("HUD").AddComponent<PlayerHPUI>();
        (hud.py, hud.hpBar, hud.moneyText, hud.ammoText) = (player, Ui<Slider>("Bar"), Ui<TMP_Text>("M"), Ui<TMP_Text>("A"));
        hud.gameObject.SetActive(true);
        // The money is set after the HUD starts and appears on the next frame.
        dm._playerData.PlayerMoney = 250;
        Host.Frames(1);
        pp.health = 50;
        // One 0.01 s frame moves the bar from 1 to 0.95 toward the new 0.5, and it reaches 0.5
        // after 100 more frames.
        Host.Frames(1, 0.01f);
        Assert.Equal(0.95f, hud.hpBar.value, 3);
        Assert.Equal("250", hud.moneyText.text);
        Host.Frames(100);
        Assert.Equal(0.5f, hud.hpBar.value, 3);
        dm._playerData.PlayerAmmo = 7;
        Host.Frames(1);
        Assert.Equal("7", hud.ammoText.text);

        // With a 2 s wait, the panel is near its top (above 95) after 51 frames. It is still there
        // after 100 more frames (2 s) and back below 5 after a further 51.
        var (rect, _) = Panel(2);
        Host.Frames(51);
        Assert.True(rect.anchoredPosition.y > 95);
        Host.Frames(100);
        Assert.True(rect.anchoredPosition.y > 95);
        Host.Frames(51);
        Assert.True(rect.anchoredPosition.y < 5);

        var timer = Timer(3);
        Host.Frames(1);
        // After one frame of a 3 s timer the label shows 2, the whole seconds left rounded down.
        // The timer object turns itself off before 107 frames (about 2.1 s) are done.
        Assert.Equal("2", timer.timeText.text);
        Host.Frames(105);
        Assert.False(timer.gameObject.activeSelf);

        var text = Tooltip();
        var h = Holder("Press E");
        Host.TriggerEnter(h.gameObject, me);
        Assert.True(text.gameObject.activeSelf);
        Assert.Equal("Press E", text.text);
        Host.TriggerExit(h.gameObject, me);
        Assert.False(text.gameObject.activeSelf);
    }

    [Fact]
    public void PanelCalledBackMidFallRisesFromWhereItIs()
    {
        // With no wait, 67 frames leave the panel partway down, at 60 to 80. Calling showOnUse
        // again must carry on from that height instead of jumping.
        var (rect, inv) = Panel(0);
        Host.Frames(67);
        float y = rect.anchoredPosition.y;
        inv.showOnUse();
        Assert.InRange(y, 60, 80);
        Assert.InRange(rect.anchoredPosition.y, y - 3, y + 3);
    }

    [Fact]
    public void OnlyTheShowingHolderHidesTheTooltipWhenDisabled()
    {
        var text = Tooltip();
        var shown = Holder("Shop");
        var other = Holder("Door");
        Host.TriggerEnter(shown.gameObject, me);
        // Disabling a holder that is not showing must leave the tooltip visible; disabling the
        // showing holder hides it.
        other.gameObject.SetActive(false);
        Assert.True(text.gameObject.activeSelf);
        shown.enabled = false;
        Assert.False(text.gameObject.activeSelf);
    }

    [Fact]
    public void TimerRestartsWhenEnabledAgain()
    {
        var timer = Timer(5);
        Host.Frames(110);
        // 110 frames (2.2 s) of a 5 s timer show 2; re-enabling restarts it, so one frame later it
        // shows 4.
        Assert.Equal("2", timer.timeText.text);
        timer.gameObject.SetActive(false);
        timer.gameObject.SetActive(true);
        Host.Frames(1);
        Assert.Equal("4", timer.timeText.text);
    }
}
