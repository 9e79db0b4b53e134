/*
 * Tests for saving and loading: a level scene with a player, an ItemManager, a GameObjectManeger,
 * a pause menu and a game-over menu is assembled, and the tests check what lands in the save file
 * and what comes back into the record. The save file path and the live PlayerData record are
 * shared through two helper properties, and every test begins with Build.
 */
using System.IO;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job02SaveAndLoadTests : Scene
{
    PlayerPenguin player;
    ItemManager items;
    EscMenu esc;
    GameOverMenu over;

    string SaveFile => Path.Combine(dataPath, "savedData");
    /// <summary>
    /// Always reads through DataManager.instance, so it follows a record that a test replaces.
    /// </summary>
    PlayerData Record => DataManager.instance._playerData;

    void Build(int money)
    {
        items = Inactive("items").AddComponent<ItemManager>();
        // The DataManager is activated only after its ItemManager and starting money are set, so
        // it starts with them.
        var dm = Inactive("data").AddComponent<DataManager>();
        dm.itemManager = items;
        dm._playerData.PlayerMoney = money;
        dm.gameObject.SetActive(true);

        new GameObject("cam") { tag = "MainCamera" }.AddComponent<Camera>();
        var p = Inactive("player", "Player");
        p.AddComponent<Rigidbody>();
        p.AddComponent<CapsuleCollider>();
        player = p.AddComponent<PlayerPenguin>();
        player.anim = p.AddComponent<Animation>();
        player.health = 100;
        var weapon = Inactive("weapon").AddComponent<PenguinWeapon>().gameObject;
        // One weapon object fills all three weapon slots.
        player.weapons = new[] { weapon, weapon, weapon };
        var info = Inactive("info").AddComponent<StaticInfoholder>();
        Host.Set(info, "playerCharacterTransform", p.transform);
        info.gameObject.SetActive(true);
        p.SetActive(true);

        var manager = Inactive("manager").AddComponent<GameObjectManeger>();
        manager.player = p;
        // The four panel fields all point at one inactive object.
        manager.escUI = manager.optObj = manager.conObj = manager.GameOverUI = Inactive("ui");
        manager.gameObject.SetActive(true);
        esc = new GameObject("esc").AddComponent<EscMenu>();
        esc.gameObjManeger = manager;
        esc.loadButton = esc.gameObject.AddComponent<Button>();
        over = new GameObject("over").AddComponent<GameOverMenu>();
        over.loadButton = over.gameObject.AddComponent<Button>();
        Host.Frames(1);
    }

    [Fact]
    public void Job02_SaveAndLoad()
    {
        Build(0);
        // No save file exists yet, so both load buttons start disabled.
        Assert.False(esc.loadButton.interactable);
        Assert.False(over.loadButton.interactable);
        items.PlayerItemStacks["Fish"] = 3;
        items.PlayerItemInven["Fish"] = 0;
        Record.NPCConvProgression["Elder"] = 2;
        Record.HaveClothes["Hat"] = true;
        player.health = 0;
        // The save at health 0 is overwritten by the save at health 40, which is what the file
        // must hold.
        esc.OnClickSave();
        player.health = 40;
        esc.OnClickSave();
        Assert.True(esc.loadButton.interactable);

        string json = File.ReadAllText(SaveFile);
        Assert.Contains("\"PlayerHP\":40", json);
        // Dictionaries are saved as parallel key and value lists. The Fish count 3 comes from the
        // ItemManager's stacks, not from the record.
        Assert.Contains("\"PlayerItemStacksKeyList\":[\"Fish\"],\"PlayerItemStacksValueList\":[3]", json);
        Assert.Contains("\"NPCConvProgressionKeyList\":[\"Elder\"],\"NPCConvProgressionValueList\":[2]", json);
        Assert.Contains("\"HaveClothesKeyList\":[\"Hat\"],\"HaveClothesValueList\":[true]", json);

        // The record is replaced with an empty one, so every value asserted after the checkpoint
        // load must come from the file.
        DataManager.instance._playerData = new PlayerData();
        over.OnClickCheckPoint();
        Host.Frames(1);
        Assert.Equal("Antarctic", Host.ActiveScene);
        Assert.Equal(3, Record.PlayerItemStacks["Fish"]);
        // The inventory slot index set on PlayerItemInven comes back as PlayerInventory.
        Assert.Equal(0, Record.PlayerInventory["Fish"]);
        Assert.Equal(2, Record.NPCConvProgression["Elder"]);
        Assert.True(Record.HaveClothes["Hat"]);
        Assert.Equal(40f, Record.PlayerHP);
    }

    [Fact]
    public void SaveAtZeroHealthStoresOneAndPauseLoadReadsIt()
    {
        Build(0);
        // A save at zero health stores HP 1. Loading from the pause menu reads it back and sets
        // the time scale to 1.
        player.health = 0;
        esc.OnClickSave();
        Record.PlayerHP = 0;
        esc.OnClickLoad();
        Assert.Equal(1f, Record.PlayerHP);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void LoadWithoutFileWritesDefaultsFirst()
    {
        Build(42);
        // With no save file, the checkpoint load first writes the current record (money 42) and
        // then reads it.
        over.OnClickCheckPoint();
        Assert.True(File.Exists(SaveFile));
        Assert.Equal(42, Record.PlayerMoney);
    }

    [Fact]
    public void Issue7_MoneySpentAfterSceneStartIsSaved()
    {
        Build(1000);
        Assert.Equal(1000, player.money);
        // The player starts with 1000, and buying the headset must be saved as 700 rather than the
        // money the scene started with.
        new GameObject("dj").AddComponent<DJpenguin>().BuyHeadset();
        esc.OnClickSave();
        Assert.Contains("\"PlayerMoney\":700", File.ReadAllText(SaveFile));
        DataManager.instance._playerData = new PlayerData();
        // DataLoading on a fresh record proves that the file, not the live record, holds 700.
        DataManager.instance.DataLoading();
        Assert.Equal(700, Record.PlayerMoney);
    }
}
