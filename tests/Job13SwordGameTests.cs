using DialogueEditor;
using StandIn;
using UnityEngine;
using Xunit;

public class Job13SwordGameTests : Scene
{
    static GameObject Go(string name, float x = 0, bool on = false, string tag = "Untagged")
    {
        var g = Inactive(name, tag);
        g.transform.position = new Vector3(x, 1, 0);
        g.SetActive(on);
        return g;
    }

    static GameObject Note(bool on)
    {
        var n = Go("note");
        n.AddComponent<Rigidbody>();
        n.AddComponent<AudioSource>();
        n.AddComponent<BoxCollider>();
        var m = Host.Asset<Mesh>("box");
        var v = new Vector3[8];
        for (int i = 0; i < 8; i++)
        {
            v[i] = new Vector3((i & 1) - .5f, (i >> 1 & 1) - .5f, (i >> 2) - .5f);
        }
        m.vertices = v;
        m.SetTriangles(new[] { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6, 0, 1, 4, 1, 5, 4, 2, 6, 3, 3, 6, 7, 0, 4, 2, 2, 4, 6, 1, 3, 5, 3, 7, 5 }, 0);
        n.AddComponent<MeshFilter>().mesh = m;
        n.AddComponent<MeshRenderer>().material = Host.Asset<Material>("body");
        n.AddComponent<MeshCutCube>()._materials = new[] { Host.Asset<Material>("c0"), Host.Asset<Material>("c1") };
        n.AddComponent<NoteClear>();
        n.SetActive(on);
        return n;
    }

    static GameObject Sword()
    {
        var s = Go("sword", 1, false, "Weapon");
        s.AddComponent<BoxCollider>();
        s.AddComponent<PenguinWeapon>();
        return s;
    }

    [Fact]
    public void Job13_SwordRhythmGame()
    {
        SwordGameNote.swordGameScoreCheck = 0;
        Time.fixedDeltaTime = 1;
        DataManager.instance = null;
        new GameObject("cm").AddComponent<ConversationManager>();
        new GameObject("dm").AddComponent<DataManager>()._playerData.PlayerMoney = 150000;
        var sword = Sword();
        var player = Go("player");
        player.AddComponent<PlayerPenguin>().weapons = new[] { sword };
        var im = Go("gm").AddComponent<ItemManager>();
        var game = Go("game");
        var prefab = Note(true);
        prefab.transform.SetParent(Go("prefabs").transform);
        var master = Go("master");
        var sg = master.AddComponent<SwordGame>();
        var sm = Go("sm");
        sm.AddComponent<Rigidbody>();
        sm.AddComponent<AudioSource>();
        Go("anim", 0, true).AddComponent<Animation>().transform.SetParent(sm.transform);
        var n = sm.AddComponent<SwordGameNote>();
        (n.swordGame, n.notes, n.notePos, n.smPos, n.player, n.gameManager, n.camera) =
            (game, new[] { prefab, prefab }, Go("np", 5).transform, Go("smPos", 9).transform, player, im.gameObject, Go("cam"));
        (n.swordGameUI, n.successOrFailed, n.smResetPos, n.swordMasterPenguin, n.trailEffects, n.scoreText, n.clearText) =
            (Go("ui"), new[] { Go("ok"), Go("fail") }, Go("reset", 7).transform, master, new[] { Go("t0"), Go("t1") }, Go("st").AddComponent<TMPro.TMP_Text>(), Go("ct"));
        var katana = Go("katana");
        Host.Set(n, "katana", katana);
        (sg.player, sg.camera, sg.swordGamePos, sg.swordGame, sg.swgsm, sg.gameManager) = (player, n.camera, Go("pos", 3).transform, game, sm, im.gameObject);
        master.SetActive(true);
        sm.SetActive(true);
        sg.haveMoney();
        sg.payMoney();
        Assert.Equal(150000, Host.Variable("haveMoney"));
        Assert.Equal(50000, DataManager.instance._playerData.PlayerMoney);
        sg.StartSwordGame();
        Assert.Equal(3f, player.transform.position.x);
        Assert.True(sword.activeSelf && game.activeSelf && !im.enabled);
        Host.Frames(5, 1);
        Assert.True(game.GetComponentsInChildren<MeshCutCube>()[0].transform.position.x > 5);
        for (int s = 5; s < 146; s++)
        {
            foreach (var note in game.GetComponentsInChildren<MeshCutCube>())
            {
                Host.TriggerEnter(note.gameObject, sword);
            }
            Host.Frames(1, 1);
        }
        Assert.True(n.successOrFailed[0].activeSelf && !n.successOrFailed[1].activeSelf);
        sg.RhytmClearCheck();
        Host.Frames(5, 1);
        Assert.Equal(0, SwordGameNote.swordGameScoreCheck);
        Assert.True(!game.activeSelf && !sword.activeSelf && im.enabled && katana.activeSelf);
        Assert.Equal(9f, player.transform.position.x);
        sg.StartSwordGame();
        Host.Frames(1, 1);
        Host.Frames(1, 145);
        Assert.True(n.successOrFailed[1].activeSelf && !n.successOrFailed[0].activeSelf);
        Assert.Equal(true, Host.Variable("rhytmClear"));
        System.IO.File.WriteAllLines("/tmp/h4log.txt", Host.Log);
    }

    [Fact]
    public void WeaponCutsANoteOnceIntoTwoPieces()
    {
        SwordGameNote.swordGameScoreCheck = 0;
        var note = Note(true);
        var sword = Sword();
        var stick = Sword();
        stick.tag = "Untagged";
        Host.TriggerEnter(note, stick);
        Assert.Equal(0, SwordGameNote.swordGameScoreCheck);
        Host.TriggerEnter(note, sword);
        note.name = "half";
        var other = GameObject.Find("note");
        Host.TriggerEnter(note, sword);
        Assert.Equal(1, SwordGameNote.swordGameScoreCheck);
        Assert.Equal(2, note.GetComponent<MeshFilter>().mesh.subMeshCount);
        Assert.NotEmpty(other.GetComponent<MeshFilter>().mesh.triangles);
    }

    [Fact]
    public void CutBoxHalvesLieOnTheirOwnSides()
    {
        var box = Note(false);
        box.transform.rotation = Quaternion.Euler(0, 30, 45);
        var anchor = new Vector3(0.2f, 1, 0);
        var normal = new Vector3(1, 0.5f, 0);
        var halves = MeshCut.Cut(box, anchor, normal, Host.Asset<Material>("cap"));
        for (int h = 0; h < 2; h++)
        {
            var t = halves[h].transform;
            var mesh = halves[h].GetComponent<MeshFilter>().mesh;
            Assert.NotEmpty(mesh.GetTriangles(1));
            Assert.Equal(2, halves[h].GetComponent<MeshRenderer>().materials.Length);
            foreach (var v in mesh.vertices)
            {
                float d = Vector3.Dot(t.position + t.rotation * v - anchor, normal);
                Assert.True(h == 0 ? d < 1e-4f : d > -1e-4f);
            }
        }
    }
}
