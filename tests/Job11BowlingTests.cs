using System.IO;
using DialogueEditor;
using StandIn;
using UnityEngine;
using Xunit;

public class Job11BowlingTests : Scene
{
    GameObject player;
    Bowling bowling;
    BowlingPenguin bp;
    Transform[] pins = new Transform[10];

    void Build()
    {
        DataManager.instance = null;
        SteamManager.instance = null;
        new GameObject("cm").AddComponent<ConversationManager>();
        new GameObject("steam").AddComponent<SteamManager>();
        player = Inactive("player", "Player");
        player.AddComponent<CapsuleCollider>();
        Host.Set(Inactive("s").AddComponent<StaticInfoholder>(), "playerCharacterTransform", player.transform).gameObject.SetActive(true);
        new GameObject("dm").AddComponent<DataManager>().itemManager = Inactive("im").AddComponent<ItemManager>();
        DataManager.instance._playerData.PlayerMoney = 150;
        bowling = Inactive("lane").AddComponent<Bowling>();
        var mode = Inactive("mode").AddComponent<BowlingMode>();
        mode.enabled = false;
        (mode.playerRigid, mode.playerTransform, mode.acc) = (player.AddComponent<Rigidbody>(), player.transform, 50);
        var end = mode.BowlingEndTrigger = Inactive("end").AddComponent<BowlingEndTrigger>();
        bp = Inactive("bp").AddComponent<BowlingPenguin>();
        bp.gameObject.AddComponent<PressEtoTalk>().NPCName = "BowlingPenguin";
        (bp.bowling, bp.BowlingFee, bp.aircon, bp.Pinguins) = (bowling, 100, Inactive("aircon"), pins);
        for (int i = 0; i < 10; i++)
        {
            pins[i] = new GameObject("pin").transform;
            pins[i].gameObject.AddComponent<Rigidbody>();
            pins[i].gameObject.AddComponent<BowlingPin>().bowling = bowling;
        }
        (bowling.BowlingMode, bowling.playerAnim, bowling.PlayerPenguin, bowling.playerCollider, bowling.slidingCollider, bowling.audioSource) =
            (mode, player.AddComponent<Animation>(), player.AddComponent<PlayerPenguin>(), player.GetComponent<Collider>(), Inactive("slide"), bowling.gameObject.AddComponent<AudioSource>());
        (end.bowling, end.bp) = (bowling, bp);
        foreach (var c in new Component[] { bowling, mode, end, bp })
        {
            c.gameObject.SetActive(true);
        }
        Host.Frames(1);
    }

    void Tilt(int down, float angle)
    {
        for (int i = 0; i < 10; i++)
        {
            pins[i].rotation = Quaternion.Euler(i < down ? angle : 45, 0, 0);
        }
    }

    [Fact]
    public void Job11_Bowling()
    {
        Build();
        pins[0].position = Vector3.up;
        Tilt(10, 90);
        bp.payToBowling();
        Assert.Equal(50, DataManager.instance._playerData.PlayerMoney);
        Assert.Equal(Vector3.zero, pins[0].position);
        Assert.Equal(1, Vector3.Dot(pins[0].up, Vector3.up), 4);
        Host.TriggerEnter(bowling.gameObject, player);
        Assert.False(bowling.PlayerPenguin.enabled || bowling.playerCollider.enabled);
        Assert.True(bowling.slidingCollider.activeSelf && bowling.BowlingMode.enabled);
        Assert.Equal("StaySliding", Host.Playing(bowling.playerAnim));
        Host.Hold(KeyCode.D);
        Host.Frames(25);
        var v = bowling.BowlingMode.playerRigid.velocity;
        Assert.True(v.z > 0 && v.x > 0);
        Host.CollisionEnter(pins[0].gameObject, player);
        Assert.True(bowling.audioSource.isPlaying);
        bowling.audioSource.Stop();
        Host.CollisionEnter(pins[1].gameObject, player);
        Assert.False(bowling.audioSource.isPlaying);
        Tilt(6, 50);
        Host.TriggerEnter(bowling.BowlingMode.BowlingEndTrigger.gameObject, player);
        Assert.True(bowling.PlayerPenguin.enabled && bowling.playerCollider.enabled && !bowling.BowlingMode.enabled);
        Assert.Equal(1, DataManager.instance._playerData.NPCConvProgression["BowlingPenguin"]);
        Host.Frames(140);
        Assert.Equal(0, bp.score);
        Host.Frames(15);
        Assert.Equal(6, bp.score);
        bp.getScore();
        Assert.Null(Host.Variable("isStrike"));
        Assert.Equal(0, bp.score);
    }

    [Fact]
    public void ShortPurseRefusedThenTimedRunStrikesAndAirconOnce()
    {
        Build();
        bp.BowlingFee = 200;
        bp.payToBowling();
        Host.TriggerEnter(bowling.gameObject, player);
        Assert.False(bowling.isbowling);
        Assert.Equal(150, DataManager.instance._playerData.PlayerMoney);
        bp.FreeBowling();
        Host.TriggerEnter(bowling.gameObject, player);
        Tilt(10, 90);
        Host.Frames(49, 0.2f);
        Assert.True(bowling.isbowling);
        Host.Frames(17, 0.2f);
        Assert.False(bowling.isbowling || bowling.BowlingMode.enabled);
        bp.GiveAircon();
        string save = Path.Combine(dataPath, "savedData");
        File.Delete(save);
        bp.GiveAircon();
        Assert.False(File.Exists(save));
        bp.getScore();
        Assert.Equal(true, Host.Variable("isStrike"));
        Assert.Equal(true, Host.Variable("isAirconGet"));
        Assert.True(Host.Achieved("BowlingAircon"));
    }
}
