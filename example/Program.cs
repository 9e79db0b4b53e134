// The start: does the host's part that Unity would do. It builds the objects of the title scene
// "TitleLegecy" and of "Antarctic", wires them as the scenes would, loads the title, clicks New
// Game and plays a few seconds of input, printing what the game's scripts did.
using System;
using System.IO;
using System.Linq;
using DialogueEditor;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// References kept by the builders so Main can read the scripts' state once a scene exists;
    /// BuildTitle and BuildAntarctic assign them afresh each time their scene is built.
    /// </summary>
    static MainMenu menu;
    static PlayerPenguin player;
    static GameObject showBox;
    static GameObject pickup;
    static GameObjectManeger manager;
    static EscMenu escMenu;
    static ItemManager items;

    static void Main()
    {
        Host.Reset();
        // A temporary folder serves as the data path, and any savedData file left from an earlier
        // run is deleted, so this run starts with no save and the file printed after Save is the
        // one this run wrote.
        Host.DataPath = Path.Combine(Path.GetTempPath(), "penguin-example");
        Directory.CreateDirectory(Host.DataPath);
        File.Delete(Path.Combine(Host.DataPath, "savedData"));
        // Each scene name is paired with the builder that makes its objects; "Antarctic" matches
        // the menu.SceneOpening value set in BuildTitle.
        Host.Scene("TitleLegecy", BuildTitle);
        Host.Scene("Antarctic", BuildAntarctic);

        Host.LoadScene("TitleLegecy");
        Host.Frames(1);
        Console.WriteLine($"scene: {Host.ActiveScene}");
        Console.WriteLine($"display options: {string.Join(", ", menu.displayDropdown.options.Select(o => o.text))} (selected {menu.displayDropdown.value})");
        Console.WriteLine($"continue interactable: {menu.loadButton.interactable}");

        Click("New Game");
        Host.Frames(2);
        Console.WriteLine($"scene: {Host.ActiveScene}");
        Console.WriteLine($"player at {player.transform.position}, health {player.health}");

        // W is held for 100 frames, then Shift is added for 50 more, so the second print shows the
        // velocity with both keys down.
        Host.Hold(KeyCode.W);
        Host.Frames(100);
        Console.WriteLine($"holding W: velocity {player.GetComponent<Rigidbody>().velocity}");
        Host.Hold(KeyCode.LeftShift);
        Host.Frames(50);
        Console.WriteLine($"holding W and Shift: velocity {player.GetComponent<Rigidbody>().velocity}");
        Host.Release(KeyCode.W, KeyCode.LeftShift);

        // E is held for one frame first, then the fish is reported as touching the player's Show
        // Box for one more frame while E is still down, and only then is E released.
        Host.Hold(KeyCode.E);
        Host.Frames(1);
        Host.TriggerStay(pickup, showBox);
        Host.Frames(1);
        Host.Release(KeyCode.E);
        // Each stack key is also looked up in PlayerItemInven to print the slot it was given, and
        // Host.Alive tells whether the picked-up fish still exists.
        Console.WriteLine($"picked up: {string.Join(", ", items.PlayerItemStacks.Select(s => $"{s.Key} x{s.Value} in slot {items.PlayerItemInven[s.Key]}"))}; pickup gone: {!Host.Alive(pickup)}");
        Console.WriteLine($"money: {DataManager.instance._playerData.PlayerMoney}");

        Host.Press(KeyCode.Escape);
        Console.WriteLine($"paused: {GameObjectManeger.gameIsPause}, time scale {Time.timeScale}, menu shown {manager.escUI.activeSelf}, cursor {Cursor.lockState}");

        // The Save button's click runs EscMenu.OnClickSave, the listener added in BuildAntarctic;
        // one frame follows before the pause state and the save file are read.
        escMenu.GetComponent<Button>().onClick.Invoke();
        Host.Frames(1);
        string save = Path.Combine(Host.DataPath, "savedData");
        Console.WriteLine($"after Save: paused {GameObjectManeger.gameIsPause}, time scale {Time.timeScale}, cursor {Cursor.lockState}");
        Console.WriteLine($"save file {save}: {File.ReadAllText(save)}");
        foreach (string line in Host.Log)
        {
            Console.WriteLine("log: " + line);
        }
    }

    /// <summary>
    /// Finds the object by name and clicks its Button, so the name must lead to a GameObject
    /// carrying a Button, as New Game does.
    /// </summary>
    static void Click(string button) =>
        GameObject.Find(button).GetComponent<Button>().onClick.Invoke();

    /// <summary>
    /// Creates a child object of parent with the given name and returns the T added to it, so each
    /// UI piece gets its own object under the panel or menu it belongs to.
    /// </summary>
    static T Widget<T>(string name, GameObject parent) where T : Component, new()
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }

    static void BuildTitle()
    {
        // BuildAntarctic creates no DataManager, SteamManager or ConversationManager of its own.
        new GameObject("DataManager").AddComponent<DataManager>();
        new GameObject("SteamManager").AddComponent<SteamManager>();
        new GameObject("ConversationManager").AddComponent<ConversationManager>();

        var go = new GameObject("MainMenu");
        // The menu object stays inactive while its fields are filled, because the scripts' Awake
        // and OnEnable run when an object becomes active; go.SetActive(true) at the end lets
        // MainMenu find every field already set.
        go.SetActive(false);
        menu = go.AddComponent<MainMenu>();
        menu.MainObj = new GameObject("Main");
        menu.OptionObj = new GameObject("Options");
        menu.ControlObj = new GameObject("Controls");
        menu.OptionObj.SetActive(false);
        menu.ControlObj.SetActive(false);
        menu.SceneOpening = "Antarctic";
        menu.fullscreenBtn = Widget<Toggle>("Full Screen", menu.OptionObj);
        menu.displayDropdown = Widget<TMP_Dropdown>("Display", menu.OptionObj);
        menu.languageDropdown = Widget<TMP_Dropdown>("Language", menu.OptionObj);
        menu.bgmSlider = Widget<Slider>("BGM", menu.OptionObj);
        menu.sfxSlider = Widget<Slider>("SFX", menu.OptionObj);
        menu.mixer = Host.Asset<AudioMixer>("Mixer");
        menu.loadButton = Widget<Button>("Continue", menu.MainObj);
        // Continue is kept in loadButton as well as wired, so Main can print whether it is
        // interactable.
        menu.loadButton.onClick.AddListener(menu.OnClickLoad);
        Widget<Button>("New Game", menu.MainObj).onClick.AddListener(menu.OnClickNewGame);
        Widget<Button>("Options", menu.MainObj).onClick.AddListener(menu.OnClickOption);
        Widget<Button>("Quit", menu.MainObj).onClick.AddListener(menu.OnclickQuit);
        Widget<Button>("Apply", menu.OptionObj).onClick.AddListener(menu.OnClickOptionApply);
        Widget<Button>("Back", menu.OptionObj).onClick.AddListener(menu.OnClickOptionBack);
        Widget<Button>("Controls", menu.OptionObj).onClick.AddListener(menu.OnClickControl);
        Widget<Button>("Controls Back", menu.ControlObj).onClick.AddListener(menu.OnClickControlBack);
        go.SetActive(true);
    }

    static void BuildAntarctic()
    {
        // Camera and penguin are built inactive and switched on in the loop at the end, once every
        // reference between them is in place.
        var cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
        cameraObject.SetActive(false);
        cameraObject.AddComponent<Camera>();
        var cameraMovement = cameraObject.AddComponent<CameraMovement>();

        var body = new GameObject("Penguin") { tag = "Player" };
        body.SetActive(false);
        body.AddComponent<Rigidbody>();
        body.AddComponent<CapsuleCollider>();
        body.AddComponent<AudioSource>();
        player = body.AddComponent<PlayerPenguin>();
        player.anim = body.AddComponent<Animation>();
        player.health = player.maxHealth = 1000;
        player.moveSpeed = 5;
        player.runSpeed = 10;
        player.footSteps = new[] { Host.Asset<AudioClip>("step") };
        player.hitParticle = new GameObject("Hit Particle");
        player.hitParticle.transform.SetParent(body.transform);
        // Katana, Staff and Bat are made alike: each is a tagged child of the penguin whose
        // PenguinWeapon uses a BoxCollider on the same object as its melee area.
        player.weapons = new[] { "Katana", "Staff", "Bat" }.Select(n =>
        {
            var weapon = new GameObject(n) { tag = "Weapon" };
            weapon.transform.SetParent(body.transform);
            weapon.AddComponent<AudioSource>();
            var penguinWeapon = weapon.AddComponent<PenguinWeapon>();
            penguinWeapon.meleeArea = weapon.AddComponent<BoxCollider>();
            penguinWeapon.attackSpeed = 0.5f;
            return weapon;
        }).ToArray();
        // The Show Box is a collider on a child of the penguin; Main reports the fish touching it
        // to stand for the player reaching the fish.
        showBox = new GameObject("Show Box") { tag = "GameController" };
        showBox.AddComponent<BoxCollider>();
        showBox.transform.SetParent(body.transform);
        cameraMovement.objectTofollow = body.transform;

        var hand = new GameObject("Hand");
        hand.transform.SetParent(body.transform);
        var guns = new[] { new GameObject("Gun"), new GameObject("Revolver") }.ToList();
        guns.ForEach(g => { g.transform.SetParent(hand.transform); g.SetActive(false); });

        var ui = new GameObject("Canvas");
        var tooltip = Widget<TMP_Text>("Tooltip", ui).gameObject;
        var hpUi = Widget<PlayerHPUI>("HP", ui);
        // The HP panel is inactive while its fields are set and is switched on with the other
        // scene objects at the end.
        hpUi.gameObject.SetActive(false);
        hpUi.py = body;
        hpUi.hpBar = Widget<Slider>("HP Bar", hpUi.gameObject);
        hpUi.moneyText = Widget<TMP_Text>("Money", hpUi.gameObject);
        hpUi.ammoText = Widget<TMP_Text>("Ammo", hpUi.gameObject);

        var panel = new GameObject("Inventory Panel");
        panel.transform.SetParent(ui.transform);
        panel.AddComponent<RectTransform>();
        // Ten slots, each an Image with a Count text child, start hidden and become ItemManager's
        // inventoryUI.
        var slots = Enumerable.Range(0, 10).Select(i =>
        {
            var slot = Widget<Image>("Slot " + i, panel).gameObject;
            Widget<TMP_Text>("Count", slot);
            slot.SetActive(false);
            return slot;
        }).ToArray();

        var managerObject = new GameObject("GameObjectManeger");
        managerObject.SetActive(false);
        manager = managerObject.AddComponent<GameObjectManeger>();
        manager.player = body;
        manager.playerUI = hpUi.gameObject;
        manager.GameOverUI = Widget<GameOverMenu>("Game Over", ui).gameObject;
        manager.GameOverUI.GetComponent<GameOverMenu>().loadButton = manager.GameOverUI.AddComponent<Button>();
        manager.GameOverUI.SetActive(false);
        manager.escUI = new GameObject("Pause Menu");
        manager.escUI.transform.SetParent(ui.transform);
        manager.optObj = Widget<Transform>("Options", manager.escUI).gameObject;
        manager.conObj = Widget<Transform>("Controls", manager.escUI).gameObject;
        manager.audioMixer = Host.Asset<AudioMixer>("Mixer");
        // The Save button's object also carries the EscMenu, so GetComponent<Button> on the
        // EscMenu finds this button to wire OnClickSave to, and Main clicks it the same way.
        escMenu = Widget<Button>("Save", manager.escUI).gameObject.AddComponent<EscMenu>();
        escMenu.gameObjManeger = manager;
        escMenu.OptionObj = manager.optObj;
        escMenu.loadButton = Widget<Button>("Load", manager.escUI);
        escMenu.GetComponent<Button>().onClick.AddListener(escMenu.OnClickSave);
        manager.escUI.SetActive(false);

        var itemObject = new GameObject("ItemManager");
        itemObject.SetActive(false);
        items = itemObject.AddComponent<ItemManager>();
        items.inventoryPanel = panel.AddComponent<InventoryPanel>();
        items.inventoryUI = slots;
        items.playerHand = hand.transform;
        items.shootPoint = cameraObject.transform;
        items.weaponList = guns;

        // The prefab fish is switched off after it is made, so it sits in the scene as an inactive
        // template in itemPrefab, while pickup is a second, active fish placed apart.
        var fishPrefab = Fish("Fish Prefab");
        fishPrefab.SetActive(false);
        items.itemPrefab = new() { fishPrefab.transform };
        pickup = Fish("Fish");
        pickup.transform.position = new Vector3(224f, 10f, -110f);

        var holder = new GameObject("StaticInfoholder");
        holder.SetActive(false);
        var info = holder.AddComponent<StaticInfoholder>();
        // Host.Set gives named fields of StaticInfoholder their values, such as the tooltip
        // object, the player's transform, its camera script, the shop sounds and the manager
        // object, while the holder is still inactive.
        Host.Set(info, "tTextGameObject", tooltip);
        Host.Set(info, "playerCharacterTransform", body.transform);
        Host.Set(info, "PlayerCameraMovement", cameraMovement);
        Host.Set(info, "shopSFXSerialize", holder.AddComponent<AudioSource>());
        Host.Set(info, "shopSFXclipsSerialize", new[] { Host.Asset<AudioClip>("buy"), Host.Asset<AudioClip>("fail") });
        Host.Set(info, "GameObjectManegerSerialize", managerObject);

        // The inactive objects are switched on in this order, holder first and ItemManager last,
        // so their scripts wake in that order with every reference already assigned.
        foreach (var go in new[] { holder, cameraObject, body, hpUi.gameObject, managerObject, itemObject })
        {
            go.SetActive(true);
        }
    }

    /// <summary>
    /// Makes an Item-tagged fish with a collider, a body and a MyItemScript named Fish; the object
    /// is inactive while itemName and the icon are set and becomes active before it is returned.
    /// </summary>
    static GameObject Fish(string name)
    {
        var fish = new GameObject(name) { tag = "Item" };
        fish.SetActive(false);
        fish.AddComponent<BoxCollider>();
        fish.AddComponent<Rigidbody>();
        var script = fish.AddComponent<MyItemScript>();
        script.itemName = "Fish";
        script.iconImage = Host.Asset<Sprite>("fish icon");
        fish.SetActive(true);
        return fish;
    }
}
