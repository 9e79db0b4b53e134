/*
 * Tests the orca rescue chain. Turning the valves changes the water counters, OrcaSavingOn lowers
 * the water, and a floor collision removes the water and the glass. CheckCut then publishes flags
 * to the dialogue, and WaterOrcaCut runs the rope and ice scene. The quest counters are static, so
 * Build zeroes them for every test. Turn acts out the player standing in a trigger and pressing E,
 * then waits 60 frames.
 */
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job16OrcaTests : Scene
{
    GameObject pc, water, glass;
    OrcaQuest orca;
    ItemManager im;

    void Build()
    {
        // Static counters outlive a test instance, so without this reset one test's valve turns
        // would carry into the next.
        OrcaQuest.WaterCut1 = OrcaQuest.WaterCut2 = OrcaQuest.GlassCut = OrcaQuest.RopeIceCut = 0;
        var g = Inactive("game");
        g.AddComponent<DataManager>();
        g.AddComponent<SteamManager>();
        g.AddComponent<DialogueEditor.ConversationManager>();
        im = g.AddComponent<ItemManager>();
        im.itemPrefab = new();
        im.inventoryUI = new[] { Slot("slot") };
        pc = Inactive("p", "GameController");
        pc.AddComponent<BoxCollider>();
        pc.AddComponent<PlayerPenguin>();
        Host.Set(g.AddComponent<StaticInfoholder>(), "playerCharacterTransform", pc.transform);
        g.SetActive(true);
        var o = Inactive("orca");
        o.AddComponent<Animation>();
        orca = o.AddComponent<OrcaQuest>();
        orca.waterBlock = water = new GameObject("water");
        orca.colliderBlock = new GameObject("col");
        orca.glassWall = glass = new GameObject("glass");
        orca.breakGlassWall = new GameObject("broken");
        o.SetActive(true);
        Host.Frames(1);
    }

    GameObject Turn(GameObject g)
    {
        g.SetActive(true);
        Host.TriggerStay(g, pc);
        Host.Press(KeyCode.E);
        Host.Frames(60);
        return g;
    }

    GameObject Valve(ValveOnOff.Type color, bool locked = false)
    {
        var g = Inactive("valve");
        g.AddComponent<AudioSource>();
        var v = g.AddComponent<ValveOnOff>();
        v.HandleColor = color;
        v.ValveLock = locked;
        v.valveHandle = g;
        return Turn(g);
    }

    /// <summary>
    /// Red and green are locked and blue and black are not; turning all four once leaves both
    /// WaterCut counters at 2. The black valve is returned so a test can turn it again.
    /// </summary>
    GameObject Valves()
    {
        Valve(ValveOnOff.Type.Red, true);
        Valve(ValveOnOff.Type.Green, true);
        Valve(ValveOnOff.Type.Blue);
        return Valve(ValveOnOff.Type.Black);
    }

    [Fact]
    public void Job16_OrcaRescue()
    {
        Build();
        Valves();
        Assert.Equal((2, 2), (OrcaQuest.WaterCut1, OrcaQuest.WaterCut2));
        orca.OrcaSavingOn();
        Host.Frames(50);
        // Compared to one decimal place after 50 frames.
        Assert.Equal(-1.48f, water.transform.position.y, 1);
        Host.CollisionStay(orca.gameObject, Inactive("floor", "Floor"));
        // The water must still exist after 245 frames and be gone 10 frames later, which brackets
        // the removal delay.
        Host.Frames(245);
        Assert.True(Host.Alive(water));
        Host.Frames(10);
        Assert.False(Host.Alive(water) || glass.activeSelf);
        orca.CheckCut();
        Assert.Equal(true, Host.Variable("WaterCut"));

        var w = Inactive("cut").AddComponent<WaterOrcaCut>();
        w.blackPanel = w.gameObject.AddComponent<Image>();
        w.orcaWater = Inactive("orcaWater");
        w.orcaIce = new GameObject("ice");
        var r = w.gameObject.AddComponent<IceRope>();
        r.startPoint = w.orcaIce;
        r.endPoint = pc;
        w.gameObject.AddComponent<LineRenderer>();
        var goal = Inactive("goal", "GoalDae");
        goal.AddComponent<BoxCollider>();
        w.gameObject.SetActive(true);
        // The goal collider entering the cut object starts the rope. Its end point is the player,
        // so moving the player to (0, 1, 0) shows up as the second line point.
        Host.TriggerEnter(w.gameObject, goal);
        Host.Frames(1);
        pc.transform.position = Vector3.up;
        Host.Frames(1);
        Assert.Equal(new[] { Vector3.zero, Vector3.up }, Host.Points(w.GetComponent<LineRenderer>()));
        Host.Frames(300);
        Assert.True(w.orcaWater.activeSelf && !Host.Alive(w.orcaIce) && !Host.Alive(w));
        Assert.True(Host.Achieved("Killer whale no Friend whale"));
    }

    [Fact]
    public void WaterStaysWhileACounterIsNotTwo()
    {
        Build();
        // Turning the black valve a second time drops WaterCut1 to 1, and with one counter not at
        // 2 the water stays at y 0.
        Turn(Valves());
        Assert.Equal(1, OrcaQuest.WaterCut1);
        orca.OrcaSavingOn();
        Host.Frames(50);
        Assert.Equal(0f, water.transform.position.y);
    }

    [Fact]
    public void CutFlagsAndIcePlate()
    {
        Build();
        // Only the glass and rope counters are set here, and the water counters stay at zero, so
        // WaterCut is expected to be unset.
        OrcaQuest.GlassCut = OrcaQuest.RopeIceCut = 1;
        Assert.False(Host.Alive(Turn(Inactive("plate").AddComponent<IcePlae>().gameObject)));
        orca.CheckCut();
        Assert.Equal((true, true, null), (Host.Variable("GlassCut"), Host.Variable("IceCut"), Host.Variable("WaterCut")));
        var q = new GameObject("q").AddComponent<OrcaQuestIce>();
        q.orcaQuest = orca;
        q.icePlate = Inactive("icePlate");
        im.PlayerItemInven["IceCube"] = 0;
        // 19 cubes set IcePlate but not IceCubeCheck. Adding one to reach 20 sets IceCubeCheck,
        // and EndQuest then shows the plate and removes the IceCube stack.
        im.PlayerItemStacks["IceCube"] = 19;
        q.CheckQuest();
        Assert.Equal((true, null), (Host.Variable("IcePlate"), Host.Variable("IceCubeCheck")));
        im.ItemStackChange("IceCube", 1);
        q.CheckQuest();
        q.EndQuest();
        Assert.Equal((true, true, false), (Host.Variable("IceCubeCheck"), q.icePlate.activeSelf, im.PlayerItemStacks.ContainsKey("IceCube")));
    }
}
