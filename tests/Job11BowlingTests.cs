/*
 * These tests cover the bowling minigame. Build creates a Player-tagged player, the managers, a
 * lane (Bowling), a disabled BowlingMode with an end trigger, a BowlingPenguin with a PressEtoTalk
 * named BowlingPenguin, and ten pins, and it gives the player 150 money. Tilt sets the pins at
 * angles the tests treat as knocked down or standing. The tests follow a paid run, a timed free
 * strike run, the score count and the aircon prize.
 */
using System.IO;
using DialogueEditor;
using StandIn;
using UnityEngine;
using Xunit;

public class Job11BowlingTests : Scene
{
    GameObject player;
    Bowling lane;
    BowlingPenguin bp;
    /// <summary>
    /// bp.Pinguins gets this same array before Build fills its slots, so it sees the pins created
    /// afterwards.
    /// </summary>
    Transform[] pins = new Transform[10];
    PlayerData d;

    void Build()
    {
        new GameObject("cm").AddComponent<ConversationManager>();
        new GameObject("steam").AddComponent<SteamManager>();
        player = Inactive("player", "Player");
        player.AddComponent<CapsuleCollider>();
        Host.Set(Inactive("s").AddComponent<StaticInfoholder>(), "playerCharacterTransform", player.transform).gameObject.SetActive(true);
        new GameObject("dm").AddComponent<DataManager>().itemManager = Inactive("im").AddComponent<ItemManager>();
        d = DataManager.instance._playerData;
        d.PlayerMoney = 150;
        lane = new GameObject("lane").AddComponent<Bowling>();
        var mode = new GameObject("mode").AddComponent<BowlingMode>();
        // The mode stays off until the player enters the lane.
        mode.enabled = false;
        (mode.playerRigid, mode.playerTransform, mode.acc) = (player.AddComponent<Rigidbody>(), player.transform, 50);
        var end = mode.BowlingEndTrigger = new GameObject("end").AddComponent<BowlingEndTrigger>();
        bp = new GameObject("bp").AddComponent<BowlingPenguin>();
        bp.gameObject.AddComponent<PressEtoTalk>().NPCName = "BowlingPenguin";
        (bp.bowling, bp.BowlingFee, bp.aircon, bp.Pinguins, end.bowling, end.bp) = (lane, 100, Inactive("aircon"), pins, lane, bp);
        for (int i = 0; i < 10; i++)
        {
            pins[i] = new GameObject("pin").transform;
            pins[i].gameObject.AddComponent<Rigidbody>();
            pins[i].gameObject.AddComponent<BowlingPin>().bowling = lane;
        }
        (lane.BowlingMode, lane.playerAnim, lane.PlayerPenguin, lane.playerCollider, lane.slidingCollider, lane.audioSource) =
            (mode, player.AddComponent<Animation>(), player.AddComponent<PlayerPenguin>(), player.GetComponent<Collider>(), Inactive("slide"), lane.gameObject.AddComponent<AudioSource>());
        Host.Frames(1);
    }

    void Tilt(int down)
    {
        for (int i = 0; i < 10; i++)
        {
            // Worked: Tilt(6) puts pins 0–5 at 50° and pins 6–9 at 45°, which the first test
            // scores as 6.
            pins[i].rotation = Quaternion.Euler(i < down ? 50 : 45, 0, 0);
        }
    }

    [Fact]
    public void Job11_Bowling()
    {
        Build();
        pins[0].position = Vector3.up;
        // The fee of 100 takes 150 down to 50, and the moved pin is reset to the origin.
        bp.payToBowling();
        Assert.Equal(50, d.PlayerMoney);
        Assert.Equal(Vector3.zero, pins[0].position);
        // Entering the lane swaps the player's penguin control and collider for the sliding
        // collider and enables the mode.
        Host.TriggerEnter(lane.gameObject, player);
        Assert.False(lane.PlayerPenguin.enabled || lane.playerCollider.enabled);
        Assert.True(lane.slidingCollider.activeSelf && lane.BowlingMode.enabled);
        Host.Hold(KeyCode.D);
        // Holding D while sliding gives forward (z) and sideways (x) velocity.
        Host.Frames(25);
        var v = lane.BowlingMode.playerRigid.velocity;
        Assert.True(v.z > 0 && v.x > 0);
        Host.CollisionEnter(pins[0].gameObject, player);
        Assert.True(lane.audioSource.isPlaying);
        lane.audioSource.Stop();
        // Only the first pin contact plays the hit sound; the second contact, with the source
        // stopped, stays silent.
        Host.CollisionEnter(pins[1].gameObject, player);
        Assert.False(lane.audioSource.isPlaying);
        Tilt(6);
        Host.TriggerEnter(lane.BowlingMode.BowlingEndTrigger.gameObject, player);
        Assert.True(lane.PlayerPenguin.enabled && lane.playerCollider.enabled && !lane.BowlingMode.enabled);
        Assert.Equal(1, d.NPCConvProgression["BowlingPenguin"]);
        // The score is still 0 after 140 frames and has been counted by frame 150.
        Host.Frames(140);
        Assert.Equal(0, bp.score);
        Host.Frames(10);
        Assert.Equal(6, bp.score);
        bp.getScore();
        // Six pins is not a strike, so isStrike stays unset.
        Assert.Null(Host.Variable("isStrike"));
    }

    [Fact]
    public void ShortPurseRefusedThenTimedRunStrikesAndAirconOnce()
    {
        Build();
        bp.BowlingFee = 200;
        // A fee of 200 exceeds the 150 held, so entering the lane does not start a run and the
        // money is untouched.
        bp.payToBowling();
        Host.TriggerEnter(lane.gameObject, player);
        Assert.False(lane.isbowling);
        Assert.Equal(150, d.PlayerMoney);
        bp.FreeBowling();
        Host.TriggerEnter(lane.gameObject, player);
        Tilt(10);
        // With all pins down, the free run is still live after 49 frames and ends within 17 more.
        Host.Frames(49, 0.2f);
        Assert.True(lane.isbowling);
        Host.Frames(17, 0.2f);
        Assert.False(lane.isbowling || lane.BowlingMode.enabled);
        bp.GiveAircon();
        string save = Path.Combine(dataPath, "savedData");
        File.Delete(save);
        // A second GiveAircon must not write savedData again.
        bp.GiveAircon();
        Assert.False(File.Exists(save));
        bp.getScore();
        Assert.Equal(true, Host.Variable("isStrike"));
        Assert.Equal(true, Host.Variable("isAirconGet"));
        Assert.True(Host.Achieved("BowlingAircon"));
    }
}
