/*
 * Tests the sword master boss and its parts. A static helper makes weapons of a chosen type and
 * damage. Boss builds the full boss, with after-image, flying katanas, fog and parry effects, and
 * lets its cut-scene enabler run once. The long test drives the approach, melee, the katana and
 * fog special, a parried ranged shot, and the death, which ends with the player returned and the
 * day skybox restored. The other tests cover, each on its own, death and dash edge cases,
 * after-image timing, katana flight, bar easing and the lunge.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class Job22SwordMasterTests : Scene
{
    static GameObject Weapon(PenguinWeapon.Type type, int damage)
    {
        // The weapon is built inactive so that its type and damage are set before it becomes
        // active.
        var w = Inactive("w", "Weapon");
        w.AddComponent<BoxCollider>();
        var pw = w.AddComponent<PenguinWeapon>();
        pw.type = type;
        pw.damage = damage;
        w.SetActive(true);
        return w;
    }

    PlayerPenguin p;
    Material sky;

    /// <summary>The boss, its after-image, katanas and effects, switched on by its cut-scene enabler.</summary>
    SMPboss Boss()
    {
        p = Inactive("player").AddComponent<PlayerPenguin>();
        new GameObject("dm").AddComponent<DataManager>().itemManager = Inactive("im").AddComponent<ItemManager>();
        var h = Inactive("s").AddComponent<StaticInfoholder>();
        // The player transform is written into a private field through Host.Set before the holder
        // becomes active.
        Host.Set(h, "playerCharacterTransform", p.transform);
        h.gameObject.SetActive(true);
        new GameObject("steam").AddComponent<SteamManager>();
        p.transform.position = new Vector3(0, 0, 30);
        // The day material is kept in sky so the end of the fight can check that it is restored.
        sky = RenderSettings.skybox = Host.Asset<Material>("day");
        var smp = Inactive("SMP");
        var b = smp.AddComponent<SMPboss>();
        b.enabled = false;
        smp.AddComponent<SMPSkybox>().skyboxMat = Host.Asset<Material>("night");
        b.animation = smp.AddComponent<Animation>();
        b.AudioSource = smp.AddComponent<AudioSource>();
        b.AudioClips = new AudioClip[6];
        b.meleeArea = smp.AddComponent<BoxCollider>();
        b.dashAttackArea = smp.AddComponent<SphereCollider>();
        b.trailEffect = smp.AddComponent<TrailRenderer>();
        smp.AddComponent<SkinnedMeshRenderer>().sharedMesh = new Mesh();
        b.sande = smp.AddComponent<SkinnedMeshAfterImage>();
        // The after-image and both hit areas start off; the fight turns each one on as its attack
        // begins.
        b.sande.enabled = b.meleeArea.enabled = b.dashAttackArea.enabled = false;
        b.sande.material = sky;
        b.fog = Inactive("fog");
        b.parryEffect = Inactive("parry");
        var fk = b.FlyingKatanas = smp.AddComponent<FlyingKatanas>();
        fk.enabled = false;
        // Five empty katana slots are enough here; the katana test supplies real positions.
        fk.JustPos = new Vector3[5];
        fk.flySwordPrefab = new GameObject("k").AddComponent<FlyingKatanaROT>().transform;
        b.returnPoint = new GameObject("home").transform;
        b.returnPoint.position = new Vector3(100, 0, 0);
        b.SMP = smp;
        b.MaxHealth = 100;
        b.moveSpeed = b.turnSpeed = 5;
        b.attackRange = 3;
        var cut = new GameObject("cut").AddComponent<SMPenabler>();
        cut.SmPboss = b;
        smp.SetActive(true);
        // Activating the boss switches the skybox to the night material.
        Assert.Equal("night", RenderSettings.skybox.name);
        // The enabler object is turned off once the boss is running.
        cut.gameObject.SetActive(false);
        return b;
    }

    [Fact]
    public void Job22_SwordMasterBoss()
    {
        var b = Boss();
        var smp = b.SMP;
        var anim = b.animation;
        Host.Frames(15);
        // After 15 frames the after-image is on and the boss has moved past z 10, toward the
        // player at z 30.
        Assert.True(b.sande.enabled && GameObject.Find("AfterImage") != null && b.transform.position.z > 10);
        Host.Frames(30);
        Assert.True(b.meleeArea.enabled && anim.IsPlaying("SwordMasterAttack"));
        Host.TriggerEnter(smp, Weapon(PenguinWeapon.Type.Range, 10));
        // A 10-damage ranged hit lands at this point: health goes from 100 to 90.
        Assert.Equal(90, b.curHealth);
        p.transform.position = new Vector3(0, 0, -40);
        bool fog = false, walk = false;
        // The loop runs until a katana clone exists and the boss has left its attack, or for at
        // most 1500 frames. Each frame the player is held at z -40 or beyond, and at least 10
        // units behind the boss.
        for (int i = 0; i < 1500 && (GameObject.Find("k(Clone)") == null || (bool)Host.Get(b, "_isAttack")); i++)
        {
            p.transform.position = new Vector3(0, 0, System.Math.Min(-40, b.transform.position.z - 10));
            Host.Frames(1);
            // Fog and walking are recorded if they are seen on any frame, because both states are
            // brief.
            fog |= b.fog.activeSelf && anim.IsPlaying("SwordMasterSpecialAttack");
            walk |= anim.IsPlaying("SMPwalk");
        }
        Assert.True(fog && walk && b.transform.position.z < -30);
        var shot = Weapon(PenguinWeapon.Type.Range, 10);
        Host.TriggerEnter(smp, shot);
        Host.Frames(1);
        // A ranged shot is now parried: the parry clip and effect play and the shot object is
        // destroyed.
        Assert.True(anim.IsPlaying("SMPParry") && b.parryEffect.activeSelf && !Host.Alive(shot));
        Host.TriggerEnter(smp, Weapon(PenguinWeapon.Type.Melee, 90));
        Host.Frames(1);
        // A 90-damage melee hit takes the remaining 90 health, so the boss dies and the parry
        // effect turns off.
        Assert.True(anim.IsPlaying("Die") && b.curHealth == 0 && !b.parryEffect.activeSelf);
        Host.Frames(260);
        // 260 frames later the player stands at the return point, (100, 0, 0).
        Assert.Equal(new Vector3(100, 0, 0), p.transform.position);
        Assert.True(Host.Achieved("SMPBossBattle") && !smp.activeSelf);
        Assert.Same(sky, RenderSettings.skybox);
    }

    [Fact]
    public void DeathWhileWalkingKeepsTheDieClipAndMidDashClosesTheHitboxes()
    {
        var b = Boss();
        p.transform.position = new Vector3(0, 0, 100);
        // With the spin, dash and katana cooldowns all held, the boss walks toward the player at z
        // 100.
        Host.Set(b, "_spinCooldown", true);
        Host.Set(b, "_dashCooldown", true);
        Host.Set(b, "_flyingkatanaCooldown", true);
        Host.Frames(5);
        Assert.True(b.animation.IsPlaying("SMPwalk"));
        // Health dropping to 0 mid-walk switches the clip to Die instead of keeping the walk.
        b.curHealth = 0;
        Host.Frames(1);
        Assert.True(b.animation.IsPlaying("Die"));

        b = Boss();
        p.transform.position = new Vector3(0, 0, 100);
        Host.Set(b, "_spinCooldown", true);
        // With only the spin held, frames run until the dash hitbox opens.
        while (!b.dashAttackArea.enabled)
        {
            Host.Frames(1);
        }
        // A lethal hit during the dash closes the hitbox and turns off both the after-image and
        // the fog.
        Host.TriggerEnter(b.gameObject, Weapon(PenguinWeapon.Type.Melee, 100));
        Host.Frames(1);
        Assert.False(b.dashAttackArea.enabled || b.sande.enabled || b.fog.activeSelf);
    }

    [Fact]
    public void AfterImagesAppearAtIntervalFadeAndStop()
    {
        var body = Inactive("body");
        var arm = new GameObject("arm");
        arm.transform.SetParent(body.transform);
        arm.transform.position = Vector3.right;
        foreach (var o in new[] { body, arm })
        {
            o.AddComponent<SkinnedMeshRenderer>().sharedMesh = new Mesh { vertices = new[] { Vector3.up } };
        }
        var ai = body.AddComponent<SkinnedMeshAfterImage>();
        ai.material = Host.Asset<Material>("ghost");
        // At steps of 0.03125, the 0.125 interval is four steps and the 0.0625 duration is two.
        ai.interval = 0.125f;
        ai.data.duration = 0.0625f;
        body.SetActive(true);
        void F(int n) => Host.Frames(n, 0.03125f);
        // Three steps add up to 0.09375, short of the interval; the fourth step spawns the first
        // image.
        F(3);
        Assert.Null(GameObject.Find("AfterImage"));
        F(1);
        var a = GameObject.Find("AfterImage");
        F(1);
        var parts = a.GetComponentsInChildren<MeshRenderer>();
        Assert.Equal(2, parts.Length);
        // The copy has one part per skinned renderer, body and arm, each at its renderer's world
        // position and carrying the baked vertex.
        Assert.Equal(Vector3.right, parts[1].transform.position);
        Assert.Equal(Vector3.up, parts[1].GetComponent<MeshFilter>().sharedMesh.vertices[0]);
        // One step into the two-step fade the alpha is 0.5; on the next step it reaches 0 and the
        // image is destroyed.
        Assert.Equal(0.5f, Host.Float(parts[1].material, "_Alpha"));
        F(1);
        Assert.Equal(0f, Host.Float(parts[0].material, "_Alpha"));
        Assert.False(Host.Alive(a));
        F(1);
        // One step later the copy's material and baked mesh are destroyed too, so the fade leaves
        // no assets behind.
        Assert.False(Host.Alive(parts[0].material) || Host.Alive(parts[1].GetComponent<MeshFilter>().sharedMesh));
        Assert.Null(GameObject.Find("AfterImage"));
        F(1);
        // The eighth step, two intervals in, spawns the next image; disabling the component stops
        // any further images.
        Assert.NotNull(GameObject.Find("AfterImage"));
        ai.enabled = false;
        F(20);
        Assert.Null(GameObject.Find("AfterImage"));
    }

    [Fact]
    public void FlyingKatanasCurveOutWaitThenFlyPastPlayer()
    {
        var p = new GameObject("p").transform;
        p.position = new Vector3(0, 0, 40);
        Host.Set(Inactive("s").AddComponent<StaticInfoholder>(), "playerCharacterTransform", p).gameObject.SetActive(true);
        var k = new GameObject("k");
        // The katana's enemy bullet starts disabled, and the test later checks that launch enables
        // it.
        var bullet = k.AddComponent<FlyingKatanaROT>().enemyBullet = k.AddComponent<EnemyBullet>();
        bullet.enabled = false;
        var fk = Inactive("fk").AddComponent<FlyingKatanas>();
        fk.transform.position = Vector3.up;
        fk.JustPos = new[] { Vector3.up, Vector3.right, Vector3.up, Vector3.back, Vector3.forward };
        fk.flySwordPrefab = k.transform;
        fk.gameObject.SetActive(true);
        var s = fk.GetComponentsInChildren<FlyingKatanaROT>();
        // Activation makes one katana per JustPos entry, all at the spawner's position, and leaves
        // the spawner disabled. Enabling the spawner adds a second set of five.
        Assert.True(s.Length == 5 && !fk.enabled && s[1].transform.position == Vector3.up);
        fk.enabled = true;
        Assert.Equal(10, fk.GetComponentsInChildren<FlyingKatanaROT>().Length);
        Host.Frames(205);
        // After 205 frames each katana sits at its JustPos entry in local space; here that is
        // JustPos[1].
        Assert.Equal(Vector3.right, s[1].transform.localPosition);
        while (s[1].transform.parent != null)
        {
            Host.Frames(1);
        }
        // The katanas wait on the spawner and are released, losing their parent, between 11.5 and
        // 19.1 seconds.
        Assert.InRange(Time.time, 11.5f, 19.1f);
        Assert.True(s[1].enemyBullet.enabled);
        Host.Frames(150);
        // 150 frames after launch the katana is 4 units from the player, and within 151 more
        // frames it is destroyed.
        Assert.Equal(4f, Vector3.Distance(p.position, s[1].transform.position), 3);
        Host.Frames(151);
        Assert.False(Host.Alive(s[1]));
    }

    [Fact]
    public void HpBarEasesTowardHealthLeft()
    {
        var b = Inactive("b").AddComponent<SMPboss>();
        b.MaxHealth = b.curHealth = 100;
        var bar = Inactive("bar").AddComponent<SMPHPBar>();
        bar.SB = b;
        var v = bar.hpBar = bar.gameObject.AddComponent<UnityEngine.UI.Slider>();
        bar.gameObject.SetActive(true);
        Host.Frames(1);
        Assert.Equal(1f, v.value);
        b.curHealth = 50;
        Host.Frames(1);
        // Health of 50 of 100 targets 0.5. One frame closes a fifth of the gap, from 1 to 0.9, and
        // 100 frames settle the bar at 0.5.
        Assert.Equal(0.9f, v.value, 4);
        Host.Frames(100);
        Assert.Equal(0.5f, v.value, 4);
    }

    [Fact]
    public void HekirekiFogsAtFiveSecondsThenDashesForward()
    {
        var h = Inactive("h").AddComponent<hekirekiissen>();
        h.anim = h.gameObject.AddComponent<Animation>();
        h.Sandevistan = h.gameObject.AddComponent<SkinnedMeshAfterImage>();
        h.Sandevistan.enabled = false;
        h.fog = Inactive("fog");
        h.seconds = 6;
        h.speed = 10;
        h.gameObject.SetActive(true);
        Host.Frames(251);
        // After 251 frames the fog is on and the special clip plays, but the body has not moved
        // yet.
        Assert.True(h.fog.activeSelf && h.anim.IsPlaying("SwordMasterSpecialAttack"));
        Assert.Equal(Vector3.zero, h.transform.position);
        Host.Frames(100);
        Assert.True(!h.fog.activeSelf && h.Sandevistan.enabled);
        // 100 frames later the fog is off, the after-image is on, and the lunge has covered about
        // 10 units along z, matching the speed setting.
        Assert.InRange(h.transform.position.z, 9.9f, 10.1f);
    }
}
