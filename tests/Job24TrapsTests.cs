/*
 * Drives trap and terrain components against one player built by World, then checks the player's
 * health, Rigidbody velocity, parenting, position and isJump flag. Contacts come from Host
 * collision and trigger calls, and time passes through frame steps. The first test chains its
 * hazards on the same player, so each later check depends on the velocity reset and moves made
 * before it.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class Job24TrapsTests : Scene
{
    GameObject player;
    PlayerPenguin pp;
    Rigidbody rb;

    static T Add<T>() where T : Component, new() => new GameObject(typeof(T).Name).AddComponent<T>();

    void World()
    {
        player = Inactive("player", "Player");
        rb = player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        pp = player.AddComponent<PlayerPenguin>();
        // pp is disabled before the object is activated, so the assertions see the player's state
        // as the trap components leave it.
        pp.enabled = false;
        pp.health = 1000;
        player.SetActive(true);
        StaticInfoholder.PlayerTransform = player.transform;
    }

    [Fact]
    public void Job24_TrapsAndTerrain()
    {
        World();
        var spike = Add<ggasi>();
        spike.pp = pp;
        Host.CollisionEnter(spike.gameObject, player);
        Host.CollisionEnter(spike.gameObject, player);
        var fire = Add<FireDamage>().gameObject;
        Host.TriggerEnter(fire, player);
        Host.TriggerEnter(fire, player);
        Host.CollisionEnter(Add<suninjang>().gameObject, player);
        // Two ggasi hits, two FireDamage entries and one suninjang hit must together take 340 of
        // the 1000 health.
        Assert.Equal(660, pp.health);
        // After these contacts the speed must be at least 150 along x and zero on y and z. It is
        // zeroed afterwards so the trampoline check reads only its own push.
        Assert.True(System.Math.Abs(rb.velocity.x) >= 150 && rb.velocity.y == 0 && rb.velocity.z == 0);
        rb.velocity = Vector3.zero;

        var pad = Add<AudioSource>();
        pad.gameObject.AddComponent<Trampoline>().force = 30;
        // Rolling the pad -90° about z turns its up axis to +x, which matches the asserted push of
        // 30 along x.
        pad.transform.Rotate(0, 0, -90);
        Host.CollisionEnter(pad.gameObject, player);
        Assert.True(pad.isPlaying && Vector3.Distance(new Vector3(30, 0, 0), rb.velocity) < 0.01f);
        Host.CollisionEnter(Add<Wall>().gameObject, player);
        Assert.True(rb.freezeRotation);

        var lift = Add<Fix_elevator_fall>().gameObject;
        Host.TriggerEnter(lift, player);
        // Moving the lift after the trigger must carry the player to y 5, and the exit must leave
        // the player unparented.
        lift.transform.position = new Vector3(0, 5, 0);
        Assert.Equal(5f, player.transform.position.y, 3);
        Host.TriggerExit(lift, player);
        Assert.Null(player.transform.parent);

        var pit = Add<RollbackPenguin>();
        pit.rollPos = new GameObject("spawn").transform;
        pit.rollPos.position = new Vector3(1, 2, 3);
        Host.TriggerEnter(pit.gameObject, player);
        Assert.Equal(pit.rollPos.position, player.transform.position);
        Assert.Equal(Vector3.zero, rb.velocity);
        Assert.Equal(180f, player.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void Job24_IronBarDropsOnceAfterDelay()
    {
        World();
        var bar = Add<Rigidbody>();
        bar.isKinematic = true;
        var sw = Add<ggasiswitch>();
        sw.ironBar = bar.gameObject;
        sw.fallDelay = 1;
        var s = sw.gameObject;
        Host.TriggerEnter(s, player);
        // The second entry at frame 45 must not restart the delay. The bar is still kinematic
        // after 45 frames and free after 55. It stays kinematic for 60 frames after being
        // re-frozen, so it drops only once.
        Host.Frames(45);
        Host.TriggerEnter(s, player);
        Assert.True(bar.isKinematic);
        Host.Frames(10);
        Assert.False(bar.isKinematic);
        bar.isKinematic = true;
        Host.Frames(60);
        Assert.True(bar.isKinematic);
    }

    [Fact]
    public void Job24_JumpAreaResetsJumpFromGroundAtMostEvery07s()
    {
        World();
        var ground = Add<BoxCollider>().gameObject;
        var area = Add<JumpArea>();
        area.player = pp;
        var a = area.gameObject;
        pp.isJump = true;
        // Only a non-player collider counts as ground: a stay with the player itself leaves isJump
        // set.
        Host.TriggerStay(a, player);
        Assert.True(pp.isJump);
        Host.TriggerStay(a, ground);
        Assert.False(pp.isJump);
        Host.TriggerExit(a, ground);
        Host.TriggerStay(a, ground);
        Assert.True(pp.isJump);
        // After the exit, isJump is true and an immediate ground stay leaves it so. Only after 36
        // more frames, which the test name pairs with a 0.7 s limit, does a ground stay clear it
        // again.
        Host.Frames(36);
        Host.TriggerStay(a, ground);
        Assert.False(pp.isJump);
    }
}
