using StandIn;
using UnityEngine;
using Xunit;
using T = PenguinWeapon.Type;

public class Job19FieldEnemiesTests : Scene
{
    GameObject p;

    public Job19FieldEnemiesTests()
    {
        DataManager.instance = null;
        SteamManager.instance = null;
        var d = new GameObject("dm");
        d.AddComponent<DataManager>();
        d.AddComponent<ItemManager>().itemPrefab = new();
        p = new GameObject("p") { tag = "GameController", layer = 6 };
        p.AddComponent<CapsuleCollider>();
        p.AddComponent<PlayerPenguin>().enabled = false;
        StaticInfoholder.PlayerTransform = p.transform;
        new GameObject("st").AddComponent<SteamManager>();
    }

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
        p.transform.position = new Vector3(0, 0, 30);
        g.SetActive(true);
        Host.Frames(50);
        Assert.Equal(Vector3.zero, g.transform.position);
        p.transform.position = new Vector3(0, 0, 10);
        Host.Frames(50);
        Assert.Equal(2f, g.transform.position.z, 1);
        Assert.True(anim.GetBool("isRun"));

        p.transform.position = g.transform.position + g.transform.forward * 0.5f;
        Host.Frames(16);
        Assert.True(bat.enabled && g.GetComponent<AudioSource>().isPlaying);
        Host.Frames(20);
        Assert.False(bat.enabled);

        Hit(g, T.Hand);
        Assert.Equal(20, h.curHealth);
        Assert.Equal("trigger", Host.Param(anim, "isHit"));
        Hit(g, T.Range);
        Hit(g, T.Melee);
        Host.Frames(1);
        Assert.Equal("trigger", Host.Param(anim, "isDie"));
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
        w.waypoints = new[] { new GameObject("w").transform, p.transform };
        w.waypoints[0].position = Vector3.forward * 4;
        w.speed = 5;
        Host.Frames(40);
        Assert.Equal(2f, n.transform.position.z, 0.5f);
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
        Host.Hold(KeyCode.E);
        Host.Frames(1);
        Host.TriggerStay(party.gameObject, p);
        Host.Frames(1);
        Assert.True(guest.GetComponent<EnemyHuman>().enabled && owner.GetComponent<EnemyHuman>().enabled);
        Assert.False(guest.GetComponent<NpcTalkMotion>().enabled);
        Assert.Null(owner.GetComponent<PressEtoTalk>());
    }

    [Fact]
    public void BreakableBreaksDropsAndRegenerates()
    {
        var b = Inactive("box");
        var o = b.AddComponent<BreakableObject>();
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
        Assert.Equal(4, Host.OneShots(o.audioSource).Count);
    }
}
