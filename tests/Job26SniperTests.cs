/*
 * Checks that gears gate the sniper rifle's repair, and that a repaired rifle puts the camera into
 * snipe mode, hides the player and fires bullets. World builds the inventory, the camera, the
 * player and the rifle, then writes the gear stock. UseRifle holds E across a frame while the
 * player stands in the rifle's trigger, releases it, and presses it again. Passing walkAway makes
 * the player leave the trigger before that last press.
 */
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

public class Job26SniperTests : Scene
{
    GameObject cam, player, rifle;
    Sniper sniper;
    ItemManager items;
    CameraMovement cm;

    void World(int gears)
    {
        new GameObject("dm").AddComponent<DataManager>();
        new GameObject("talk").AddComponent<DialogueEditor.ConversationManager>();
        var slot = Slot("slot");
        items = new GameObject("gm").AddComponent<ItemManager>();
        items.itemPrefab = new List<Transform>();
        items.inventoryUI = new[] { slot };
        cam = new GameObject("cam") { tag = "MainCamera" };
        cm = cam.AddComponent<CameraMovement>();
        player = new GameObject("player") { tag = "GameController" };
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<PlayerPenguin>().enabled = false;
        StaticInfoholder.PlayerTransform = cm.objectTofollow = player.transform;
        rifle = new GameObject("rifle");
        rifle.transform.position = new Vector3(0, 0, 20);
        rifle.AddComponent<AudioSource>();
        sniper = rifle.AddComponent<Sniper>();
        sniper._audioClips = new AudioClip[2];
        sniper.farSettingCamera = cam.AddComponent<Camera>();
        sniper.mainCamera = cam;
        sniper.aimPos = rifle;
        sniper.backPos = sniper.followCam = sniper.player = player;
        sniper.aimUI = new GameObject("aim");
        sniper.whiteSpot = new GameObject("spot");
        sniper.bulletPrefab = new GameObject("bullet") { tag = "Bullet" };
        sniper.bulletPrefab.AddComponent<Rigidbody>();
        sniper.jumpArea = new GameObject("jump");
        sniper.jumpArea.AddComponent<JumpArea>();
        // The gear stock is written after this frame, so it is in place only once the first frame
        // has run.
        Host.Frames(1);
        items.PlayerItemStacks["Gear"] = gears;
        items.PlayerItemInven["Gear"] = 0;
    }

    void UseRifle(bool walkAway = false)
    {
        Host.Hold(KeyCode.E);
        Host.Frames(1);
        Host.TriggerStay(rifle, player);
        Host.Release(KeyCode.E);
        Host.Frames(1);
        if (walkAway)
        {
            Host.TriggerExit(rifle, player);
        }
        Host.Press(KeyCode.E);
    }

    /// <summary>
    /// The prefab itself carries the Bullet tag, so one is subtracted to count only the spawned
    /// copies.
    /// </summary>
    int Bullets() => GameObject.FindGameObjectsWithTag("Bullet").Length - 1;

    float Distance(GameObject to) => Vector3.Distance(cam.transform.position, to.transform.position);

    [Fact]
    public void Job26_SniperRifle()
    {
        World(5);
        // Five gears set gearCheck, and GearUse then removes the Gear entry altogether.
        sniper.GearCheck();
        Assert.Equal(true, Host.Variable("gearCheck"));
        sniper.GearUse();
        Assert.False(items.PlayerItemStacks.ContainsKey("Gear"));

        // Leaving the trigger before the press must keep snipe mode off.
        UseRifle(walkAway: true);
        Assert.False(cm.snipeMode);
        UseRifle();
        Assert.True(cm.snipeMode && sniper.aimUI.activeSelf && !player.activeSelf);
        Host.Frames(150);
        // After 150 frames the camera must sit 1 unit from the rifle, which is also the aim
        // position.
        Assert.Equal(1f, Distance(rifle), 2);
        Host.Press(KeyCode.Mouse0);
        Host.Press(KeyCode.Mouse0);
        // Two clicks in a row must yield only one bullet. A click 50 frames later fires again and
        // brings the count to 2.
        Assert.Equal(1, Bullets());
        var v = GameObject.Find("bullet(Clone)").GetComponent<Rigidbody>().velocity;
        // The bullet must leave at 100 units per second along the camera's forward axis.
        Assert.True(Vector3.Distance(cam.transform.forward * 100, v) < 0.01f);
        Host.Frames(50);
        Host.Press(KeyCode.Mouse0);
        Assert.Equal(2, Bullets());

        Host.Press(KeyCode.E);
        Assert.True(!cm.snipeMode && !sniper.aimUI.activeSelf && player.activeSelf);
        Host.Frames(150);
        // Leaving snipe mode brings the camera back to 3 units from the player after 150 frames.
        Assert.Equal(3f, Distance(player), 2);
    }

    [Fact]
    public void Job26_TooFewGearsLeaveRifleBroken()
    {
        World(4);
        sniper.GearCheck();
        // With four gears, gearCheck is never set and the rifle cannot be used.
        Assert.Null(Host.Variable("gearCheck"));
        UseRifle();
        Assert.False(cm.snipeMode || !player.activeSelf);
    }
}
