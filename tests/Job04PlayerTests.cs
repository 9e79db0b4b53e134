/*
 * Tests for the player penguin and the follow camera. Build assembles a player with a body, a
 * skinned mesh, a weapon shared three times, footstep audio and a following camera, and places a
 * saved position of (5,0,0) in the DataManager. The tests then press keys and run frames to check
 * movement, turning, running, camera follow, damage flashes, jumping, the melee hitbox window,
 * footstep timing, debug placement, death and the animation controller.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class Job04PlayerTests : Scene
{
    PlayerPenguin p;
    Rigidbody body;
    BoxCollider melee;
    Transform cam;

    void Build(bool debug = false)
    {
        // The saved position the player should spawn at, unless debug mode is on.
        new GameObject("DM").AddComponent<DataManager>()._playerData.PlayerPosition = new Vector3(5, 0, 0);
        var c = Inactive("Cam", "MainCamera");
        c.AddComponent<Camera>();
        var go = Inactive("Player");
        body = go.AddComponent<Rigidbody>();
        go.AddComponent<AudioSource>();
        go.AddComponent<CapsuleCollider>();
        go.AddComponent<PlayerTransformStatic>();
        Host.SharedMaterials(go.AddComponent<SkinnedMeshRenderer>(), Host.Asset<Material>("skin"));
        var w = Inactive("Bat");
        w.AddComponent<AudioSource>();
        // The chained assignment stores the box collider both as the weapon's melee area and in
        // the melee field; it starts disabled.
        melee = w.AddComponent<PenguinWeapon>().meleeArea = w.AddComponent<BoxCollider>();
        melee.enabled = false;
        p = go.AddComponent<PlayerPenguin>();
        p.anim = go.AddComponent<Animation>();
        (p.weapons, p.moveSpeed, p.runSpeed, p.health, p.debugMode) = (new[] { w, w, w }, 5, 10, 100, debug);
        p.hitParticle = new GameObject("Hit");
        p.footSteps = new[] { Host.Asset<AudioClip>("step") };
        c.AddComponent<CameraMovement>().objectTofollow = go.transform;
        cam = c.transform;
        var info = Inactive("Info");
        Host.Set(info.AddComponent<StaticInfoholder>(), "playerCharacterTransform", go.transform);
        info.SetActive(true);
        c.SetActive(true);
        go.SetActive(true);
        Host.Frames(1);
    }

    /// <summary>
    /// Vectors count as equal within 0.05 units, and the message shows both values.
    /// </summary>
    static void Near(Vector3 want, Vector3 got) => Assert.True(Vector3.Distance(want, got) < 0.05f, $"{want} vs {got}");

    [Fact]
    public void Job04_PlayerCharacterAndCamera()
    {
        Build();
        Near(new Vector3(5, 0, 0), p.transform.position);
        Host.Hold(KeyCode.W);
        Host.Frames(2);
        // Holding W moves the player along +z at the walk speed of 5.
        Near(new Vector3(0, 0, 5), body.velocity);
        Host.Axis("Mouse X", 0.9f);
        Host.Frames(50);
        Host.Axis("Mouse X", 0);
        Host.Hold(KeyCode.LeftShift);
        Host.Frames(40);
        // After 50 frames of mouse turn, running with Shift moves along +x at the run speed of 10,
        // so the player now faces +x.
        Near(new Vector3(10, 0, 0), body.velocity);
        p.transform.position = new Vector3(5, 0, 7);
        Host.Frames(50);
        // With the player at (5,0,7) and facing +x, the camera settles 3 units behind it, at
        // (2,0,7).
        Near(new Vector3(2, 0, 7), cam.position);

        var bullet = new GameObject("Bullet") { tag = "EnemyBullet" };
        bullet.AddComponent<SphereCollider>();
        bullet.AddComponent<EnemyBullet>().damage = 30;
        // A 30-damage enemy bullet takes health from 100 to 70 and flashes the skin red. Fifteen
        // frames later the skin is white again, the bullet is destroyed and nothing was logged.
        Host.TriggerEnter(p.gameObject, bullet);
        Assert.Equal(70, p.health);
        var skin = p.GetComponent<SkinnedMeshRenderer>();
        Assert.Equal(Color.red, skin.material.color);
        Host.Frames(15);
        Assert.Equal(Color.white, skin.material.color);
        Assert.False(Host.Alive(bullet));
        Assert.Empty(Host.Log);
    }

    [Fact]
    public void JumpsOnceAndNotWhileSliding()
    {
        Build();
        // The first LeftAlt starts sliding, so Space does not jump. The second LeftAlt ends it,
        // and two Spaces give 25 rather than 50, so only one jump counts.
        Host.Press(KeyCode.LeftAlt);
        Host.Press(KeyCode.Space);
        Assert.Equal(0f, body.velocity.y);
        Host.Press(KeyCode.LeftAlt);
        Host.Press(KeyCode.Space);
        Host.Press(KeyCode.Space);
        Assert.Equal(25f, body.velocity.y);
    }

    [Fact]
    public void SwingOpensHitboxFromPoint1ToPoint4Seconds()
    {
        Build();
        // At 0.02 s a frame, 5 frames is 0.1 s and 20 frames is 0.4 s, the window in which the
        // hitbox is open.
        Host.Press(KeyCode.Mouse0);
        Assert.False(melee.enabled);
        Host.Frames(5);
        Assert.True(melee.enabled);
        Host.Frames(15);
        Assert.False(melee.enabled);
    }

    [Fact]
    public void FootstepsEveryPoint3Seconds()
    {
        Build();
        var audio = p.GetComponent<AudioSource>();
        Host.Hold(KeyCode.W);
        Host.Frames(1);
        Assert.Equal("step", audio.clip.name);
        // The clip is stopped by hand after the first step. It stays quiet for 15 frames (0.3 s)
        // and plays again within 2 more.
        audio.Stop();
        Host.Frames(14);
        Assert.False(audio.isPlaying);
        Host.Frames(2);
        Assert.True(audio.isPlaying);
    }

    [Fact]
    public void DebugModeKeepsPlaceAndDeathPlaysDie()
    {
        Build(debug: true);
        // In debug mode the saved position is ignored, and death plays Die and frees the cursor.
        Near(Vector3.zero, p.transform.position);
        Cursor.lockState = CursorLockMode.Locked;
        p.health = 0;
        Host.Frames(1);
        Assert.Equal("Die", Host.Playing(p.anim));
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }

    [Fact]
    public void AnimationControllerTogglesSliding()
    {
        var a = new GameObject("Penguin").AddComponent<Animation>();
        a.gameObject.AddComponent<PeguinAnimationController>().anim = a;
        Host.Hold(KeyCode.W);
        Host.Frames(2);
        Assert.Equal("walk", Host.Playing(a));
        Host.Release(KeyCode.W);
        Host.Frames(1);
        Host.Press(KeyCode.LeftControl);
        // Pressing LeftControl while idle plays StaySliding, moving while sliding plays Sliding,
        // and a second LeftControl when still returns to idle.
        Assert.Equal("StaySliding", Host.Playing(a));
        Host.Hold(KeyCode.W);
        Host.Frames(1);
        Assert.Equal("Sliding", Host.Playing(a));
        Host.Release(KeyCode.W);
        Host.Press(KeyCode.LeftControl);
        Assert.Equal("idle", Host.Playing(a));
    }
}
