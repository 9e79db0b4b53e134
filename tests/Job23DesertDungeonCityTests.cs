/*
 * Checks the desert, dungeon and city event scripts one behaviour at a time. Most checks look at
 * progress keys saved in DataManager and at achievements reported through Host. Each test builds
 * only the objects a script reads, calls its public entry points or raises triggers and
 * collisions, and steps frames to the moments when cameras, actors and flags must change. Saved
 * only checks whether a key exists, so a key counts as recorded whatever value it holds.
 */
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class Job23DesertDungeonCityTests : Scene
{
    PlayerPenguin p;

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
        p = World();
        var entry = new GameObject("entry").AddComponent<EnterDesertChecker>();
        // The player entering the desert trigger saves DesertEnter.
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
        // The police fox event moves the player to movePosition at once and shows the first fox.
        ev.policeFoxevent();
        Assert.True(ev.fox1.activeSelf && p.transform.position == new Vector3(5, 0, 5));
        Host.Frames(30);
        // 30 frames in, the sub camera replaces the main one and the door is shown.
        Assert.True(ev.subCamera.enabled && !ev.mainCamera.enabled && ev.door.activeSelf);
        Host.Frames(150);
        // 150 frames later the end camera takes over, the door hides and the third fox replaces
        // the first.
        Assert.True(ev.endCamera.enabled && !ev.subCamera.enabled && !ev.door.activeSelf && ev.fox3.activeSelf && !ev.fox1.activeSelf);
        Host.Frames(200);
        // After 200 more frames the main camera is back, the door returns and the third fox is
        // gone.
        Assert.True(ev.mainCamera.enabled && !ev.endCamera.enabled && ev.door.activeSelf && !ev.fox3.activeSelf);
        Assert.True(ev.aircondition.activeSelf);
        ev.FindsecretPlaces();
        Assert.True(Host.Achieved("Find secret places"));
        var again = Inactive("ev2").AddComponent<DesertEvent>();
        again.aircondition = new GameObject("aircon2");
        again.gameObject.SetActive(true);
        Host.Frames(1);
        // A fresh event object turns its air conditioner off on its first frame.
        Assert.False(again.aircondition.activeSelf);

        // The static counter reference is cleared before a new counter is made; the loop then
        // checks that this counter's count rises once per gem.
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
            // Each collection adds one to the count and destroys the gem.
            Assert.Equal(i, counter.count);
            Assert.False(Host.Alive(gem));
        }
    }

    [Fact]
    public void DungeonEscapeCutMovesPlayerAndCameraThenGivesAchievement()
    {
        p = World();
        var h = Inactive("h").AddComponent<hellgi>();
        h.camera = Cam(false);
        h.mainCamera = Cam(true);
        h.penguinObj = Inactive("pg");
        h.hellgiObj = Inactive("hg");
        h.hellgiObj.AddComponent<Animator>();
        h.ChakGPoint = new GameObject("point");
        h.ChakGPoint.transform.position = Vector3.up;
        h.gameObject.SetActive(true);
        var cm = StaticInfoholder.PlayerCM;
        (cm.objectTofollow, p.transform.position, cm.transform.position) = (p.transform, new Vector3(-40, 0, 60), new Vector3(-40, 0, 57));
        cm.gameObject.SetActive(true);
        Host.Frames(1);
        h.ActiveHellgiScene();
        Assert.True(h.camera.enabled && !h.mainCamera.enabled && h.hellgiObj.activeSelf);
        // Starting the scene swaps to the cut camera and moves both the player and the camera onto
        // the point.
        Assert.True(p.transform.position == Vector3.up && cm.transform.position == Vector3.up);
        Host.Frames(1);
        Assert.True(Vector3.Distance(Vector3.up, cm.transform.position) < 4);
        Host.Frames(240);
        // The achievement is still missing after 241 frames. By 261 frames it is given and saved,
        // the main camera is back, and the follow camera has settled 3 units from the point, the
        // same offset it started with.
        Assert.False(Host.Achieved("escape the dungeon"));
        Host.Frames(20);
        Assert.True(!h.camera.enabled && h.mainCamera.enabled && !h.hellgiObj.activeSelf);
        Assert.True(Host.Achieved("escape the dungeon") && Saved("escape the dungeon"));
        Assert.Equal(3f, Vector3.Distance(Vector3.up, cm.transform.position), 2);
    }

    [Fact]
    public void JailFoxHitsOnlyWhileAlive()
    {
        p = World();
        p.health = 500;
        // The drink pass runs first and health carries over, so the second pass still starts from
        // 500 and expects a loss of 150.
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
                // A collision with an object of this name counts as the fox getting its drink.
                Host.CollisionEnter(fox, new GameObject("Fox Drink_(Clone)"));
            }
            Host.Frames(210);
            // With the drink the fox deals no damage and is destroyed; without it the hit costs
            // 150 and the fox stays.
            Assert.Equal(drink ? 500 : 350, p.health);
            Assert.Equal(!drink, Host.Alive(fox));
        }
    }

    [Fact]
    public void DoorOpensOnce()
    {
        var door = new GameObject("door").AddComponent<Doorwwww>();
        // Interact succeeds only the first time. The door then turns to a yaw of 255 within 60
        // frames and removes itself.
        Assert.True(door.Interact());
        Assert.False(door.Interact());
        Host.Frames(60);
        Assert.Equal(255f, door.transform.localEulerAngles.y, 0.5f);
        Assert.False(Host.Alive(door));
    }

    [Fact]
    public void ParkourRunFallsOnFloorAndProgressIsRecordedOnce()
    {
        p = World();
        var go = new GameObject("runner");
        var rb = go.AddComponent<Rigidbody>();
        var an = go.AddComponent<Animator>();
        var pk = go.AddComponent<ParkourEvent>();
        Host.Frames(1);
        pk.GoParkourMaster();
        Host.Frames(2);
        // Two frames after the start the runner plays isRun and has a velocity of (20, 300, 0).
        Assert.True(an.GetBool("isRun") && rb.velocity == new Vector3(20, 300, 0));
        pk.winParkour();
        pk.ParkourAC();
        // ParkourAC is called twice; the assertions expect the achievement, the saved key and a
        // money total of 150000.
        pk.ParkourAC();
        Assert.True(Host.Achieved("Parkour Master") && Saved("Parkour Master"));
        Assert.Equal(150000, DataManager.instance._playerData.PlayerMoney);
        Host.CollisionEnter(go, new GameObject("floor") { tag = "Floor" });
        // After hitting the floor the runner is still alive at 74 frames with isDie set, and is
        // gone on the 75th.
        Host.Frames(74);
        Assert.True(Host.Alive(go) && Host.Param(an, "isDie") != null);
        Host.Frames(1);
        Assert.False(Host.Alive(go));
        var city = new GameObject("city");
        city.AddComponent<EnterCityChecker>();
        Host.TriggerEnter(city, p.gameObject);
        // Entering the city twice saves CityEnter and must not log any exception.
        Host.TriggerEnter(city, p.gameObject);
        Assert.True(Saved("CityEnter") && !Host.Log.Any(l => l.StartsWith("Exception")));
    }

    [Fact]
    public void TimedCutObjectsPlayOnSchedule()
    {
        var g = Inactive("g").AddComponent<TposeGhost>();
        g.Ghost = Inactive("ghost");
        g.sPos = new GameObject("s").transform;
        g.ePos = new GameObject("e").transform;
        g.ePos.position = new Vector3(8, 0, 0);
        g.gameObject.SetActive(true);
        var j = new GameObject("j").AddComponent<jailPenguin>();
        j.penguin = new GameObject("pg");
        j.pox = Inactive("fox");
        var anim = new GameObject("t").AddComponent<Animation>();
        anim.gameObject.AddComponent<TestScene>().anim = anim;
        var camel = new GameObject("camel");
        var ca = camel.AddComponent<Animator>();
        camel.AddComponent<Camel>();
        Host.Frames(1);
        // The camel entering the ghost trigger, the door opening and the drink collision start
        // three timed sequences at once.
        Host.TriggerEnter(g.gameObject, camel);
        j.OpenTheDoor();
        Host.CollisionEnter(camel, new GameObject("Key(Clone)"));
        // A key collision on its own does not kill the camel.
        Assert.False(ca.GetBool("isDie"));
        Host.CollisionEnter(camel, new GameObject("Fox Drink_(Clone)"));
        Host.Frames(99);
        Assert.True(g.Ghost.activeSelf && j.penguin.activeSelf && !j.pox.activeSelf && ca.GetBool("isDie"));
        // At 99 frames the ghost is half way from s to e, at x 4 of 8.
        Assert.Equal(4f, g.Ghost.transform.position.x, 3);
        Host.Frames(2);
        // Two frames later the penguin and the fox swap and the Attack clip plays; within 100 more
        // frames the camel is destroyed and the ghost hides.
        Assert.True(!j.penguin.activeSelf && j.pox.activeSelf && anim.IsPlaying("Attack") && Host.Alive(camel));
        Host.Frames(100);
        Assert.True(!g.Ghost.activeSelf && !Host.Alive(camel));
        Host.TriggerEnter(g.gameObject, j.pox);
        // The fox entering the trigger does not show the ghost again.
        Assert.False(g.Ghost.activeSelf);
        Host.Frames(200);
        Assert.True(anim.IsPlaying("Die"));
    }

    [Fact]
    public void FoxVolleyStopsAndSarPoolSpawnsChasers()
    {
        var shot = new GameObject("umpa") { tag = "u" };
        shot.AddComponent<Rigidbody>();
        var fox = Inactive("fox");
        fox.AddComponent<FoxMisile>().umpa = shot;
        fox.SetActive(true);
        var rb = new GameObject("Super Third Person Controller") { tag = "Player" }.AddComponent<Rigidbody>();
        var om = Inactive("om").AddComponent<ObjectManager>();
        var sp = om.sarWarrierPrefab = Inactive("sar");
        sp.tag = "sar";
        sp.AddComponent<Sar>();
        // With MaxSarDelay at 1, no sar exists at 49 frames and exactly one exists by 51.
        om.MaxSarDelay = 1;
        om.gameObject.SetActive(true);
        Host.Frames(49);
        Assert.Empty(GameObject.FindGameObjectsWithTag("sar"));
        Host.Frames(2);
        var s = Assert.Single(GameObject.FindGameObjectsWithTag("sar")).transform;
        float d = s.position.magnitude;
        Host.Frames(1);
        // Each frame the sar's distance from the origin, where the player body sits, drops by
        // 0.01.
        Assert.Equal(d - 0.01f, s.position.magnitude, 4);
        Host.CollisionEnter(s.gameObject, rb.gameObject);
        // On contact the player's velocity is set to 15 times the vector from the sar to (0, 1,
        // 0).
        Assert.True(rb.velocity == (Vector3.up - s.position) * 15);
        Host.Frames(70);
        var u = GameObject.FindGameObjectsWithTag("u");
        Host.Frames(10);
        // By this point the volley has stopped. The shot count holds over 10 more frames, lies
        // between 100 and 120, and the tenth shot flies at 20 along z.
        Assert.Equal(u.Length, GameObject.FindGameObjectsWithTag("u").Length);
        Assert.InRange(u.Length, 100, 120);
        Assert.Equal(20f, u[9].GetComponent<Rigidbody>().velocity.z, 3);
    }
}
