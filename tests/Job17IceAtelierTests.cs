/*
 * Tests the ice workshop: hiring from contract items, collecting cubes with IceJungsan, upgrading,
 * selling, the gear-for-hat quest, and restoring hired workers after a reload. Each worker kind
 * has five inactive objects, and hiring is read back from which of them are active. Calling
 * Atelier again on the same player data acts as a reload.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class Job17IceAtelierTests : Scene
{
    PlayerData pd;
    ItemManager im;
    IceAtelierPenguin a;
    GameObject[] pw, fw, hw;
    GameObject pos, hat;

    /// <summary>
    /// Five inactive slots for each worker kind, at indices 0 to 4.
    /// </summary>
    static GameObject[] W() => Enumerable.Range(0, 5).Select(i => Inactive("w")).ToArray();

    void Build()
    {
        var g = Inactive("game");
        pd = g.AddComponent<DataManager>()._playerData;
        g.AddComponent<SteamManager>();
        g.AddComponent<DialogueEditor.ConversationManager>();
        im = g.AddComponent<ItemManager>();
        im.itemPrefab = new();
        im.inventoryUI = Enumerable.Range(0, 5).Select(i => Slot("slot")).ToArray();
        var p = Inactive("p");
        p.AddComponent<PlayerPenguin>();
        Host.Set(g.AddComponent<StaticInfoholder>(), "playerCharacterTransform", p.transform);
        g.SetActive(true);
        Host.Frames(1);
        Atelier();
    }

    void Atelier()
    {
        var go = Inactive("atelier");
        a = go.AddComponent<IceAtelierPenguin>();
        Host.Set(a, "IceCubePrefab", new GameObject("cube").transform);
        Host.Set(a, "PenguinWorkers", pw = W());
        Host.Set(a, "FoxWorkers", fw = W());
        Host.Set(a, "HumanWorkers", hw = W());
        Host.Set(a, "IceHat", hat = new GameObject("hat"));
        Host.Set(a, "IcePos", pos = new GameObject("pos"));
        go.SetActive(true);
        Host.Frames(1);
    }

    void Give(string item, int n)
    {
        // The next inventory index is the current count, so items given one after another get
        // slots 0, 1 and 2.
        im.PlayerItemInven[item] = im.PlayerItemInven.Count;
        im.PlayerItemStacks[item] = n;
    }

    int Cubes()
    {
        // Advances 60 frames with 1f passed alongside, collects with IceJungsan, then waits 20
        // frames before counting the spawned cubes.
        Host.Frames(60, 1f);
        a.IceJungsan();
        Host.Frames(20);
        // GetComponentsInChildren includes pos's own Transform, hence the minus one.
        return pos.GetComponentsInChildren<Transform>().Length - 1;
    }

    [Fact]
    public void Job17_IceAtelier()
    {
        Build();
        Give("PenguinContract", 2);
        Give("FoxContract", 1);
        Host.Frames(40, 1f);
        a.Employee();
        // Two penguin contracts fill indices 0 and 1, and one fox contract fills index 0.
        Assert.True(pw[1].activeSelf && !pw[2].activeSelf && fw[0].activeSelf);
        Assert.False(im.PlayerItemStacks.ContainsKey("PenguinContract"));
        a.CheckIceAtelier();
        Assert.Equal(1, Host.Variable("Employee"));
        Assert.Equal(3, Cubes());
        a.AtelierUpgrade();
        // After AtelierUpgrade the same collection cycle yields 7 cubes instead of 3.
        Assert.Equal(7, Cubes());
        // Setting the stored previous time to 100000 makes the next collection yield more than 7.
        pd.PreviousIceatelierTime = 100000;
        Assert.True(Cubes() > 7);
        Give("IceCube", 7);
        a.PurchaseIce();
        Assert.Equal(350, pd.PlayerMoney);
    }

    [Fact]
    public void IdleWithoutWorkersAndBackAfterReload()
    {
        Build();
        Assert.Equal(0, Cubes());
        pd.ContentsProgression["TotalEmployee"] = 2;
        pd.ContentsProgression["HumanContracted"] = 2;
        pd.HaveClothes["IceHat"] = true;
        // Rebuilding the workshop reads the saved counts. Two hired humans show hw[0] and hw[1],
        // and an owned IceHat keeps the hat object hidden.
        Atelier();
        Assert.True(hw[1].activeSelf && !hw[2].activeSelf && !hat.activeSelf);
    }

    [Fact]
    public void HatAndGearQuest()
    {
        Build();
        a.GiveIceHat();
        Give("Gear", 5);
        a.CheckGear();
        Assert.Equal(5, Host.Variable("Gear"));
        pd.NPCConvProgression["IceAtelierPenguin"] = 0;
        // At conversation progress 0 the gear quest gives no achievement; at 1 it takes all the
        // gear and grants the hat.
        a.GearQuest(2);
        Assert.False(Host.Achieved("IceAtelier"));
        pd.NPCConvProgression["IceAtelierPenguin"] = 1;
        a.GearQuest(3);
        Assert.False(im.PlayerItemStacks.ContainsKey("Gear"));
        Assert.True(Host.Achieved("IceAtelier") && pd.HaveClothes["IceHat"] && !hat.activeSelf);
    }

    [Fact]
    public void FifteenWorkersUnlockTheAchievement()
    {
        Build();
        Give("PenguinContract", 5);
        Give("FoxContract", 5);
        // 5 + 5 + 4 = 14 workers is one short, so the fifteenth human contract triggers
        // TotalEmployee and activates hw[4].
        Give("HumanContract", 4);
        a.Employee();
        Assert.False(Host.Achieved("TotalEmployee"));
        Give("HumanContract", 1);
        a.Employee();
        Assert.True(Host.Achieved("TotalEmployee") && hw[4].activeSelf);
    }
}
