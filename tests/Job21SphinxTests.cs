/*
 * Exercises the sphinx boss. A helper builds the sphinx inactive, with its script disabled and a
 * separate entry trigger that points to it. The tests fire that trigger, step frames, and read the
 * private quiz lists through Host.Get to pick answers. One test plays a full quiz to defeat.
 * Another checks that a saved defeat leaves the trigger unused and the sphinx dying. The last
 * checks the health bar's ratio and easing.
 */
using System.Collections.Generic;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job21SphinxTests : Scene
{
    PlayerPenguin p;
    DataManager d;

    Spinks Sphinx(out SpinksTrigger t)
    {
        var go = Inactive("sphinx");
        var s = go.AddComponent<Spinks>();
        // The script starts disabled; the entry trigger enables it, but only when progress does
        // not already record the defeat.
        s.enabled = false;
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        s.SpinksCamera = go.AddComponent<Camera>();
        s.UIText = Inactive("ui");
        s.UIText.AddComponent<TextMeshProUGUI>();
        s.SpinkHPBar = Inactive("bar");
        s.SpinkName = Inactive("name");
        s.사막벽 = new GameObject("wall");
        s.button1 = Inactive("yes");
        s.button1.AddComponent<Button>();
        s.button2 = Inactive("no");
        s.button2.AddComponent<Button>();
        // One object fills both the Pyramid and the OneBan slot.
        s.Pyramid = s.OneBan = Inactive("shot");
        s.OneBan.AddComponent<Rigidbody>();
        s.MouthVector = go.transform;
        go.SetActive(true);
        t = new GameObject("t").AddComponent<SpinksTrigger>();
        t.spinks = go;
        t.spinksWall = Inactive("gate");
        return s;
    }

    [Fact]
    public void Job21_SphinxBoss()
    {
        p = World();
        d = DataManager.instance;
        d._playerData.LanguageOption = 0;
        p.health = 1000;
        var s = Sphinx(out var t);
        var bar = s.SpinkHPBar.AddComponent<SpinksHPBAR>();
        bar.cw = s.gameObject;
        bar.hpBar = bar.gameObject.AddComponent<Slider>();
        Host.TriggerEnter(t.gameObject, p.gameObject);
        Host.Frames(1);
        Assert.True(t.spinksWall.activeSelf && s.enabled && !Host.Alive(t));
        var text = s.UIText.GetComponent<TextMeshProUGUI>();
        Assert.Equal("[I am the Sphinx, God of the Desert]", text.text);
        Host.TriggerEnter(s.gameObject, p.gameObject);
        // Touching the living sphinx costs the player 150 health.
        Assert.Equal(850, p.health);
        var qs = (List<string>)Host.Get(s, "quizProblem");
        var ans = (List<bool>)Host.Get(s, "quizAnswer");
        // a counts the answered questions and n caps the loop at 9000 frames, so a stalled quiz
        // ends in failed assertions rather than a hang.
        for (int a = 0, n = 0; a < 6 && n < 9000; n++)
        {
            Host.Frames(1, 0.1f);
            if (s.button1.activeSelf)
            {
                Assert.True(Cursor.visible && !StaticInfoholder.PlayerCM.enabled);
                bool yes = ans[qs.IndexOf(text.text)];
                ((a++ > 0) == yes ? s.button1 : s.button2).GetComponent<Button>().onClick.Invoke();
                // Worked example: the wrong first answer leaves 2500, and correct answers two to
                // six bring health to 2000, 1500, 1000, 500 and 0.
                Assert.Equal(a > 1 ? 3000 - 500 * a : 2500, s.curHealth);
                Assert.StartsWith(a > 1 ? "Currect" : "Wrong", text.text);
                Assert.True(StaticInfoholder.PlayerCM.enabled && !s.button2.activeSelf);
            }
        }
        Host.Frames(50, 0.1f);
        // After defeat the bar falls below 0.01 and the 사막벽 object is turned off.
        Assert.True(bar.hpBar.value < 0.01f && !s.사막벽.activeSelf);
        Assert.True(Host.Achieved("destroy the sphinx"));
        var hp = p.health;
        Host.TriggerEnter(s.gameObject, p.gameObject);
        // Once the sphinx is defeated, contact no longer costs health.
        Assert.Equal(hp, p.health);
    }

    [Fact]
    public void SavedDefeatKeepsTheSphinxDownAndHarmless()
    {
        p = World();
        d = DataManager.instance;
        d._playerData.ContentsProgression["destroy the sphinx"] = 1;
        var s = Sphinx(out var t);
        Host.TriggerEnter(t.gameObject, p.gameObject);
        Host.Frames(1);
        // With the defeat already saved, the trigger survives, the sphinx stays disabled and the
        // gate never appears.
        Assert.True(Host.Alive(t) && !s.enabled && !t.spinksWall.activeSelf);
        s.enabled = true;
        Host.Frames(200, 0.1f);
        Assert.True(s.GetComponent<Animator>().GetBool("IsDie"));
        Host.TriggerEnter(s.gameObject, p.gameObject);
        Assert.Equal(0, p.health);
    }

    [Fact]
    public void BarStartsAtTheRatioThenEases()
    {
        var s = Inactive("s").AddComponent<Spinks>();
        s.curHealth = 2000;
        var bar = new GameObject("bar").AddComponent<SpinksHPBAR>();
        (bar.cw, bar.hpBar) = (s.gameObject, bar.gameObject.AddComponent<Slider>());
        Host.Frames(1);
        // A health of 2000 showing as 0.8 puts full health at 2500. One frame at 0 health eases
        // the bar from 0.8 to 0.64, a fifth of the gap.
        Assert.Equal(0.8f, bar.hpBar.value);
        s.curHealth = 0;
        Host.Frames(1);
        Assert.Equal(0.64f, bar.hpBar.value, 3);
    }
}
