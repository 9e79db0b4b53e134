/*
 * These tests cover talking to an NPC, the language choice of conversation, closet clothing, a
 * talk achievement and NPC idle motion. Build assembles a player with a Penguin/Body child chain,
 * a following camera, a GameObjectManeger, a StaticInfoholder that points at all three, and a Seal
 * NPC with two English and two Korean conversations. It then activates these objects together and
 * runs one frame. Talk holds E through a frame, reports a trigger stay from the given object and
 * releases E, so the NPC sees E held while something stands in its trigger.
 */
using System.IO;
using DialogueEditor;
using StandIn;
using UnityEngine;
using Xunit;

public class Job09TalkTests : Scene
{
    PlayerData data;
    PlayerPenguin player;
    CameraMovement cam;
    GameObjectManeger gom;
    PressEtoTalk npc;

    void Build()
    {
        var dm = new GameObject("dm").AddComponent<DataManager>();
        data = dm._playerData;
        // In the tests below, language 0 picks conversationsEN and language 1 picks
        // conversationsKR.
        data.LanguageOption = 0;
        var im = new GameObject("im").AddComponent<ItemManager>();
        im.itemPrefab = new();
        dm.itemManager = im;
        new GameObject("cm").AddComponent<ConversationManager>();
        var p = Inactive("player", "GameController");
        p.AddComponent<Rigidbody>();
        p.AddComponent<CapsuleCollider>();
        player = p.AddComponent<PlayerPenguin>();
        player.anim = p.AddComponent<Animation>();
        player.debugMode = true;
        player.health = 100;
        player.weapons = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            player.weapons[i] = new GameObject("w").AddComponent<PenguinWeapon>().gameObject;
        }
        // The closet test looks up this Penguin/Body chain by name, because outfits hide and show
        // Body.
        var body = new GameObject("Penguin").transform;
        body.SetParent(p.transform);
        new GameObject("Body").transform.SetParent(body);
        var c = Inactive("cam", "MainCamera");
        c.AddComponent<Camera>();
        cam = c.AddComponent<CameraMovement>();
        cam.objectTofollow = p.transform;
        var g = Inactive("gom");
        gom = g.AddComponent<GameObjectManeger>();
        gom.player = p;
        // Fields are written by name while the holder is inactive, so they are set before it
        // wakes.
        var si = Inactive("si").AddComponent<StaticInfoholder>();
        Host.Set(si, "playerCharacterTransform", p.transform);
        Host.Set(si, "PlayerCameraMovement", cam);
        Host.Set(si, "GameObjectManegerSerialize", g);
        si.gameObject.SetActive(true);
        var n = Inactive("seal");
        npc = n.AddComponent<PressEtoTalk>();
        npc.NPCName = "Seal";
        npc.conversationsEN = new[] { Conv(), Conv() };
        npc.conversationsKR = new[] { Conv(), Conv() };
        n.AddComponent<DeleteDialog>();
        foreach (var go in new[] { c, p, g, n })
        {
            go.SetActive(true);
        }
        // One frame lets the newly activated components finish starting up before the tests act.
        Host.Frames(1);
    }

    static NPCConversation Conv() => new GameObject("conv").AddComponent<NPCConversation>();

    void Talk(GameObject who)
    {
        Host.Hold(KeyCode.E);
        Host.Frames(1);
        Host.TriggerStay(npc.gameObject, who);
        Host.Release(KeyCode.E);
    }

    [Fact]
    public void Job09_TalkingAndCloset()
    {
        Build();
        Talk(player.gameObject);
        Assert.Equal(npc.conversationsEN[0], Host.ActiveConversation);
        // While talking, player control and camera movement are off, talkOn is set and the cursor
        // is shown; ending the conversation restores them and locks the cursor.
        Assert.False(player.enabled || cam.enabled);
        Assert.True(gom.talkOn && Cursor.visible);
        npc.NextConversation();
        npc.EndConversation();
        Assert.True(player.enabled && cam.enabled);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(gom.talkOn);
        data.LanguageOption = 1;
        // After NextConversation in the first talk, the Korean talk opens conversationsKR[1].
        Talk(player.gameObject);
        Assert.Equal(npc.conversationsKR[1], Host.ActiveConversation);
        // Worked: ConversationChange(5) stores 5 and PreviousConversation steps it back to 4.
        npc.ConversationChange(5);
        npc.PreviousConversation();
        Assert.Equal(4, data.NPCConvProgression["Seal"]);

        // Quiz progress 1 and an owned Cap are what the fishing check and CheckClothes turn into
        // the Fish and Cap variables.
        data.ContentsProgression["PenguinQuiz"] = 1;
        data.HaveClothes["Cap"] = true;
        var closet = new GameObject("closet").AddComponent<ClosetSystem>();
        new GameObject("f").AddComponent<FishingPenguin>().check();
        closet.CheckClothes();
        Assert.Equal(true, Host.Variable("Fish"));
        Assert.Equal(true, Host.Variable("Cap"));

        var hats = new[] { new GameObject("h0"), new GameObject("h1") };
        var outfits = new[] { new GameObject("o0"), new GameObject("o1") };
        Host.Set(closet, "Hats", hats);
        Host.Set(closet, "Outfits", outfits);
        var body = player.transform.Find("Penguin").Find("Body").gameObject;
        // WearingHat(i) shows only hat i and −1 hides all hats; WearingOutfits(i) swaps Body for
        // outfit i, and −1 brings Body back.
        closet.WearingHat(1);
        Assert.Equal((false, true), (hats[0].activeSelf, hats[1].activeSelf));
        closet.WearingHat(-1);
        Assert.False(hats[1].activeSelf);
        closet.WearingOutfits(0);
        Assert.False(body.activeSelf);
        Assert.True(outfits[0].activeSelf);
        closet.WearingOutfits(-1);
        Assert.True(body.activeSelf);
        Assert.False(outfits[0].activeSelf);
    }

    [Fact]
    public void TalkNeedsPlayerTagAndStartsOnce()
    {
        Build();
        // A stay with E not held starts nothing, and neither does a Talk from an object that is
        // not the player.
        Host.TriggerStay(npc.gameObject, player.gameObject);
        Talk(new GameObject("o").AddComponent<BoxCollider>().gameObject);
        Assert.Null(Host.ActiveConversation);
        Talk(player.gameObject);
        npc.NextConversation();
        // A second Talk while a conversation runs leaves the first one in place.
        Talk(player.gameObject);
        Assert.Equal(npc.conversationsEN[0], Host.ActiveConversation);
        npc.EndConversation();
        // Even after ending and calling destory on DeleteDialog, talking again opens
        // conversationsEN[0].
        npc.GetComponent<DeleteDialog>().destory();
        Talk(player.gameObject);
        Assert.Equal(npc.conversationsEN[0], Host.ActiveConversation);
    }

    [Fact]
    public void PartyAchievementOnceAndSaved()
    {
        Build();
        new GameObject("steam").AddComponent<SteamManager>();
        Host.Frames(1);
        var t = new GameObject("t").AddComponent<TalkAchievement>();
        // The first call unlocks the achievement and writes its name into savedData; after the
        // file is deleted, a second call writes nothing.
        t.AirconPartyAC();
        Assert.True(Host.Achieved("Airconditioner party"));
        Assert.Contains("Airconditioner party", File.ReadAllText(dataPath + "/savedData"));
        File.Delete(dataPath + "/savedData");
        t.AirconPartyAC();
        Assert.False(File.Exists(dataPath + "/savedData"));
    }

    [Fact]
    public void NpcIdleDanceSetAndReset()
    {
        var n = Inactive("npc");
        var anim = n.AddComponent<Animator>();
        // The idle type is set before activation so it is known when the NPC starts; the frame
        // then sets IdleDance2, and IdleReset clears it.
        n.AddComponent<NpcTalkMotion>().IdleMotion = NpcTalkMotion.Type.dance2;
        n.SetActive(true);
        Host.Frames(1);
        Assert.Equal(true, Host.Param(anim, "IdleDance2"));
        n.GetComponent<NpcTalkMotion>().IdleReset();
        Assert.Equal(false, Host.Param(anim, "IdleDance2"));
    }
}
