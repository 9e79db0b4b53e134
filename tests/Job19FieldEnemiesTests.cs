/*
 * Tests field enemies and breakable objects against a player object at the origin, tagged
 * GameController and on layer 6. Hit spawns a weapon that deals 10 damage of a given type and
 * feeds it to the target's trigger, so health values are multiples of 10 and count hits. The tests
 * move the player to put an enemy out of range, in chase range or in attack range. They then
 * advance frames and check position, animator parameters, weapon colliders, spawned projectiles
 * and destruction.
 */
using StandIn;
using UnityEngine;
using Xunit;
using T = PenguinWeapon.Type;

public class Job19FieldEnemiesTests : Scene
{
    GameObject p;

    public Job19FieldEnemiesTests()
    {
        var d = new GameObject("dm");
        d.AddComponent<DataManager>();
        d.AddComponent<ItemManager>().itemPrefab = new();
        p = new GameObject("p") { tag = "GameController", layer = 6 };
        p.AddComponent<CapsuleCollider>();
        // PlayerPenguin is disabled; the tests move the player only by setting its transform.
        p.AddComponent<PlayerPenguin>().enabled = false;
        StaticInfoholder.PlayerTransform = p.transform;
        new GameObject("st").AddComponent<SteamManager>();
    }

    /// <summary>
    /// Each call creates a new weapon, so every hit is a separate trigger entry.
    /// </summary>
    void Hit(GameObject enemy, T type)
    {
        var w = Inactive("w", "Weapon");
        w.AddComponent<BoxCollider>();
        var pw = w.AddComponent<PenguinWeapon>();
        pw.type = type;
        pw.damage = 10;
        w.SetActive(true);
        Host.TriggerEnter(enemy, w);
    }

    static EnemyHuman Human(GameObject g)
    {
        g.AddComponent<Animator>();
        g.AddComponent<AudioSource>();
        g.AddComponent<CapsuleCollider>();
        return g.AddComponent<EnemyHuman>();
    }

    [Fact]
    public void Job19_FieldEnemies()
    {
        var g = Inactive("gangster");
        var h = Human(g);
        g.AddComponent<GangsterBossDie>();
        h.enemyType = EnemyHuman.Type.policeBat;
        h.curHealth = 30;
        h.moveSpeed = 2;
        var bat = (h.enemyWeapon = new GameObject("bat")).AddComponent<BoxCollider>();
        bat.enabled = false;
        h.trailEffect = g.AddComponent<TrailRenderer>();
        var anim = g.GetComponent<Animator>();
        // At z 30 the enemy stays at the origin. At z 10 it runs forward at speed 2, reaching
        // about z 2 after 50 frames with isRun set.
        p.transform.position = new Vector3(0, 0, 30);
        g.SetActive(true);
        Host.Frames(50);
        Assert.Equal(Vector3.zero, g.transform.position);
        p.transform.position = new Vector3(0, 0, 10);
        Host.Frames(50);
        Assert.Equal(2f, g.transform.position.z, 1);
        Assert.True(anim.GetBool("isRun"));

        // Half a unit ahead puts the player in attack range: within 16 frames the bat collider is
        // on and audio plays, and 20 frames later the collider is off again.
        p.transform.position = g.transform.position + g.transform.forward * 0.5f;
        Host.Frames(16);
        Assert.True(bat.enabled && g.GetComponent<AudioSource>().isPlaying);
        Host.Frames(20);
        Assert.False(bat.enabled);

        // 30 health takes three hits of 10. Hand leaves 20 and fires isHit, then Range and Melee
        // bring it to 0 and fire isDie.
        Hit(g, T.Hand);
        Assert.Equal(20, h.curHealth);
        Assert.Equal("trigger", Host.Param(anim, "isHit"));
        Hit(g, T.Range);
        Hit(g, T.Melee);
        Host.Frames(1);
        Assert.Equal("trigger", Host.Param(anim, "isDie"));
        // The achievement is expected alongside GangsterBossDie, and the object is gone 80 frames
        // later.
        Assert.True(Host.Achieved("Now you're the gangster boss"));
        Host.Frames(80);
        Assert.False(Host.Alive(g));
    }

    [Fact]
    public void NpcsWalkWaypointsAndTurnHostile()
    {
        var n = new GameObject("npc");
        Human(n).enabled = false;
        var w = n.AddComponent<NpcRandomMove>();
        n.AddComponent<NpcChangeEnemy>();
        // Waypoint 0 is at z 4 and waypoint 1 is the player at the origin. After 40 frames the NPC
        // is asserted to be within 0.5 of z 2.
        w.waypoints = new[] { new GameObject("w").transform, p.transform };
        w.waypoints[0].position = Vector3.forward * 4;
        w.speed = 5;
        Host.Frames(40);
        Assert.Equal(2f, n.transform.position.z, 0.5f);
        // One hit turns the NPC hostile: the wandering component is removed and the disabled
        // EnemyHuman is enabled.
        Hit(n, T.Melee);
        Host.Frames(1);
        Assert.Null(n.GetComponent<NpcRandomMove>());
        Assert.True(n.GetComponent<EnemyHuman>().enabled);

        var guest = Inactive("guest");
        var owner = Inactive("owner");
        foreach (var g in new[] { guest, owner })
        {
            Human(g).enabled = false;
            g.AddComponent<NpcTalkMotion>();
            g.SetActive(true);
        }
        owner.AddComponent<PressEtoTalk>().NPCName = "o";
        var party = new GameObject("party").AddComponent<PartyAirCon>();
        party.partyHumans = new[] { guest };
        party.partyOwner = owner;
        // E is held for a frame before the player enters the party trigger, so the key is already
        // down when TriggerStay runs.
        Host.Hold(KeyCode.E);
        Host.Frames(1);
        Host.TriggerStay(party.gameObject, p);
        Host.Frames(1);
        // The guest and the owner both turn hostile, the guest stops its talk motion, and the
        // owner loses PressEtoTalk.
        Assert.True(guest.GetComponent<EnemyHuman>().enabled && owner.GetComponent<EnemyHuman>().enabled);
        Assert.False(guest.GetComponent<NpcTalkMotion>().enabled);
        Assert.Null(owner.GetComponent<PressEtoTalk>());
    }

    [Fact]
    public void BreakableBreaksDropsAndRegenerates()
    {
        var b = Inactive("box");
        var o = b.AddComponent<BreakableObject>();
        // Two hits of 10 break 20 health. Each round checks that the box survives one hit,
        // disappears on the second leaving a cloned drop, and regenerates within 101 frames, so
        // the next round starts active.
        o.Health = 20;
        o.isRegen = o.dropItemWhenBreak = true;
        o.regenTime = 2;
        o.dropItem = new GameObject("drop").transform;
        o.audioSource = new GameObject("snd").AddComponent<AudioSource>();
        o.audioClips = new[] { Host.Asset<AudioClip>("crack") };
        b.SetActive(true);
        for (int i = 0; i < 2; i++)
        {
            Hit(b, T.Melee);
            Assert.True(b.activeSelf);
            Hit(b, T.Melee);
            Assert.False(b.activeSelf);
            Assert.NotNull(GameObject.Find("drop(Clone)"));
            Host.Frames(101);
        }
        // Four hits over two rounds give four one-shot sounds.
        Assert.Equal(4, Host.OneShots(o.audioSource).Count);
    }

    /// <summary>
    /// A bare object with a Rigidbody, used as a projectile prefab so the clone's velocity can be
    /// read.
    /// </summary>
    static GameObject Prefab(string n)
    {
        var b = new GameObject(n);
        b.AddComponent<Rigidbody>();
        return b;
    }

    [Fact]
    public void FoxesShootSlashTakeDamageAndDie()
    {
        var g = Inactive("fox");
        var anim = g.AddComponent<Animator>();
        var f = g.AddComponent<EnemyFox>();
        f.curHealth = 20;
        f.moveSpeed = 2;
        f.gunBullet = Prefab("b");
        var blade = (f.enemyWeapon = new GameObject("blade")).AddComponent<BoxCollider>();
        blade.enabled = false;
        // At z 20 the fox stays put. At z 10 it moves forward and fires a bullet travelling at 10
        // along z.
        p.transform.position = new Vector3(0, 0, 20);
        g.SetActive(true);
        Host.Frames(10);
        Assert.Equal(Vector3.zero, g.transform.position);
        p.transform.position = new Vector3(0, 0, 10);
        Host.Frames(30);
        Assert.True(g.transform.position.z > 1);
        var shot = GameObject.Find("b(Clone)");
        Assert.Equal(10f, shot.GetComponent<Rigidbody>().velocity.z, 1);
        // Two units ahead brings the blade out: its collider is on after one frame and off after
        // 55.
        p.transform.position = g.transform.position + Vector3.forward * 2;
        Host.Frames(1);
        Assert.True(blade.enabled);
        Host.Frames(55);
        Assert.False(blade.enabled);
        // A Melee hit and a Range hit of 10 each bring 20 health to 0 and fire DoDie.
        Hit(g, T.Melee);
        Hit(g, T.Range);
        Host.Frames(1);
        Assert.Equal("trigger", Host.Param(anim, "DoDie"));
        Host.Frames(80);
        Assert.False(Host.Alive(g));

        var s = Inactive("sniper");
        var sn = s.AddComponent<sniperfox>();
        sn.curHealth = 10;
        sn.gunBullet = Prefab("s");
        sn.bulletPos = new GameObject("muzzle").transform;
        var audio = s.AddComponent<AudioSource>();
        s.SetActive(true);
        // At z -200 the sniper does nothing. Moved to (30, 0, 40), the player draws no shot within
        // 5 frames, but one appears within 30 more with an x velocity of 216, and audio plays.
        p.transform.position = Vector3.back * 200;
        Host.Frames(75);
        p.transform.position = new Vector3(30, 0, 40);
        Host.Frames(5);
        Assert.Null(GameObject.Find("s(Clone)"));
        Host.Frames(30);
        var b = GameObject.Find("s(Clone)");
        Assert.Equal(216f, b.GetComponent<Rigidbody>().velocity.x, 1);
        Assert.True(audio.isPlaying);
        // One Range hit empties 10 health, and the sniper is gone within 76 frames.
        Hit(s, T.Range);
        Host.Frames(76);
        Assert.False(Host.Alive(s));
    }

    /// <summary>
    /// Builds an agent-driven enemy whose SkinnedMeshRenderer material colour the test reads as hit
    /// feedback.
    /// </summary>
    static GameObject Nav(string n)
    {
        var g = Inactive(n);
        g.AddComponent<Rigidbody>();
        g.AddComponent<BoxCollider>();
        g.AddComponent<Animator>();
        g.AddComponent<UnityEngine.AI.NavMeshAgent>();
        g.AddComponent<SkinnedMeshRenderer>().material = Host.Asset<Material>("m");
        return g;
    }

    [Fact]
    public void NavEnemiesWaitChaseAttackAndDie()
    {
        var g = Nav("t");
        var e = g.AddComponent<testEnemy>();
        e.curHealth = 20;
        e.Target = p.transform;
        e.bullet = Prefab("b");
        p.transform.position = new Vector3(0, 0, 10);
        g.SetActive(true);
        // For 50 frames the enemy holds at the origin yet already fires along z at speed 10. Over
        // the next 100 frames it moves past z 1.
        Host.Frames(50);
        Assert.Equal(Vector3.zero, g.transform.position);
        Assert.Equal(10f, GameObject.Find("b(Clone)").GetComponent<Rigidbody>().velocity.z);
        Host.Frames(100);
        Assert.True(g.transform.position.z > 1);
        var mat = g.GetComponent<SkinnedMeshRenderer>().material;
        Hit(g, T.Melee);
        Host.Frames(1);
        // A hit turns the material red by the next frame, and it is white again within 10 frames.
        Assert.Equal(Color.red, mat.color);
        Host.Frames(10);
        Assert.Equal(Color.white, mat.color);
        // The second hit of 10 empties 20 health: DoDie fires within 20 frames and the object is
        // removed 50 frames later.
        Hit(g, T.Melee);
        Host.Frames(20);
        Assert.Equal("trigger", Host.Param(g.GetComponent<Animator>(), "DoDie"));
        Host.Frames(50);
        Assert.False(Host.Alive(g));

        var m = Nav("m");
        var en = m.AddComponent<enemy>();
        en.Target = en.player = p.transform;
        en.misile = Prefab("mis");
        m.SetActive(true);
        Host.Frames(30);
        // The missile enemy's agent destination is the player's position, and its missile travels
        // at speed 20.
        Assert.Equal(p.transform.position, Host.Destination(m.GetComponent<UnityEngine.AI.NavMeshAgent>()));
        Assert.Equal(20f, GameObject.Find("mis(Clone)").GetComponent<Rigidbody>().velocity.magnitude, 1);
    }

    [Fact]
    public void ScriptedEnemiesAndBullets()
    {
        var g = Inactive("dummy");
        var d = g.AddComponent<MyEnemyScript>();
        // 6 damage against 10 health: the first hit leaves 4 and plays "hit", and the second
        // passes zero, sets isDead and plays "die".
        d.health = 10;
        d.audioSource = g.AddComponent<AudioSource>();
        d.audioClips = new[] { Host.Asset<AudioClip>("hit"), Host.Asset<AudioClip>("die") };
        g.SetActive(true);
        var rock = new GameObject("rock") { tag = "DamageObject" };
        rock.AddComponent<BoxCollider>();
        rock.AddComponent<DamageObjectInfo>().damage = 6;
        Host.TriggerEnter(g, rock);
        Assert.Equal("hit", d.audioSource.clip.name);
        Assert.False(d.isDead);
        Host.TriggerEnter(g, rock);
        Assert.True(d.isDead);
        Assert.Equal("die", d.audioSource.clip.name);

        var fox = new GameObject("police");
        var anim = fox.AddComponent<Animator>();
        // Setting attack makes policeFox fire isAttack and clear the flag within two frames.
        fox.AddComponent<policeFox>().attack = true;
        Host.Frames(2);
        Assert.Equal("trigger", Host.Param(anim, "isAttack"));
        Assert.False(fox.GetComponent<policeFox>().attack);

        var floor = new GameObject("floor") { tag = "Floor" };
        floor.AddComponent<BoxCollider>();
        var a = new GameObject("a");
        a.AddComponent<EnemyBullet>();
        var bl = new GameObject("blade");
        bl.AddComponent<EnemyBullet>().melee = true;
        var c = new GameObject("c");
        c.AddComponent<EnemyBullet>();
        Host.Frames(1);
        Host.CollisionEnter(a, floor);
        Host.TriggerEnter(bl, floor);
        Host.Frames(1);
        // A plain bullet hitting the floor is destroyed while a melee bullet touching it survives.
        // The untouched bullet c lives past one frame but is gone after 500 more, while the melee
        // one remains.
        Assert.False(Host.Alive(a));
        Assert.True(Host.Alive(c));
        Host.Frames(500);
        Assert.False(Host.Alive(c));
        Assert.True(Host.Alive(bl));
    }

    [Fact]
    public void GangsterAchievementOnlyOnce()
    {
        for (int i = 0; i < 2; i++)
        {
            var g = Inactive("boss");
            // Both bosses start at 0 health and die, yet the achievement name appears only once in
            // the log.
            Human(g).curHealth = 0;
            g.AddComponent<GangsterBossDie>();
            g.SetActive(true);
            Host.Frames(3);
        }
        Assert.True(Host.Achieved("Now you're the gangster boss"));
        Assert.Single(Host.Log, l => l == "Now you're the gangster boss");
    }
}
