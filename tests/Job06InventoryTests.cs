/*
 * Tests for the inventory, pickups, shop items, permanent pickups and weapon keys. Build creates a
 * DataManager record, a player with three melee weapons, StaticInfoholder audio fields, an
 * ItemManager with item prefabs, a gun list, ten hidden slots and a throwing hand. It then holds E
 * for the rest of the test, so each Pick (a trigger stay from the GameController collider plus one
 * frame) happens with E held. Slots are read back as sprite name plus count text, or "-" when
 * hidden. Number keys 1 to 9 and 0 select slots 0 to 9.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job06InventoryTests : Scene
{
    PlayerData data;
    ItemManager im;
    PlayerPenguin pp;
    AudioSource sfx;
    GameObject me;

    /// <summary>
    /// The optional save callback edits the record before the ItemManager exists, so the manager
    /// starts from those values.
    /// </summary>
    void Build(System.Action<PlayerData> save = null)
    {
        data = new GameObject("DM").AddComponent<DataManager>()._playerData;
        var player = Inactive("Player");
        pp = player.AddComponent<PlayerPenguin>();
        // The weapons are ordered Katana, Staff, Bat; weapons[0] is the one the Katana pickup
        // shows.
        pp.weapons = new[] { "Katana", "Staff", "Bat" }.Select(n => Inactive(n)).ToArray();
        foreach (var w in pp.weapons)
        {
            w.AddComponent<PenguinWeapon>().meleeArea = w.AddComponent<BoxCollider>();
        }
        var si = Inactive("Info").AddComponent<StaticInfoholder>();
        Host.Set(si, "playerCharacterTransform", player.transform);
        Host.Set(si, "shopSFXSerialize", sfx = new GameObject("SFX").AddComponent<AudioSource>());
        // The shop sound clips are named ok and fail, and the shop test reads those names back.
        Host.Set(si, "shopSFXclipsSerialize", new[] { Host.Asset<AudioClip>("ok"), Host.Asset<AudioClip>("fail") });
        si.gameObject.SetActive(true);
        save?.Invoke(data);
        im = Inactive("IM").AddComponent<ItemManager>();
        // Prefabs for the three weapons and Fish, looked up by the ItemManager when items are
        // taken into the hand.
        im.itemPrefab = new[] { "Katana", "Gun", "Revolver" }.Select(n => Item(n, "Weapon").transform).Append(Item("Fish", "Item").transform).ToList();
        im.weaponList = new List<GameObject> { new GameObject("Gun"), new GameObject("Revolver") };
        var panel = Inactive("Panel");
        panel.AddComponent<RectTransform>();
        im.inventoryPanel = panel.AddComponent<InventoryPanel>();
        // The slots start hidden, which reads as "-".
        im.inventoryUI = Enumerable.Range(0, 10).Select(i => Slot("Slot" + i)).ToArray();
        foreach (var ui in im.inventoryUI)
        {
            ui.SetActive(false);
        }
        (im.playerHand, im.shootPoint, im.throwPower) = (new GameObject("Hand").transform, new GameObject("Aim").transform, 4);
        // The shoot point is 1 unit ahead of the hand on +z, so throws go along +z.
        im.shootPoint.position = new Vector3(0, 0, 1);
        panel.SetActive(true);
        im.gameObject.SetActive(true);
        me = new GameObject("Me") { tag = "GameController" };
        me.AddComponent<SphereCollider>();
        Host.Hold(KeyCode.E);
        Host.Frames(1);
    }

    /// <summary>
    /// Extra arguments come in name and value pairs written into private fields, for example
    /// "shopPrice", 50.
    /// </summary>
    static MyItemScript Item(string name, string tag, params object[] fields)
    {
        var go = new GameObject(name) { tag = tag };
        go.AddComponent<Rigidbody>();
        go.AddComponent<SphereCollider>();
        var item = go.AddComponent<MyItemScript>();
        (item.itemName, item.iconImage) = (name, Host.Asset<Sprite>(name));
        for (int i = 0; i < fields.Length; i += 2)
        {
            Host.Set(item, (string)fields[i], fields[i + 1]);
        }
        return item;
    }

    /// <summary>
    /// A shop hat and an ammo item, both flagged to vanish permanently under keys hat1 and ammo1. A
    /// frame is run so that they can check the record at start.
    /// </summary>
    static (MyItemScript, ShopObject) Permanent()
    {
        var hat = Host.Set(new GameObject("Hat").AddComponent<ShopObject>(), "unSpawnPermanently", true);
        Host.Set(hat, "uSPkeycode", "hat1");
        var ammo = Item("Ammo", "Item", "unSpawnPermanently", true, "uSPkeycode", "ammo1");
        Host.Frames(1);
        return (ammo, hat);
    }

    void Pick(Component pickup)
    {
        Host.TriggerStay(pickup.gameObject, me);
        Host.Frames(1);
    }

    /// <summary>
    /// For example, a visible slot with the Fish sprite and the text 2 reads "Fish2".
    /// </summary>
    string Slot(int i) => im.inventoryUI[i] is var u && u.activeSelf ? u.GetComponent<Image>().sprite.name + u.GetComponentsInChildren<TMP_Text>()[0].text : "-";

    [Fact]
    public void Job06_InventoryAndPickups()
    {
        Build();
        Pick(Item("Fish", "Item"));
        Pick(Item("Fish", "Item"));
        Pick(Item("Katana", "Weapon"));
        // Two Fish stack in slot 0 and the Katana takes slot 1.
        Assert.Equal("Fish2 Katana1 -", Slot(0) + " " + Slot(1) + " " + Slot(2));
        Host.Press(KeyCode.Alpha1);
        Assert.Single(im.playerHand.GetComponentsInChildren<MyItemScript>());
        // Each right click throws one Fish out of the hand at throwPower 4 along +z. The second
        // throw empties both the slot and the hand.
        Host.Press(KeyCode.Mouse1);
        Assert.Equal("Fish1", Slot(0));
        Assert.Equal(4f, GameObject.FindGameObjectsWithTag("Item").Last().GetComponent<Rigidbody>().velocity.z, 3);
        Host.Press(KeyCode.Mouse1);
        Assert.Equal("-", Slot(0));
        Assert.Empty(im.playerHand.GetComponentsInChildren<MyItemScript>());
        // Slot 1 holds the Katana, so key 2 shows weapons[0] and a second press hides it.
        Host.Press(KeyCode.Alpha2);
        Assert.True(pp.weapons[0].activeSelf);
        Host.Press(KeyCode.Alpha2);
        Assert.False(pp.weapons[0].activeSelf);
        Pick(Item("Fish", "Item"));
        Assert.Equal("Fish1", Slot(0));
        // Picking up Fish again after the slot was emptied must reuse slot 0 without an exception.
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));

        var bill = new GameObject("Bill").AddComponent<GetMoney>();
        bill.dollarValue = GetMoney.Type.dollar500;
        Pick(bill);
        Assert.Equal(500, data.PlayerMoney);
        var potion = new GameObject("Potion").AddComponent<potion>();
        potion.pp = pp;
        potion.hpUp();
        Host.Frames(1);
        Assert.Equal(100, pp.health);
        // The bill adds 500 money; the potion raises health to 100. Both remove themselves.
        Assert.False(Host.Alive(bill) || Host.Alive(potion));
    }

    [Fact]
    public void ShopChargesOncePerHalfSecondRefusesShortPurseOrFullInventory()
    {
        Build();
        data.PlayerMoney = 80;
        // With 80 money, a price of 50 and a stock of 2, picks in two straight frames charge only
        // once (80 to 30). The pick 25 frames (0.5 s) later is refused because 30 is short, which
        // plays ok then fail.
        var shop = Item("Fish", "Item", "shopObject", true, "shopPrice", 50, "shopStock", 2);
        Pick(shop);
        Pick(shop);
        Host.Frames(25);
        Pick(shop);
        Assert.Equal(30, data.PlayerMoney);
        Assert.Equal("ok fail", string.Join(" ", Host.OneShots(sfx).Select(c => c.name)));
        data.PlayerMoney = 50;
        Pick(shop);
        Assert.Equal("Fish2", Slot(0));
        // The second purchase uses the last of the stock, so the shop item hides itself.
        Assert.False(shop.gameObject.activeSelf);
        for (int i = 0; i < 10; i++)
        {
            // Ten inventory entries fill every slot, so the next purchase is refused: the money
            // stays at 80 and the item stays.
            im.PlayerItemInven["x" + i] = i;
        }
        shop = Item("Fish", "Item", "shopObject", true, "shopPrice", 50, "shopStock", 1);
        data.PlayerMoney = 80;
        Pick(shop);
        Assert.Equal(80, data.PlayerMoney);
        Assert.True(shop.gameObject.activeSelf);
    }
    [Fact]
    public void AmmoMoneyOutfitPickupsAndPermanentOnesAreRecorded()
    {
        Build();
        var (ammo, hat) = Permanent();
        var cash = Item("Cash", "Item");
        var scarf = Item("Scarf", "Item");
        (ammo.itemType, ammo.itemStack, cash.itemType, cash.itemStack, scarf.itemType) = (MyItemScript.Type.Ammo, 30, MyItemScript.Type.Money, 20, MyItemScript.Type.Outfit);
        foreach (Component c in new Component[] { ammo, cash, scarf, hat })
        {
            Pick(c);
        }
        // None of these pickups take a slot; ammo and money go to the record and the scarf to
        // HaveClothes.
        Assert.Equal((30, 20, "-"), (data.PlayerAmmo, data.PlayerMoney, Slot(0)));
        Assert.True(data.HaveClothes["Scarf"]);
        // Permanent pickups are recorded by key in the order they were taken.
        Assert.Equal(new[] { "ammo1", "hat1" }, data.ContentsProgression.Keys);
    }

    [Fact]
    public void ReloadKeepsPermanentPickupsGoneAndRestoresSlots()
    {
        Build(d =>
        {
            // Both progression keys and the Fish stack count are set to 2 by one chained
            // assignment.
            d.ContentsProgression["ammo1"] = d.ContentsProgression["hat1"] = d.PlayerItemStacks["Fish"] = 2;
            d.PlayerInventory["Fish"] = 3;
        });
        var (ammo, hat) = Permanent();
        Assert.False(Host.Alive(ammo) || Host.Alive(hat));
        // Keys already in ContentsProgression remove the permanent pickups at start, and Fish is
        // restored to its saved slot 3 with a count of 2.
        Assert.Equal("Fish2", Slot(3));
    }

    [Fact]
    public void KeyZeroTakesTheTenthSlotInHandAndStowsIt()
    {
        Build();
        // The private prefab dictionary gets a Shell0 to Shell9 entry, so each pickup can later be
        // taken into the hand.
        var prefabs = (Dictionary<string, Transform>)Host.Get(im, "_itemDictionary");
        for (int i = 0; i < 10; i++)
        {
            prefabs.TryAdd("Shell" + i, Item("Shell" + i, "Item").transform);
            Pick(Item("Shell" + i, "Item"));
        }
        // The tenth distinct item sits in slot 9, which key 0 selects; a second press stows it.
        Assert.Equal("Shell91", Slot(9));
        Host.Press(KeyCode.Alpha0);
        Assert.Equal("Shell9", im.playerHand.GetComponentInChildren<MyItemScript>().itemName);
        Host.Press(KeyCode.Alpha0);
        Assert.Empty(im.playerHand.GetComponentsInChildren<MyItemScript>());
    }

    [Fact]
    public void PickupSpins()
    {
        var item = new GameObject("Gem").AddComponent<ItemScript>();
        item.spin = new Vector3(0, 90, 0);
        Host.Frames(50);
        // 50 frames at 90° a second turn the item 90° about y.
        Assert.Equal(90f, item.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void GunAndRevolverKeysSwapWithKatanaAndStow()
    {
        Build();
        foreach (var n in new[] { "Katana", "Gun", "Revolver" })
        {
            Pick(Item(n, "Weapon"));
        }
        var (gun, rev) = (im.weaponList[0], im.weaponList[1]);
        Host.Press(KeyCode.Alpha1);
        Host.Press(KeyCode.Alpha2);
        // Keys 2 and 3 select the Gun and Revolver slots, swapping between them and hiding the
        // Katana; pressing the active key again stows both.
        Assert.True(gun.activeSelf && !rev.activeSelf && !pp.weapons[0].activeSelf);
        Host.Press(KeyCode.Alpha3);
        Assert.True(!gun.activeSelf && rev.activeSelf);
        Host.Press(KeyCode.Alpha3);
        Assert.False(gun.activeSelf || rev.activeSelf);
    }
}
