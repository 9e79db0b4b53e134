/*
 * Covers the elder's air conditioner and ice-shelf flow, the ending, cutscenes, credits, the
 * ending terrain swap, the flash effect and the shelf master's checks. The constructor builds the
 * managers and the player for each test instance. It also points ItemManager and PlayerData at the
 * same dictionaries, so an item change made through either one is seen by both. Every test starts
 * with 7 air conditioners and 25 ice cubes. Cut builds a cutscene whose KR lines are the EN lines
 * in upper case, so the text shown reveals which language was chosen.
 */
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Job18EndingTests : Scene
{
    DataManager dm;
    PlayerPenguin pp;
    CameraMovement cm;
    /// <summary>
    /// Field initializers run before the constructor, so ui and end exist when the constructor
    /// wires them.
    /// </summary>
    GameObject ui = new GameObject("ui"), end = Inactive("end");
    PlayerData D => dm._playerData;
    const string A = "Air Conditioner";

    public Job18EndingTests()
    {
        var d = new GameObject("dm");
        dm = d.AddComponent<DataManager>();
        ui.AddComponent<Image>();
        var im = d.AddComponent<ItemManager>();
        im.itemPrefab = new();
        ui.AddComponent<TextMeshProUGUI>();
        im.inventoryUI = new[] { ui };
        pp = Inactive("p").AddComponent<PlayerPenguin>();
        (cm = new GameObject("cam").AddComponent<CameraMovement>()).objectTofollow = pp.transform;
        StaticInfoholder.PlayerTransform = pp.transform;
        StaticInfoholder.PlayerCM = cm;
        (StaticInfoholder.GameObjectManeger = Inactive("gm")).AddComponent<GameObjectManeger>();
        new GameObject("cv").AddComponent<DialogueEditor.ConversationManager>();
        new GameObject("st").AddComponent<SteamManager>();
        Host.Frames(1);
        // Both dictionaries are replaced after the first frame, so every later step works on these
        // shared instances.
        im.PlayerItemStacks = D.PlayerItemStacks = new() { [A] = 7, ["IceCube"] = 25 };
        im.PlayerItemInven = D.PlayerInventory = new() { [A] = 0, ["IceCube"] = 0 };
    }

    [Fact]
    public void Job18_AirconShelvesAndEnding()
    {
        var m = new GameObject("m").AddComponent<IceShelfsManager>();
        m.ISI = new IceShelfInfo[3];
        // Three shelves of five slots each: i / 5 picks the shelf and i % 5 the slot, so i = 7 is
        // shelf 1, slot 2. The ??= operator creates each shelf and each array on first use.
        for (int i = 0; i < 15; i++)
        {
            m.ISI[i / 5] ??= Inactive("shelf").AddComponent<IceShelfInfo>();
            (m.ISI[i / 5].Aircons ??= new GameObject[5])[i % 5] = Inactive("a");
        }
        var e = new GameObject("e");
        e.AddComponent<PressEtoTalk>().NPCName = "Elder";
        var elder = e.AddComponent<ElderPenguin>();
        var master = e.AddComponent<IceShelfMaster>();
        Host.Set(elder, "_iceShelfsManager", m);
        Host.Set(master, "_iceShelfsManager", m);
        Host.Set(elder, "Ending", end);
        Host.Frames(1);

        elder.CheckAircon();
        // Seven are owned, but only five slots are free.
        Assert.Equal((7, 5), ((int)Host.Variable("AirCon"), m.RemainSpace));
        elder.SubmitAirconditioner();
        // The first submission fills shelf 0 up to slot 4 and leaves 2 air conditioners.
        Assert.True(m.ISI[0].Aircons[4].activeSelf);
        for (int i = 0; i < 3; i++)
        {
            master.MakeIceShelf();
        }
        // Three MakeIceShelf calls leave IceShelf progress at 3, cubes down from 25 to 5, and 10
        // free slots.
        Assert.Equal((2, 3, 5, 10), (D.PlayerItemStacks[A], D.ContentsProgression["IceShelf"], D.PlayerItemStacks["IceCube"], m.RemainSpace));
        elder.SubmitAirconditioner();
        Assert.Equal((false, 7), (D.PlayerItemStacks.ContainsKey(A), D.ContentsProgression[A]));
        // Seven are placed in all, 5 on shelf 0 and 2 on shelf 1, so shelf 1 slot 1 is on and slot
        // 2 is off; shelf 2 is shown.
        Assert.True(m.ISI[2].gameObject.activeSelf && m.ISI[1].Aircons[1].activeSelf && !m.ISI[1].Aircons[2].activeSelf);

        // The first check runs below the threshold. After progress is set to 30 it is called
        // twice, yet the ending appears only after a 51-frame delay, with conversation progress 1.
        elder.EndingChecker();
        D.ContentsProgression[A] = 30;
        elder.EndingChecker();
        elder.EndingChecker();
        Assert.False(end.activeSelf);
        Host.Frames(51);
        Assert.True(end.activeSelf && Host.Achieved("Ending"));
        Assert.Equal(1, D.NPCConvProgression["Elder"]);
    }

    CutsceneControl Cut(params string[] lines)
    {
        var c = Inactive("cut").AddComponent<CutsceneControl>();
        c.characterController = pp;
        c.UIcanvas = ui;
        c.Black = ui.GetComponent<Image>();
        c.FadeTime = 1;
        c.dialoguesEN = lines;
        c.dialoguesKR = System.Array.ConvertAll(lines, x => x.ToUpper());
        c.text = new GameObject("t").AddComponent<TextMeshProUGUI>();
        c.text.transform.SetParent(new GameObject("box").transform);
        // An empty event order by default; the tests overwrite it when they need one.
        c.eventOrder = new int[0];
        c.eCamMove = Inactive("ecam").AddComponent<EventsceneCameraMove>();
        return c;
    }

    [Fact]
    public void CutscenesCreditsAndEndingTerrain()
    {
        D.LanguageOption = 0;
        var c = Cut("a", "b", "c");
        var ec = c.eCamMove;
        var a = new GameObject("a").transform;
        var b = new GameObject("b").transform;
        b.position = Vector3.right * 10;
        // Camera event 0 moves from a to b, and event 1 moves from b at x 10 back to a at x 0.
        ec.startPositions = new[] { a, b };
        ec.targetPositions = new[] { b, a };
        ec.eventNum = 0;
        ec.moveSpeed = 0.5f;
        c.UseCutsceneCam = c.UseVoice = true;
        c.eCamOrders = new[] { 0, 2 };
        c.eventOrder = new[] { 1 };
        c.eventsObjects = new[] { null, Inactive("ev"), null };
        c.voiceClips = new[] { null, null, Host.Asset<AudioClip>("v2") };
        c.audioSource = ui.AddComponent<AudioSource>();
        ec.gameObject.SetActive(true);
        c.gameObject.SetActive(true);
        Host.Frames(60);

        // While the cutscene runs, the player, the follow camera and the UI are disabled. After 60
        // frames the camera has reached b at x 10.
        Assert.False(pp.enabled || cm.enabled || ui.activeSelf);
        Assert.Equal(10f, ec.transform.position.x);
        c.textChange();
        Assert.True(c.eventsObjects[1].activeSelf);
        c.textChange();
        Host.Frames(1);
        Assert.Equal(("c", "v2", 5f), (c.text.text, c.audioSource.clip.name, ec.transform.position.x));
        c.textChange();
        // Moving past the last line restores the player, the camera and the UI, and hides the
        // cursor.
        Assert.True(pp.enabled && cm.enabled && ui.activeSelf);
        Assert.False(c.gameObject.activeSelf || ec.gameObject.activeSelf || Cursor.visible);

        // LanguageOption 1 selects the upper-case lines, so "a" shows as "A".
        D.LanguageOption = 1;
        c = Cut("a");
        c.EndingEvent = true;
        end.SetActive(true);
        var cr = c.EndingCredit = Inactive("credit");
        var rt = cr.AddComponent<RectTransform>();
        var credit = cr.AddComponent<EndingCredit>();
        credit.csc = c;
        credit.EndingObj = cr;
        cr.AddComponent<EndingEnd>().Ending = end;
        c.eCamMove.gameObject.SetActive(true);
        c.gameObject.SetActive(true);
        Host.Frames(1);
        Assert.Equal("A", c.text.text);
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
        c.textChange();
        Assert.False(c.gameObject.activeSelf || pp.enabled);
        // After 510 frames the credit rect sits at y 1350, the credit and ending objects are off,
        // and the player is restored.
        Host.Frames(510);
        Assert.Equal(1350f, rt.anchoredPosition.y);
        Assert.True(!cr.activeSelf && !end.activeSelf && pp.enabled && cm.enabled && ui.activeSelf && Host.Achieved("Ending"));

        var t = Inactive("terrain").AddComponent<EndingTerrain>();
        t.original = ui;
        t.Ending = end;
        t.gameObject.SetActive(true);
        Host.Frames(1);
        // Enabling the terrain shows the ending object and hides the original.
        Assert.True(end.activeSelf && !ui.activeSelf);
    }

    [Fact]
    public void FlashWhitensSwapsTerrainsAndFadesOutOver4s()
    {
        var f = Inactive("flash").AddComponent<Flash>();
        var img = f.gameObject.AddComponent<Image>();
        (f.EndingTerrain, f.OriginalTerrain) = (end, ui);
        f.gameObject.SetActive(true);
        // The image is fully white after 50 frames but the terrains swap only 14 frames later.
        // Alpha is near 0.5 after 111 more frames, and the object disables itself after 102 more.
        Host.Frames(50);
        Assert.Equal(1f, img.color.a, 2);
        Assert.False(end.activeSelf);
        Host.Frames(14);
        Assert.True(end.activeSelf && !ui.activeSelf);
        Host.Frames(111);
        Assert.Equal(0.5f, img.color.a, 1);
        Host.Frames(102);
        Assert.False(f.gameObject.activeSelf);
    }

    [Fact]
    public void CheckFeedsDialogueAndSuitIsGivenOnce()
    {
        var m = new GameObject("m").AddComponent<IceShelfMaster>();
        m.Check();
        // Check publishes the cube count of 25. IceShelves and IceSuit stay unset until shelves
        // are made and the suit is given.
        Assert.Equal((25, null, null), (Host.Variable("Ice"), Host.Variable("IceShelves"), Host.Variable("IceSuit")));
        m.GiveSuit();
        D.ContentsProgression["IceShelf"] = 2;
        m.Check();
        Assert.Equal((2, true), (Host.Variable("IceShelves"), Host.Variable("IceSuit")));
        var save = System.IO.Path.Combine(dataPath, "savedData");
        Assert.True(Host.Achieved("IceShelf") && System.IO.File.Exists(save));
        System.IO.File.Delete(save);
        // With the save file deleted, a second GiveSuit writes no file, which shows the suit is
        // handed out only once.
        m.GiveSuit();
        Assert.False(System.IO.File.Exists(save));
    }
}
