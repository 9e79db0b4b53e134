/*
 * Tests for guns and other attacks: GunsMenu firing and switching, the shoot point adjuster,
 * bullet lifetime on contact, throwing a hand and a rate-limited melee swing. Gun prefabs and
 * bullet prefabs are built by helpers, and the shoot points are registered on StaticInfoholder.
 * Shots are counted with FindGameObjectsWithTag, which sees only active objects.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class Job07GunsTests : Scene
{
    /// <summary>
    /// Builds an inactive gun that fires the given bullet prefab every 0.09 s.
    /// </summary>
    static GameObject Gun(FpsBullet prefab)
    {
        var g = Inactive("gun");
        var gun = g.AddComponent<Gun>();
        gun.fireRate = 0.09f;
        gun.BulletPrefab = prefab.transform;
        gun.audioSource = g.AddComponent<AudioSource>();
        return g;
    }

    /// <summary>
    /// The bullet prefab sits under an inactive parent, so the tag searches count only fired
    /// copies.
    /// </summary>
    static FpsBullet Bullet(GameObject assets, bool pistol)
    {
        var b = new GameObject("b") { tag = "Bullet" };
        b.transform.SetParent(assets.transform);
        var fb = b.AddComponent<FpsBullet>();
        fb.rigid = b.AddComponent<Rigidbody>();
        fb.bulletSpeed = 10;
        fb.isPistol = pistol;
        b.AddComponent<bulletmach>();
        return fb;
    }

    [Fact]
    public void Job07_Guns()
    {
        // Three rounds of ammo limit the total shots in the test to three.
        new GameObject("dm").AddComponent<DataManager>()._playerData.PlayerAmmo = 3;
        var rifle = new GameObject("rifle").transform;
        rifle.position = new Vector3(1, 2, 3);
        var pistol = new GameObject("pistol").transform;
        pistol.position = new Vector3(-5, 0, 0);
        pistol.rotation = Quaternion.Euler(0, 90, 0);
        var info = Inactive("info");
        var si = info.AddComponent<StaticInfoholder>();
        Host.Set(si, "chonguSerialize", rifle);
        Host.Set(si, "chongu2Serialize", pistol);
        info.SetActive(true);
        var assets = Inactive("assets");
        var menu = new GameObject("menu").AddComponent<GunsMenu>();
        menu.Buttons = new GameObject("buttons");
        menu.Guns = new[] { Gun(Bullet(assets, false)), Gun(Bullet(assets, true)) };

        // Holding fire for 14 frames fires 2 rifle shots and takes ammo from 3 to 1. The first
        // shot starts at the rifle point, moving at bulletSpeed 10 along +z, and the menu buttons
        // are hidden.
        Host.Hold(KeyCode.Mouse0);
        Host.Frames(14);
        var shots = GameObject.FindGameObjectsWithTag("Bullet");
        Assert.Equal(2, shots.Length);
        Assert.Equal(1, DataManager.instance._playerData.PlayerAmmo);
        Assert.Equal(rifle.position, shots[0].transform.position);
        Assert.Equal(new Vector3(0, 0, 10), shots[0].GetComponent<Rigidbody>().velocity);
        Assert.False(menu.Buttons.activeSelf);

        Host.Release(KeyCode.Mouse0);
        // After switching to the pistol, only one more shot leaves, from the pistol point, before
        // the ammo reaches 0.
        menu.NextGun();
        Host.Hold(KeyCode.Mouse0);
        Host.Frames(30);
        shots = GameObject.FindGameObjectsWithTag("Bullet");
        Assert.Equal(3, shots.Length);
        Assert.Equal(0, DataManager.instance._playerData.PlayerAmmo);
        Assert.Equal(pistol.position, shots[2].transform.position);

        Host.Frames(40);
        // 40 frames later, one of the three bullets is still there.
        Assert.Single(GameObject.FindGameObjectsWithTag("Bullet"));
        // NextGun from the last gun wraps to the first, and PreviousGun goes back while hiding the
        // first.
        menu.NextGun();
        Assert.True(menu.Guns[0].activeSelf);
        menu.PreviousGun();
        Assert.True(menu.Guns[1].activeSelf);
        Assert.False(menu.Guns[0].activeSelf);
    }

    [Fact]
    public void ShootPointSitsOnLayer3HitElse50Ahead()
    {
        var a = Inactive("aim");
        var sp = new GameObject("sp").transform;
        sp.SetParent(a.transform);
        Host.Set(a.AddComponent<ShootPointAdjuster>(), "shootPoint", sp);
        a.SetActive(true);
        // Layer 15 is not hit, so the shoot point sits 50 ahead; once the wall is on layer 3, it
        // moves to the wall at 20.
        var wall = new GameObject("wall") { layer = 15 };
        wall.AddComponent<BoxCollider>();
        wall.transform.position = new Vector3(0, 0, 20);
        Host.Frames(1);
        Assert.Equal(50, sp.localPosition.z, 3);
        wall.layer = 3;
        Host.Frames(1);
        Assert.Equal(20, sp.localPosition.z, 3);
    }

    [Fact]
    public void BulletDiesOnFloorOrWallUnlessMeleeCyberJump()
    {
        var floor = new GameObject("f") { tag = "Floor" };
        floor.AddComponent<BoxCollider>();
        var wall = new GameObject("w") { tag = "Wall" };
        var a = new GameObject("a").AddComponent<bulletmach>();
        var b = new GameObject("b").AddComponent<bulletmach>();
        var c = new GameObject("c").AddComponent<bulletmach>();
        // Collision with an untagged object keeps a bullet, and a Wall destroys it unless melee
        // and cyberJump are both set. A Floor trigger destroys it.
        c.melee = c.cyberJump = true;
        Host.CollisionEnter(a.gameObject, new GameObject("npc"));
        Host.CollisionEnter(b.gameObject, wall);
        Host.CollisionEnter(c.gameObject, wall);
        Host.Frames(1);
        Assert.True(Host.Alive(a) && Host.Alive(c));
        Assert.False(Host.Alive(b));
        Host.TriggerEnter(a.gameObject, floor);
        Host.Frames(1);
        Assert.False(Host.Alive(a));
    }

    [Fact]
    public void HThrowsAHand()
    {
        var assets = Inactive("assets");
        var h = new GameObject("hand") { tag = "Hand" };
        h.transform.SetParent(assets.transform);
        h.AddComponent<Rigidbody>();
        var hand = new GameObject("p").AddComponent<Hand>();
        hand.HandObj = h;
        hand.handpos = hand.transform;
        hand.transform.position = new Vector3(30, 1, 0);
        Host.Press(KeyCode.H);
        var thrown = GameObject.FindGameObjectsWithTag("Hand")[0];
        // The thrown copy of the Hand prefab leaves at 51 along +z.
        Assert.Equal(new Vector3(0, 0, 51), thrown.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void FSwingsOnlyAfterRate()
    {
        var w = Inactive("w").AddComponent<Weapon>();
        w.rate = 0.5f;
        w.meleeArea = w.gameObject.AddComponent<CapsuleCollider>();
        w.trailEffect = w.gameObject.AddComponent<TrailRenderer>();
        w.gameObject.SetActive(true);
        var p = Inactive("p");
        var anim = p.AddComponent<Animator>();
        p.AddComponent<Player>().equipWeapon = w;
        p.SetActive(true);
        // Rate 0.5: a swing at 0.2 s is refused, with no hitbox and no doSwing. One at 0.8 s opens
        // the hitbox and trail, and 30 frames later the hitbox is off but the trail stays on.
        Assert.False(w.meleeArea.enabled || w.trailEffect.enabled);
        Host.Frames(10);
        Host.Press(KeyCode.F);
        Host.Frames(10);
        Assert.False(w.meleeArea.enabled);
        Assert.Null(Host.Param(anim, "doSwing"));
        Host.Frames(20);
        Host.Press(KeyCode.F);
        Host.Frames(5);
        Assert.True(w.meleeArea.enabled && w.trailEffect.enabled);
        Assert.NotNull(Host.Param(anim, "doSwing"));
        Host.Frames(30);
        Assert.False(w.meleeArea.enabled);
        Assert.True(w.trailEffect.enabled);
    }
}
