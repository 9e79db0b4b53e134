using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

public class Job26SniperTests : Scene
{
    GameObject cam, player, rifle, ctrl;
    Sniper sniper;
    ItemManager items;
    CameraMovement cm;

    void World(int gears)
    {
        DataManager.instance = null;
        new GameObject("dm").AddComponent<DataManager>();
        new GameObject("talk").AddComponent<DialogueEditor.ConversationManager>();
        var ui = new GameObject("slot");
        ui.AddComponent<UnityEngine.UI.Image>();
        ui.AddComponent<TMPro.TextMeshProUGUI>();
        items = new GameObject("gm").AddComponent<ItemManager>();
        items.itemPrefab = new List<Transform>();
        items.inventoryUI = new[] { ui };
        cam = Inactive("cam", "MainCamera");
        cm = cam.AddComponent<CameraMovement>();
        player = Inactive("player", "Player");
        player.AddComponent<PlayerPenguin>().enabled = false;
        StaticInfoholder.PlayerTransform = player.transform;
        ctrl = new GameObject("body") { tag = "GameController" };
        ctrl.AddComponent<CapsuleCollider>();
        rifle = Inactive("rifle");
        rifle.transform.position = new Vector3(0, 0, 20);
        rifle.AddComponent<AudioSource>();
        sniper = rifle.AddComponent<Sniper>();
        sniper._audioClips = new[] { Host.Asset<AudioClip>("load"), Host.Asset<AudioClip>("shot") };
        sniper.farSettingCamera = cam.AddComponent<Camera>();
        sniper.mainCamera = cam;
        sniper.aimPos = rifle;
        sniper.backPos = sniper.followCam = player;
        cm.objectTofollow = player.transform;
        sniper.player = player;
        sniper.aimUI = new GameObject("aim");
        sniper.whiteSpot = new GameObject("spot");
        sniper.bulletPrefab = new GameObject("bullet") { tag = "Bullet" };
        sniper.bulletPrefab.AddComponent<Rigidbody>();
        sniper.jumpArea = new GameObject("jump");
        sniper.jumpArea.AddComponent<JumpArea>();
        foreach (var g in new[] { cam, player, rifle })
        {
            g.SetActive(true);
        }
        Host.Frames(1);
        items.PlayerItemStacks["Gear"] = gears;
        items.PlayerItemInven["Gear"] = 0;
    }

    /// <summary>Holds E in the rifle's trigger, lets go, then presses E.</summary>
    void UseRifle()
    {
        Host.Hold(KeyCode.E);
        Host.Frames(1);
        Host.TriggerStay(rifle, ctrl);
        Host.Release(KeyCode.E);
        Host.Frames(1);
        Host.Press(KeyCode.E);
    }

    int Bullets() => GameObject.FindGameObjectsWithTag("Bullet").Length - 1;

    [Fact]
    public void Job26_SniperRifle()
    {
        World(5);
        sniper.GearCheck();
        Assert.Equal(true, Host.Variable("gearCheck"));
        sniper.GearUse();
        Assert.False(items.PlayerItemStacks.ContainsKey("Gear"));

        UseRifle();
        Assert.True(cm.snipeMode && sniper.aimUI.activeSelf);
        Assert.False(player.activeSelf);
        Host.Frames(150);
        Assert.Equal(1f, Vector3.Distance(cam.transform.position, rifle.transform.position), 2);

        Host.Axis("Mouse X", 1);
        Host.Frames(10);
        Host.Axis("Mouse X", 0);
        Assert.Equal(5f, cam.transform.eulerAngles.y, 1);
        Host.Press(KeyCode.Mouse0);
        Host.Press(KeyCode.Mouse0);
        Assert.Equal(1, Bullets());
        var bullet = GameObject.Find("bullet(Clone)");
        Assert.Equal(rifle.transform.position, bullet.transform.position);
        Assert.True(Vector3.Distance(cam.transform.forward * 100, bullet.GetComponent<Rigidbody>().velocity) < 0.01f);
        Host.Frames(50);
        Host.Press(KeyCode.Mouse0);
        Assert.Equal(2, Bullets());

        Host.Press(KeyCode.E);
        Assert.False(cm.snipeMode || sniper.aimUI.activeSelf);
        Assert.True(player.activeSelf);
        Host.Frames(150);
        Assert.Equal(3f, Vector3.Distance(cam.transform.position, player.transform.position), 2);
        Host.Press(KeyCode.Mouse0);
        Assert.Equal(2, Bullets());
        Assert.Empty(Host.Log);
    }

    [Fact]
    public void Job26_TooFewGearsLeaveRifleBroken()
    {
        World(4);
        sniper.GearCheck();
        Assert.Null(Host.Variable("gearCheck"));
        UseRifle();
        Assert.False(cm.snipeMode);
        Assert.True(player.activeSelf);
    }
}
