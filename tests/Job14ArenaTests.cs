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
        var g = new GameObject("prefab");
        g.transform.parent = lib.transform;
        g.AddComponent<Rigidbody>();
        g.AddComponent<Animator>();
        g.AddComponent<Animation>();
        return g.AddComponent<T>();
    }

    void Build()
    {
        TogijangNpc.team1Win = TogijangNpc.team2Win = TogijangNpc.resetTriger = false;
        DataManager.instance = null;
        SteamManager.instance = null;
        pd = new GameObject("d").AddComponent<DataManager>()._playerData;
        pd.PlayerMoney = 1000;
        new GameObject("i").AddComponent<ItemManager>().itemPrefab = new();
        new GameObject("s").AddComponent<SteamManager>();
        player = Inactive("p");
        player.AddComponent<PlayerPenguin>();
        var s = Inactive("h").AddComponent<StaticInfoholder>();
        Host.Set(s, "playerCharacterTransform", player.transform);
        Host.Set(s, "PlayerCameraMovement", player.AddComponent<CameraMovement>());
        s.gameObject.SetActive(true);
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
        npc.mannequin = new[] { m, m, m, m, m, m };
        npc.figther = new[] { a, a, a, a, pg.gameObject, hc.gameObject };
        npc.oneManequinFloor = npc.twoManequinFloor = npc.oneFighterFloor = npc.endPosition = lib.transform;
        npc.twoFighterFloor = npc.grandstand = new GameObject("b").transform;
        npc.grandstand.position = Vector3.right * 50;
        var ui = new GameObject("ui");
        npc.QB1Text = ui.AddComponent<TMP_Text>();
        npc.prodictMoney = ui.AddComponent<TMP_Text>();
        npc.QB2Text = npc.QBF1Text = npc.QBF2Text = npc.BetName = npc.BetBenefit = ui.AddComponent<TMP_Text>();
        npc.inputMoney = ui.AddComponent<TMP_InputField>();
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
        Host.Frames(55);
    }

    int Bet(string stake)
    {
        npc.inputMoney.text = stake;
        npc.InputValueChange();
        npc.OnClickBetting();
        return pd.PlayerMoney;
    }

    void Fight()
    {
        Host.Frames(150);
        Host.TriggerEnter(TogijangNpc.twoFighter, bullet);
        Host.Frames(250);
    }

    [Fact]
    public void Job14_ArenaBetting()
    {
        Build();
        var guest = new GameObject("guest");
        var anim = guest.AddComponent<Animator>();
        guest.AddComponent<TogijangGuest>();
        float odds = float.Parse(npc.QB1Text.text);
        Assert.InRange(odds, 1.1f, 4.01f);
        npc.BettingTeam1();
        Assert.Equal(900, Bet("100"));
        Assert.Equal((50f, true), (player.transform.position.x, npc.togiWall.activeSelf));
        Fight();
        Assert.Equal((17, 18), (TogijangNpc.oneFighter.layer, TogijangNpc.twoFighter.layer));
        Assert.Contains(new[] { "isDance1", "isDance2", "isSad" }, n => Host.Param(anim, n) != null);
        Assert.Equal(900 + (int)(100 * (double)odds), pd.PlayerMoney);
        Assert.True(npc.team1WinText.activeSelf && Host.Achieved("Best gambler"));
        Host.Frames(200);
        Assert.Equal((0f, false), (player.transform.position.x, npc.togiWall.activeSelf));
    }

    [Fact]
    public void BadBetsAreRefusedAndALostBetPaysNothing()
    {
        Build();
        foreach (var stake in new[] { "1001", "0", "-5" })
        {
            npc.BettingTeam2();
            Assert.Equal(1000, Bet(stake));
            Assert.True(npc.noMoney.activeSelf && !npc.togiWall.activeSelf);
        }
        npc.BettingTeam2();
        Bet("100");
        Fight();
        Assert.True(npc.team1WinText.activeSelf);
        Assert.Equal(900, pd.PlayerMoney);
        Assert.False(Host.Achieved("Best gambler"));
    }
}
