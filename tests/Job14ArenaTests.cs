/*
 * These tests cover arena betting. Build clears TogijangNpc's static flags and puts the data, item
 * and Steam managers and StaticInfoholder on one object. It builds a prefab library of three enemy
 * types and wires a TogijangNpc with mannequins, six fighters, floors, a grandstand at x 50, text
 * fields and panels, plus a 5000-damage enemy bullet, then runs 55 frames. Bet types a stake,
 * raises the input change and the bet click, and returns the money left. Fight runs 150 frames,
 * hits twoFighter with the bullet and runs 250 more. The other tests check fighter, missile and
 * guest behavior in isolation.
 */
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using Xunit;

public class Job14ArenaTests : Scene
{
    TogijangNpc npc;
    PlayerData pd;
    GameObject player, lib, bullet;

    T Pre<T>() where T : Component, new()
    {
        // Every prefab gets a Rigidbody, an Animator and an Animation, and sits under lib.
        var g = new GameObject("prefab");
        g.transform.parent = lib.transform;
        g.AddComponent<Rigidbody>();
        g.AddComponent<Animator>();
        g.AddComponent<Animation>();
        return g.AddComponent<T>();
    }

    void Build()
    {
        // These flags are static and carry across tests.
        TogijangNpc.team1Win = TogijangNpc.team2Win = TogijangNpc.resetTriger = false;
        var g = Inactive("game");
        pd = g.AddComponent<DataManager>()._playerData;
        pd.PlayerMoney = 1000;
        g.AddComponent<ItemManager>().itemPrefab = new();
        g.AddComponent<SteamManager>();
        player = Inactive("p");
        player.AddComponent<PlayerPenguin>();
        var s = g.AddComponent<StaticInfoholder>();
        Host.Set(s, "playerCharacterTransform", player.transform);
        Host.Set(s, "PlayerCameraMovement", player.AddComponent<CameraMovement>());
        g.SetActive(true);
        lib = Inactive("lib");
        var f = Pre<EnemyTogijang>();
        var pg = Pre<EnemyTogijangPeguin>();
        var hc = Pre<EnemyTogijangHelicop>();
        f.curHealth = pg.curHealth = hc.curHealth = 100;
        hc.dieBoom = new GameObject("boom");
        var m = Pre<Animation>().gameObject;
        var a = f.gameObject;
        var go = Inactive("npc");
        npc = go.AddComponent<TogijangNpc>();
        npc.player = player;
        // All six mannequin slots share one object, and four fighter slots share the EnemyTogijang
        // prefab.
        npc.mannequin = new[] { m, m, m, m, m, m };
        npc.figther = new[] { a, a, a, a, pg.gameObject, hc.gameObject };
        // Several floors share lib's transform; only the grandstand, at x 50, is where the player
        // is expected to end up.
        npc.oneManequinFloor = npc.twoManequinFloor = npc.oneFighterFloor = npc.endPosition = lib.transform;
        npc.twoFighterFloor = npc.grandstand = new GameObject("b").transform;
        npc.grandstand.position = Vector3.right * 50;
        npc.QB1Text = go.AddComponent<TMP_Text>();
        npc.prodictMoney = go.AddComponent<TMP_Text>();
        npc.QB2Text = npc.QBF1Text = npc.QBF2Text = npc.BetName = npc.BetBenefit = go.AddComponent<TMP_Text>();
        npc.inputMoney = go.AddComponent<TMP_InputField>();
        npc.winParticle = new[] { npc.team2WinText = new GameObject("fx") };
        npc.team1WinText = new GameObject("t1");
        npc.Betting = new GameObject("bet");
        npc.noMoney = Inactive("no");
        npc.togiWall = Inactive("wall");
        npc.achiveArena = 9;
        go.SetActive(true);
        bullet = Inactive("bullet", "EnemyBullet");
        bullet.AddComponent<BoxCollider>();
        bullet.AddComponent<EnemyBullet>().damage = 5000;
        // 55 frames run before the tests read the odds text.
        Host.Frames(55);
    }

    int Bet(string stake)
    {
        npc.inputMoney.text = stake;
        // The stake text is handled on input change before the bet click uses it.
        npc.InputValueChange();
        npc.OnClickBetting();
        return pd.PlayerMoney;
    }

    void Fight()
    {
        Host.Frames(150);
        // The bullet's 5000 damage against 100 health brings down twoFighter, so team 1 wins.
        Host.TriggerEnter(TogijangNpc.twoFighter, bullet);
        Host.Frames(250);
    }

    [Fact]
    public void Job14_ArenaBetting()
    {
        Build();
        var anim = new GameObject("guest").AddComponent<Animator>();
        anim.gameObject.AddComponent<TogijangGuest>();
        // The odds are read from the team 1 text and are expected to lie between 1.1 and 4.01.
        float odds = float.Parse(npc.QB1Text.text);
        Assert.InRange(odds, 1.1f, 4.01f);
        // Choosing team 2 and then team 1 leaves team 1 picked.
        npc.BettingTeam2();
        npc.BettingTeam1();
        // Betting 100 of 1000 leaves 900, moves the player to the grandstand and raises the wall.
        Assert.Equal(900, Bet("100"));
        Assert.Equal((50f, true), (player.transform.position.x, npc.togiWall.activeSelf));
        Fight();
        Assert.Equal((17, 18), (TogijangNpc.oneFighter.layer, TogijangNpc.twoFighter.layer));
        Assert.Contains(new[] { "isDance1", "isDance2", "isSad" }, n => Host.Param(anim, n) != null);
        // Worked: with odds of 2.5, a win pays Round(250), so the money becomes 1150.
        Assert.Equal(900 + (int)System.Math.Round(100 * odds), pd.PlayerMoney);
        Assert.True(npc.team1WinText.activeSelf && Host.Achieved("Best gambler"));
    }

    [Fact]
    public void BadBetsAreRefusedAndALostBetPaysNothing()
    {
        Build();
        // Stakes above the 1000 held, zero, negative, empty and non-numeric stakes are each
        // refused: the money stays, and noMoney is shown without the wall.
        foreach (var stake in new[] { "1001", "0", "-5", "", "ten" })
        {
            npc.BettingTeam2();
            Assert.Equal(1000, Bet(stake));
            Assert.True(npc.noMoney.activeSelf && !npc.togiWall.activeSelf);
        }
        npc.BettingTeam2();
        Bet("100");
        Fight();
        // Team 2 loses the fight, so the stake is gone and nothing is paid.
        Assert.Equal(900, pd.PlayerMoney);
        Assert.False(Host.Achieved("Best gambler"));
    }

    [Fact]
    public void FightersWaitForATargetAndTheHelicopterKeepsOneLiftLoop()
    {
        lib = Inactive("lib");
        // With twoFighter set and the copies on layer 17, the fighters find their target with no
        // NPC present.
        var foe = TogijangNpc.twoFighter = new GameObject("foe");
        var f = Pre<EnemyTogijang>();
        var pg = Pre<EnemyTogijangPeguin>();
        var hc = Pre<EnemyTogijangHelicop>();
        f.curHealth = pg.curHealth = hc.curHealth = 100;
        var copies = new[] { f.gameObject, pg.gameObject, hc.gameObject }.Select(g => Object.Instantiate(g)).ToArray();
        foreach (var c in copies)
        {
            c.layer = 17;
        }
        // Over 875 frames no exception is logged, the fighter targets foe, and the helicopter's
        // speed stays between 30 and 60.
        Host.Frames(875);
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
        Assert.Same(foe, copies[0].GetComponent<EnemyTogijang>().target);
        Assert.InRange(copies[2].GetComponent<Rigidbody>().velocity.magnitude, 30, 60);
    }

    [Fact]
    public void MissileHomesAndBurstsOnAnEnemyOnly()
    {
        var t = new GameObject("t") { tag = "Enemy" };
        t.transform.position = Vector3.forward * 10;
        var g = Inactive("m");
        var a = g.AddComponent<AudioSource>();
        var m = g.AddComponent<MissleBullet>();
        (m.target, m.moveSpeed, m.missileObj, m.missileParticle) = (t.transform, 50, new GameObject("b"), Inactive("fx"));
        g.SetActive(true);
        Host.Frames(5);
        // With the target at z 10 and speed 50, the missile is expected at z 5 after 5 frames.
        Assert.Equal(5f, g.transform.position.z, 3);
        // Hitting a non-Enemy object does nothing; hitting the Enemy plays the sound, hides the
        // body and shows the particle.
        Host.CollisionEnter(g, m.missileObj);
        Assert.False(a.isPlaying);
        Host.CollisionEnter(g, t);
        Assert.True(a.isPlaying && !m.missileObj.activeSelf && m.missileParticle.activeSelf);
        // The missile object is gone within 41 frames after the burst.
        Host.Frames(41);
        Assert.False(Host.Alive(g));
    }

    [Fact]
    public void GuestReactsOnlyAfterARoundAndAtMostEvery3s()
    {
        TogijangNpc.resetTriger = false;
        var a = new GameObject("g").AddComponent<Animator>();
        a.gameObject.AddComponent<TogijangGuest>();
        var n = new[] { "isDance1", "isDance2", "isSad" };
        // Before resetTriger is set, no reaction parameter is touched.
        Host.Frames(5);
        Assert.All(n, x => Assert.Null(Host.Param(a, x)));
        TogijangNpc.resetTriger = true;
        Host.Frames(1);
        foreach (var x in n)
        {
            // The parameters are cleared after the first reaction so that a later one can be seen.
            a.SetBool(x, false);
        }
        // No new reaction comes within 145 frames, but one comes within 6 more.
        Host.Frames(145);
        Assert.DoesNotContain(n, x => Host.Param(a, x) is string);
        Host.Frames(6);
        Assert.Contains(n, x => Host.Param(a, x) is string);
    }
}
