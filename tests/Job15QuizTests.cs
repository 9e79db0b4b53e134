/*
 * Runs the talking penguin's item quiz from start to finish. Build sets up the shared managers,
 * the penguin and a quiz trigger. Throw turns the quiz on and drops a named item into that
 * trigger. The talk component and the penguin hold the same conversation arrays, so the tests
 * compare the active conversation by reference with kr or en entries. The tests check which
 * conversation starts, that thrown items are destroyed, and when the achievement and the save file
 * appear.
 */
using System.IO;
using DialogueEditor;
using StandIn;
using UnityEngine;
using Xunit;

public class Job15QuizTests : Scene
{
    NPCConversation[] kr, en;
    EducatedPenguin edp;
    GameObject quiz;

    static NPCConversation C() => new GameObject("c").AddComponent<NPCConversation>();

    void Build()
    {
        kr = new[] { C(), C(), C() };
        en = new[] { C(), C(), C() };
        // The manager object stays inactive until every component and the private StaticInfoholder
        // fields are set, so its startup code sees a complete setup.
        var g = Inactive("game");
        g.AddComponent<DataManager>();
        g.AddComponent<ItemManager>().itemPrefab = new();
        g.AddComponent<SteamManager>();
        g.AddComponent<ConversationManager>();
        var p = Inactive("player");
        p.AddComponent<PlayerPenguin>();
        p.AddComponent<GameObjectManeger>();
        var s = g.AddComponent<StaticInfoholder>();
        Host.Set(s, "playerCharacterTransform", p.transform);
        Host.Set(s, "PlayerCameraMovement", p.AddComponent<CameraMovement>());
        Host.Set(s, "GameObjectManegerSerialize", p);
        g.SetActive(true);
        var go = Inactive("edp");
        var t = go.AddComponent<PressEtoTalk>();
        t.NPCName = "Edu";
        t.conversationsKR = kr;
        t.conversationsEN = en;
        edp = go.AddComponent<EducatedPenguin>();
        edp.conversationsKR = kr;
        edp.conversationsEN = en;
        quiz = Inactive("quiz");
        var q = quiz.AddComponent<EducatedPenguinQuiz>();
        // The correct answers in order: Fish first, then Shell.
        q.answersItemName = new[] { "Fish", "Shell" };
        Host.Set(q, "edp", edp);
        // The penguin and the quiz refer to each other through private fields, which are set by
        // name.
        Host.Set(edp, "trigger", quiz);
        go.SetActive(true);
        Host.Frames(1);
    }

    GameObject Throw(string name)
    {
        var g = Inactive(name, "Item");
        g.AddComponent<BoxCollider>();
        g.AddComponent<MyItemScript>().itemName = name;
        // QuizOn runs before every trigger, so the quiz is armed again for each throw.
        edp.QuizOn();
        Host.TriggerEnter(quiz, g);
        Host.Frames(1);
        return g;
    }

    /// <summary>
    /// True once the progress file exists under dataPath.
    /// </summary>
    bool Saved => File.Exists(Path.Combine(dataPath, "savedData"));

    [Fact]
    public void Job15_QuizPenguin()
    {
        Build();
        var fish = Throw("Fish");
        Assert.Same(kr[1], Host.ActiveConversation);
        Assert.False(Host.Alive(fish));
        // After only the first correct item, neither the achievement nor the save file exists yet.
        Assert.False(Host.Achieved("PenguinQuiz") || Saved);
        Throw("Shell");
        Assert.Same(kr[2], Host.ActiveConversation);
        Assert.True(Host.Achieved("PenguinQuiz") && Saved);
    }

    [Fact]
    public void WrongItemRestartsFirstConversation()
    {
        Build();
        // With LanguageOption 0 the en array is used, so en[0] is expected below, where the first
        // test saw kr entries.
        DataManager.instance._playerData.LanguageOption = 0;
        Throw("Fish");
        var rock = Throw("Rock");
        Assert.Same(en[0], Host.ActiveConversation);
        Assert.False(Host.Alive(rock));
        // A wrong item restarts the first conversation but keeps the progress of 1 recorded by the
        // earlier Fish.
        Assert.Equal(1, DataManager.instance._playerData.ContentsProgression["PenguinQuiz"]);
    }
}
