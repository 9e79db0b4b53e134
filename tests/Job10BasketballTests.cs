/*
 * These tests cover the basketball minigame. World adds the conversation, Steam and data managers,
 * registers a Player-tagged penguin in StaticInfoholder, runs one frame and returns the player.
 * The main test wires a timer, a BasketballMode with a score trigger and text, a basket and a
 * board that point at the mode, and a BasketballPenguin with one ball. It then checks the start,
 * scoring, the timed end, progression and the aircon prize. The second test checks that the prize
 * saves once and that leftover balls are refunded.
 */
using System.IO;
using DialogueEditor;
using StandIn;
using TMPro;
using UnityEngine;
using Xunit;

public class Job10BasketballTests : Scene
{
    static GameObject World()
    {
        new GameObject("cm").AddComponent<ConversationManager>();
        new GameObject("steam").AddComponent<SteamManager>();
        var p = Inactive("player", "Player");
        p.AddComponent<PlayerPenguin>();
        p.AddComponent<CapsuleCollider>();
        // Host.Set returns the component it wrote to, so that component's GameObject can be
        // activated in the same chain.
        Host.Set(Inactive("s").AddComponent<StaticInfoholder>(), "playerCharacterTransform", p.transform).gameObject.SetActive(true);
        new GameObject("dm").AddComponent<DataManager>().itemManager = Inactive("im").AddComponent<ItemManager>();
        Host.Frames(1);
        return p;
    }

    [Fact]
    public void Job10_Basketball()
    {
        var player = World();
        var timer = Inactive("timer").AddComponent<UITimer>();
        timer.timeText = new GameObject("tt").AddComponent<TMP_Text>();
        var mode = Inactive("mode").AddComponent<BasketballMode>();
        // The mode starts disabled; BasketballStart is expected to enable it along with the timer
        // and the score trigger.
        mode.enabled = false;
        mode.scoreTrigger = Inactive("trigger");
        Host.Set(mode, "_scoreText", new GameObject("st").AddComponent<TMP_Text>());
        Host.Set(mode, "_audioSource", mode.gameObject.AddComponent<AudioSource>());
        mode.gameObject.SetActive(true);
        var basket = new GameObject("basket");
        Host.Set(basket.AddComponent<BasketballBasket>(), "bm", mode);
        var board = new GameObject("board");
        Host.Set(board.AddComponent<BasketballBoard>(), "bm", mode);
        var ball = new GameObject("ball") { tag = "Item" };
        ball.AddComponent<SphereCollider>();
        var bp = Inactive("bp").AddComponent<BasketballPenguin>();
        Host.Set(Host.Set(bp, "Timer", timer), "basketballMode", mode);
        bp.balls = new[] { ball };
        bp.aircon = Inactive("aircon");
        bp.gameObject.SetActive(true);
        Host.Frames(1);
        // The ball is moved off the origin so that its reset to Vector3.zero on start is visible.
        ball.transform.position = Vector3.up;
        bp.BasketballStart();
        Assert.True(ball.activeSelf && timer.gameObject.activeSelf && mode.scoreTrigger.activeSelf);
        Assert.Equal(Vector3.zero, ball.transform.position);
        // Worked: of the four basket entries, only the two made while the player is inside the
        // board trigger count, which gives Score 2 below.
        Host.TriggerEnter(basket, ball);
        Host.TriggerEnter(board, player);
        Host.TriggerEnter(basket, ball);
        Host.TriggerEnter(basket, ball);
        Host.TriggerExit(board, player);
        Host.TriggerEnter(basket, ball);
        // The run is still live after these 39 frames and is over after two more.
        Host.Frames(39, 1);
        Assert.True(mode.enabled && timer.gameObject.activeSelf);
        Host.Frames(2, 1);
        Assert.False(mode.enabled || timer.gameObject.activeSelf || mode.scoreTrigger.activeSelf);
        Assert.Equal(3, DataManager.instance._playerData.NPCConvProgression["BasketballPenguin"]);
        bp.GetScore();
        Assert.Equal(2, Host.Variable("Score"));
        bp.GiveAircon();
        bp.GetScore();
        Assert.True(bp.aircon.activeSelf && Host.Achieved("BasketballAircon"));
        Assert.Equal(true, Host.Variable("AirconGet"));
        // Starting again clears the previous score to 0.
        bp.BasketballStart();
        Assert.Equal(0, mode.score);
    }

    [Fact]
    public void AirconSavesOnceAndBallsRefund()
    {
        World();
        var bp = Inactive("bp").AddComponent<BasketballPenguin>();
        bp.aircon = Inactive("aircon");
        bp.GiveAircon();
        string save = Path.Combine(dataPath, "savedData");
        File.Delete(save);
        bp.aircon.SetActive(false);
        // A second GiveAircon still shows the aircon but must not write savedData again.
        bp.GiveAircon();
        Assert.True(bp.aircon.activeSelf);
        Assert.False(File.Exists(save));
        var im = DataManager.instance.itemManager;
        var slot = Slot("slot");
        im.inventoryUI = new[] { slot };
        im.PlayerItemStacks["BasketballBall"] = 3;
        im.PlayerItemInven["BasketballBall"] = 0;
        // Worked: three stacked balls refund 30 money, and both the slot and its stack entry are
        // removed.
        bp.Refund();
        Assert.Equal(30, DataManager.instance._playerData.PlayerMoney);
        Assert.False(slot.activeSelf || im.PlayerItemStacks.ContainsKey("BasketballBall"));
    }
}
