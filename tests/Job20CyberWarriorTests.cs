/*
 * Plays the cyber warrior boss through a built scene. The constructor wires up three pieces: a
 * disabled player penguin, a battle-start trigger, and the boss body, which is kept inactive, with
 * its slots filled by a few shared objects. Each test then activates what it needs, steps frames
 * through Host and checks state. The boss test runs the start, the ignored early hits, a reset
 * after a retreat, and the death. The intro test times the four cut cameras, and the bar test
 * checks the first ratio and the easing.
 */
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job20CyberWarriorTests : Scene
{
    GameObject p;
    PlayerPenguin pp;
    /// <summary>
    /// One object fills every UI slot of both the boss and the start trigger, so a single
    /// activeSelf check covers all of them.
    /// </summary>
    GameObject ui = new GameObject("ui");
    CyberWarrior cw;
    StartBattleCyber sb;

    public Job20CyberWarriorTests()
    {
        var d = new GameObject("dm");
        d.AddComponent<DataManager>();
        d.AddComponent<ItemManager>().itemPrefab = new();
        p = new GameObject("p") { tag = "Player" };
        p.AddComponent<Rigidbody>();
        p.AddComponent<CapsuleCollider>();
        (pp = p.AddComponent<PlayerPenguin>()).enabled = false;
        p.transform.position = Vector3.forward * 5;
        StaticInfoholder.PlayerTransform = p.transform;
        new GameObject("st").AddComponent<SteamManager>();
        var st = new GameObject("start");
        st.AddComponent<BoxCollider>();
        st.AddComponent<AudioSource>();
        sb = st.AddComponent<StartBattleCyber>();
        // The boss body stays inactive so its scripts only start once a test activates it, after
        // every field below is set.
        var b = Inactive("cyber");
        foreach (var g in new[] { b, new GameObject("b") })
        {
            g.AddComponent<Rigidbody>();
            g.AddComponent<AudioSource>();
        }
        b.AddComponent<Animator>();
        b.AddComponent<SkinnedMeshRenderer>().material = Host.Asset<Material>("m");
        cw = b.AddComponent<CyberWarrior>();
        cw.curHealth = cw.maxHealth = 30;
        cw.target = cw.bulletPos = p.transform;
        // Shots fired by the boss are clones of this object and are later found by the name
        // b(Clone).
        cw.bullet = cw.bullet2 = GameObject.Find("b");
        cw.boomParticle = cw.boomParticle2 = cw.tekkaiParticle = cw.jumpAttackArea = new GameObject("fx");
        cw.speechAudio = cw.bullet.GetComponent<AudioSource>();
        cw.UICyberText = cw.UICyberHp = sb.UICyberText = sb.UICyberHp = ui;
        cw.airCon = new[] { Inactive("ac") };
        cw.fuckEnabled = true;
        sb.player = p;
        sb.cyberWarrior = b;
    }

    /// <summary>
    /// Each hit is a 10-damage weapon entering the boss trigger; against 30 health, three counted
    /// hits reach zero.
    /// </summary>
    void Hit()
    {
        var w = Inactive("w", "Weapon");
        w.AddComponent<BoxCollider>();
        w.AddComponent<PenguinWeapon>().damage = 10;
        w.SetActive(true);
        Host.TriggerEnter(cw.gameObject, w);
    }

    [Fact]
    public void Job20_CyberWarriorBoss()
    {
        Random.InitState(2);
        var bar = new GameObject("bar").AddComponent<CyberHPBar>();
        bar.cw = cw.gameObject;
        bar.hpBar = ui.AddComponent<Slider>();
        cw.gameObject.SetActive(true);
        Host.Frames(40);
        Hit();
        // The player entering the start trigger shows the UI and disables the trigger's collider,
        // so the trigger does not fire again.
        Host.TriggerEnter(sb.gameObject, p);
        Assert.True(ui.activeSelf && !sb.GetComponent<BoxCollider>().enabled);
        Host.Frames(10);
        Hit();
        // Neither the hit before the trigger nor the hit ten frames into the fight lowers health
        // from 30.
        Assert.Equal(30, cw.curHealth);
        Assert.Null(GameObject.Find("b(Clone)"));
        Host.Frames(90);
        Assert.NotNull(GameObject.Find("b(Clone)"));
        Hit();
        Hit();
        Host.Frames(50);
        // Two counted hits leave 10 of 30, so within 50 frames the bar settles at one third.
        Assert.Equal(1f / 3, bar.hpBar.value, 0.02f);

        // Moving the player out to z 41 ends the fight: the UI hides, the start collider is
        // enabled again, and health stays at 10 for the next try.
        p.transform.position = Vector3.forward * 41;
        Host.Frames(10);
        Hit();
        Assert.Equal(10, cw.curHealth);
        Assert.False(ui.activeSelf);
        Assert.True(sb.GetComponent<BoxCollider>().enabled);
        Host.TriggerEnter(sb.gameObject, p);
        Hit();
        // One more hit takes the last 10 health. After 300 frames the boss and UI are off, the air
        // conditioner object is on and the achievement is recorded.
        Host.Frames(300);
        Assert.False(cw.gameObject.activeSelf || ui.activeSelf);
        Assert.True(cw.airCon[0].activeSelf && Host.Achieved("Destroy CyberWarrior"));
    }

    [Fact]
    public void IntroRunsCamerasOnTimeAndHandsOver()
    {
        // Language option 0 selects the line of text asserted at the end.
        DataManager.instance._playerData.LanguageOption = 0;
        var c = new GameObject("cut").AddComponent<CyberCut>();
        c.gameObject.AddComponent<AudioSource>();
        c.Player = p;
        c.CyberWarrior = cw.gameObject;
        c.Penguin = c.CyberWarriorScene = c.F1 = c.F2 = c.F3 = new GameObject("scene");
        var cs = new[] { c.C1 = Inactive("c1"), c.C2 = Inactive("c2"), c.C3 = Inactive("c3"), c.C4 = Inactive("c4") };
        c.UIText = ui;
        ui.SetActive(false);
        var cm = Inactive("cam").AddComponent<CameraMovement>();
        c.mainCamera = cm.gameObject;
        c.iamacyberwarrior = ui.AddComponent<TextMeshProUGUI>();
        Host.Frames(1);
        Host.TriggerEnter(c.gameObject, p);
        Assert.False(pp.enabled || cm.enabled);
        for (int i = 0; i < 4; i++)
        {
            Assert.True(cs[i].activeSelf);
            Assert.False(i > 0 && cs[i - 1].activeSelf || ui.activeSelf);
            // Camera one holds for 251 frames, cameras two and three for 250, and camera four for
            // 100. Each pass checks that the current camera is on while the one before it and the
            // text are off.
            Host.Frames(i == 0 ? 251 : i < 3 ? 250 : 100);
        }
        Assert.True(ui.activeSelf && c.iamacyberwarrior.text == "I am a Cyber Warrior");
        // 150 frames after the line appears, the player and camera are enabled again, the boss is
        // active and the cut object has been destroyed.
        Host.Frames(150);
        Assert.True(pp.enabled && cm.enabled && cw.gameObject.activeSelf);
        Assert.False(Host.Alive(c) || cs[3].activeSelf || ui.activeSelf);
    }

    [Fact]
    public void BarStartsAtTheRatioThenEases()
    {
        // A health of 15 of 30 gives 0.5 on the first frame. Dropping health to 0 then moves the
        // bar to 0.4 in one frame, which closes a fifth of the 0.5 gap.
        cw.curHealth = 15;
        var bar = new GameObject("bar").AddComponent<CyberHPBar>();
        (bar.cw, bar.hpBar) = (cw.gameObject, ui.AddComponent<Slider>());
        Host.Frames(1);
        Assert.Equal(0.5f, bar.hpBar.value);
        cw.curHealth = 0;
        Host.Frames(1);
        Assert.Equal(0.4f, bar.hpBar.value, 3);
    }
}
