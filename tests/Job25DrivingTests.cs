/*
 * Checks that a player can get into a police car, drive it and get out. The scene holds a save
 * manager, a Steam manager, a following camera and a car wired with every reference PoliceCar and
 * InCar read. Enter puts the player in contact with the car and presses E. Seated compares seven
 * flags that change together on entry and exit. The sound checks stop the car's AudioSource by
 * hand to see which clip starts on the next frame.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class Job25DrivingTests : Scene
{
    GameObject player, cam, car;
    PlayerPenguin pp;
    ItemManager items;
    PoliceCar pc;
    WheelCollider wheel;
    AudioSource sound;

    void World()
    {
        new GameObject("dm").AddComponent<DataManager>();
        new GameObject("steam").AddComponent<SteamManager>();
        cam = new GameObject("cam") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        player = new GameObject("player") { tag = "Player" };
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
        items = new GameObject("gm").AddComponent<ItemManager>();
        items.itemPrefab = new List<Transform>();
        // The car is built inactive and PoliceCar is disabled, so every reference is set before
        // activation and driving stays off until the player enters.
        car = Inactive("car");
        car.transform.position = new Vector3(10, 0, 0);
        car.AddComponent<Rigidbody>();
        sound = car.AddComponent<AudioSource>();
        pc = car.AddComponent<PoliceCar>();
        pc.enabled = false;
        pc.carSheet = new GameObject("seat").transform;
        pc.carSheet.SetParent(car.transform);
        pc.carSheet.position = new Vector3(10, 1, 0);
        pc.outCar = new GameObject("out").transform;
        pc.outCar.position = new Vector3(10, 0, 4);
        // One collider serves all four wheel slots, so motorTorque, steerAngle and brakeTorque
        // read whatever the last wheel write left.
        pc.colliderFL = pc.colliderFR = pc.colliderRL = pc.colliderRR = wheel = car.AddComponent<WheelCollider>();
        pc.tireTransformFL = pc.tireTransformFR = pc.wheelTransformFL = pc.wheelTransformFR = pc.wheelTransformRL =
            pc.wheelTransformRR = w.transform;
        pc.engineSound = new AudioClip();
        pc.driveSound = new AudioClip();
        pc.breakSound = new AudioClip();
        var inCar = car.AddComponent<InCar>();
        inCar.player = player;
        inCar.mainCamera = cam;
        inCar.gameManager = items.gameObject;
        inCar.anyAudio = new AudioClip[2];
        inCar.jumpArea = new GameObject("jump");
        inCar.jumpArea.AddComponent<JumpArea>();
        car.AddComponent<GTAachive>();
        car.SetActive(true);
    }

    void Enter()
    {
        Host.CollisionStay(car, player);
        Host.Press(KeyCode.E);
    }

    /// <summary>
    /// Seated(true) needs every flag in its in-car state, and Seated(false) needs every flag in its
    /// on-foot state. A mixed state fails both.
    /// </summary>
    bool Seated(bool s) => new[] { !pp.enabled, !items.enabled, pc.enabled, !player.GetComponent<SkinnedMeshRenderer>().enabled,
        !player.GetComponent<CapsuleCollider>().enabled, cam.GetComponent<CameraMovement>().carMode, player.transform.parent != null }.All(b => b == s);

    float CamDistance() => Vector3.Distance(cam.transform.position, player.transform.position);

    [Fact]
    public void Job25_Driving()
    {
        World();
        Host.Press(KeyCode.E);
        // Pressing E without touching the car must leave the player on foot and must not grant the
        // achievement.
        Assert.False(!Seated(false) || Host.Achieved("Grand theft auto"));
        Enter();
        Assert.True(Seated(true) && Host.Achieved("Grand theft auto"));
        Assert.Equal(pc.carSheet.position, player.transform.position);
        Host.Frames(5);
        // Five frames after entering, the camera settles 6 units from the player. On foot it
        // settles at 3 units after ten frames.
        Assert.Equal(6f, CamDistance(), 2);
        car.transform.Rotate(0, 90, 0);
        Host.Frames(1);
        // Turning the car 90° in yaw must turn the camera to the same yaw within one frame.
        Assert.Equal(90f, cam.transform.eulerAngles.y, 1);

        Host.Hold(KeyCode.W, KeyCode.D);
        Host.Frames(2);
        // Holding W and D for two frames must give torque 1000 and steer 17 and start the engine
        // clip. Once that clip is stopped, the drive clip must start on the next frame.
        Assert.True(wheel.motorTorque == 1000 && wheel.steerAngle == 17 && sound.isPlaying && sound.clip == pc.engineSound);
        sound.Stop();
        Host.Frames(1);
        Assert.True(sound.isPlaying && sound.clip == pc.driveSound);
        Host.Release(KeyCode.W, KeyCode.D);

        Host.Press(KeyCode.E);
        Assert.True(Seated(false));
        Assert.Equal(pc.outCar.position, player.transform.position);
        Host.Frames(10);
        Assert.Equal(3f, CamDistance(), 2);
    }

    [Fact]
    public void Job25_BrakeAndSoundsStopOnRelease()
    {
        World();
        Enter();
        Host.Press(KeyCode.W);
        // After a single W press, no sound is playing.
        Assert.False(sound.isPlaying);
        Host.Hold(KeyCode.Space);
        Host.Frames(2);
        Assert.True(wheel.brakeTorque == 100 && sound.isPlaying && sound.clip == pc.breakSound);
        sound.Stop();
        Host.Frames(1);
        // Unlike the drive clip, the brake clip is not started again after being stopped while
        // Space stays held.
        Assert.False(sound.isPlaying);
        Host.Release(KeyCode.Space);
        Host.Frames(2);
        // Releasing Space must clear the brake torque and leave no sound playing.
        Assert.False(wheel.brakeTorque != 0 || sound.isPlaying);
    }
}
