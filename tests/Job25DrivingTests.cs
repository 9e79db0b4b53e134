using System.Collections.Generic;
using StandIn;
using UnityEngine;
using Xunit;

public class Job25DrivingTests : Scene
{
    GameObject player, cam, gm, car;
    PlayerPenguin pp;
    PoliceCar police;
    WheelCollider wheel;
    AudioSource sound;

    void World()
    {
        DataManager.instance = null;
        SteamManager.instance = null;
        new GameObject("dm").AddComponent<DataManager>();
        new GameObject("steam").AddComponent<SteamManager>();
        cam = Inactive("cam", "MainCamera");
        cam.AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -3);
        player = Inactive("player", "Player");
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<SphereCollider>();
        player.AddComponent<SkinnedMeshRenderer>();
        pp = player.AddComponent<PlayerPenguin>();
        pp.debugMode = true;
        pp.health = 100;
        pp.anim = player.AddComponent<Animation>();
        var w = new GameObject("w");
        w.AddComponent<PenguinWeapon>();
        pp.weapons = new[] { w, w, w };
        StaticInfoholder.PlayerTransform = player.transform;
        cam.AddComponent<CameraMovement>().objectTofollow = player.transform;
        gm = Inactive("gm");
        gm.AddComponent<ItemManager>().itemPrefab = new List<Transform>();
        car = Inactive("car");
        car.transform.position = new Vector3(10, 0, 0);
        car.AddComponent<Rigidbody>();
        sound = car.AddComponent<AudioSource>();
        police = car.AddComponent<PoliceCar>();
        police.enabled = false;
        police.carSheet = new GameObject("seat").transform;
        police.carSheet.SetParent(car.transform);
        police.carSheet.position = new Vector3(10, 1, 0);
        police.outCar = new GameObject("out").transform;
        police.outCar.position = new Vector3(10, 0, 4);
        wheel = car.AddComponent<WheelCollider>();
        police.colliderFL = police.colliderFR = police.colliderRL = police.colliderRR = wheel;
        police.tireTransformFL = police.tireTransformFR = police.wheelTransformFL = police.wheelTransformFR =
            police.wheelTransformRL = police.wheelTransformRR = w.transform;
        police.engineSound = Host.Asset<AudioClip>("engine");
        police.driveSound = Host.Asset<AudioClip>("drive");
        police.breakSound = Host.Asset<AudioClip>("brake");
        var inCar = car.AddComponent<InCar>();
        inCar.player = player;
        inCar.mainCamera = cam;
        inCar.gameManager = gm;
        inCar.anyAudio = new[] { police.engineSound, police.engineSound };
        inCar.jumpArea = new GameObject("jump");
        inCar.jumpArea.AddComponent<JumpArea>();
        car.AddComponent<GTAachive>();
        foreach (var g in new[] { cam, player, gm, car })
        {
            g.SetActive(true);
        }
        Host.Frames(1);
    }

    bool Seated() => !pp.enabled && !gm.GetComponent<ItemManager>().enabled && police.enabled
        && !player.GetComponent<SkinnedMeshRenderer>().enabled && !player.GetComponent<CapsuleCollider>().enabled
        && cam.GetComponent<CameraMovement>().carMode;

    float CamDistance() => Vector3.Distance(cam.transform.position, player.transform.position);

    [Fact]
    public void Job25_Driving()
    {
        World();
        Host.Press(KeyCode.E);
        Assert.False(Seated() || Host.Achieved("Grand theft auto"));

        Host.CollisionStay(car, player);
        Host.Press(KeyCode.E);
        Assert.True(Seated() && Host.Achieved("Grand theft auto"));
        Assert.Equal(police.carSheet.position, player.transform.position);
        Host.Frames(5);
        Assert.Equal(6f, CamDistance(), 2);
        car.transform.Rotate(0, 90, 0);
        Host.Frames(1);
        Assert.Equal(90f, cam.transform.eulerAngles.y, 1);

        Host.Hold(KeyCode.W, KeyCode.D);
        Host.Frames(2);
        Assert.Equal(1000f, wheel.motorTorque);
        Assert.Equal(17f, wheel.steerAngle);
        Assert.True(sound.isPlaying && sound.clip == police.driveSound);
        Host.Release(KeyCode.W, KeyCode.D);

        Host.Press(KeyCode.E);
        Assert.True(pp.enabled && gm.GetComponent<ItemManager>().enabled && !police.enabled);
        Assert.True(player.GetComponent<SkinnedMeshRenderer>().enabled && player.GetComponent<CapsuleCollider>().enabled);
        Assert.Null(player.transform.parent);
        Assert.Equal(police.outCar.position, player.transform.position);
        Host.Frames(10);
        Assert.Equal(3f, CamDistance(), 2);
        Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
    }

    [Fact]
    public void Job25_BrakeAndSoundsStopOnRelease()
    {
        World();
        Host.CollisionStay(car, player);
        Host.Press(KeyCode.E);
        Host.Press(KeyCode.W);
        Assert.False(sound.isPlaying);
        Host.Hold(KeyCode.Space);
        Host.Frames(2);
        Assert.Equal(100f, wheel.brakeTorque);
        Assert.True(sound.isPlaying && sound.clip == police.breakSound);
        Host.Release(KeyCode.Space);
        Host.Frames(2);
        Assert.Equal(0f, wheel.brakeTorque);
        Assert.False(sound.isPlaying);
        Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
    }
}
