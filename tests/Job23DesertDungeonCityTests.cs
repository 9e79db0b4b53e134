using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

public class Job23DesertDungeonCityTests : Scene
{
    PlayerPenguin p;

    void World()
    {
        DataManager.instance = null;
        SteamManager.instance = null;
        p = Inactive("player", "Player").AddComponent<PlayerPenguin>();
        p.gameObject.AddComponent<CapsuleCollider>();
        new GameObject("dm").AddComponent<DataManager>().itemManager = Inactive("im").AddComponent<ItemManager>();
        var s = Inactive("s").AddComponent<StaticInfoholder>();
        Host.Set(s, "playerCharacterTransform", p.transform);
        Host.Set(s, "PlayerCameraMovement", Inactive("cam").AddComponent<CameraMovement>());
        s.gameObject.SetActive(true);
        new GameObject("steam").AddComponent<SteamManager>();
        Host.Frames(1);
    }

    static Camera Cam(bool on)
    {
        var c = new GameObject("c").AddComponent<Camera>();
        c.enabled = on;
        return c;
    }

    static bool Saved(string key) => DataManager.instance._playerData.ContentsProgression.ContainsKey(key);

    [Fact]
    public void Job23_DesertDungeonAndCityEvents()
    {
        World();
        var entry = new GameObject("entry").AddComponent<EnterDesertChecker>();
        Host.TriggerEnter(entry.gameObject, p.gameObject);
        Assert.True(Saved("DesertEnter"));
        var ev = Inactive("ev").AddComponent<DesertEvent>();
        ev.mainCamera = Cam(true);
        ev.subCamera = Cam(false);
        ev.endCamera = Cam(false);
        ev.fox1 = Inactive("f1");
        ev.fox2 = Inactive("f2");
        ev.fox3 = Inactive("f3");
        ev.fox4 = Inactive("f4");
        ev.door = new GameObject("door");
        ev.charactor = p.gameObject;
        ev.movePosition = new GameObject("to");
        ev.movePosition.transform.position = new Vector3(5, 0, 5);
        ev.aircondition = new GameObject("aircon");
        ev.gameObject.SetActive(true);
        Host.Frames(1);
        ev.policeFoxevent();
        Assert.True(ev.fox1.activeSelf && p.transform.position == new Vector3(5, 0, 5));
        Host.Frames(30);
        Assert.True(ev.subCamera.enabled && !ev.mainCamera.enabled && ev.door.activeSelf);
        Host.Frames(150);
        Assert.True(ev.endCamera.enabled && !ev.subCamera.enabled && !ev.door.activeSelf && ev.fox3.activeSelf && !ev.fox1.activeSelf);
        Host.Frames(200);
        Assert.True(ev.mainCamera.enabled && !ev.endCamera.enabled && ev.door.activeSelf && !ev.fox3.activeSelf);
        Assert.True(ev.aircondition.activeSelf);
        ev.FindsecretPlaces();
        Assert.True(Host.Achieved("Find secret places") && File.Exists(dataPath + "/savedData"));
        var again = Inactive("ev2").AddComponent<DesertEvent>();
        again.aircondition = new GameObject("aircon2");
        again.gameObject.SetActive(true);
        Host.Frames(1);
        Assert.False(again.aircondition.activeSelf);

        CollectableCounter.instance = null;
        var counter = new GameObject("counter").AddComponent<CollectableCounter>();
        for (int i = 1; i <= 2; i++)
        {
            var gem = Inactive("gem");
            gem.AddComponent<SphereCollider>();
            gem.AddComponent<CollectableGem>().OnCollect = new UnityEngine.Events.UnityEvent();
            gem.SetActive(true);
            Host.Frames(5);
            gem.GetComponent<CollectableGem>().Collect();
            Host.Frames(1);
            Assert.Equal(i, counter.count);
            Assert.False(Host.Alive(gem));
        }
    }

    [Fact]
    public void DungeonEscapeCutMovesPlayerAndCameraThenGivesAchievement()
    {
        World();
        var h = Inactive("h").AddComponent<hellgi>();
        h.camera = Cam(false);
        h.mainCamera = Cam(true);
        h.penguinObj = Inactive("pg");
        h.hellgiObj = Inactive("hg");
        h.hellgiObj.AddComponent<Animator>();
        h.ChakGPoint = new GameObject("point");
        h.ChakGPoint.transform.position = Vector3.up;
        h.gameObject.SetActive(true);
        Host.Frames(1);
        h.ActiveHellgiScene();
        Assert.True(h.camera.enabled && !h.mainCamera.enabled && h.hellgiObj.activeSelf);
        Assert.True(p.transform.position == Vector3.up && StaticInfoholder.PlayerCM.transform.position == Vector3.up);
        Host.Frames(240);
        Assert.False(Host.Achieved("escape the dungeon"));
        Host.Frames(20);
        Assert.True(!h.camera.enabled && h.mainCamera.enabled && !h.hellgiObj.activeSelf);
        Assert.True(Host.Achieved("escape the dungeon") && Saved("escape the dungeon"));
    }

    [Fact]
    public void JailFoxHitsOnlyWhileAlive()
    {
        World();
        p.health = 500;
        foreach (bool drink in new[] { true, false })
        {
            var fox = new GameObject("fox");
            fox.AddComponent<Animator>();
            fox.AddComponent<JailFox>();
            var t = new GameObject("t").AddComponent<JailFoxAttackTrigger>();
            t.JailFox = fox;
            t.Player = p;
            Host.Frames(1);
            Host.TriggerEnter(t.gameObject, p.gameObject);
            if (drink)
            {
                Host.CollisionEnter(fox, new GameObject("Fox Drink_(Clone)"));
            }
            Host.Frames(210);
            Assert.Equal(drink ? 500 : 350, p.health);
            Assert.Equal(!drink, Host.Alive(fox));
        }
    }

    [Fact]
    public void DoorOpensOnce()
    {
        var door = new GameObject("door").AddComponent<Doorwwww>();
        Assert.True(door.Interact());
        Assert.False(door.Interact());
        Host.Frames(60);
        Assert.Equal(255f, door.transform.localEulerAngles.y, 0.5f);
        Assert.False(Host.Alive(door));
    }
}
