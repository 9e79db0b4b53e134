/*
 * These tests cover the sword rhythm game. Go makes an inactive object at (x, 1, 0); Note builds a
 * unit cube mesh with a MeshCutCube and a NoteClear and activates it; Sword makes a Weapon-tagged
 * PenguinWeapon at x 1. The main test pays for and starts the game, cuts every note each frame
 * until success, and checks the clean-up. It then starts the game again without cutting until it
 * fails. The other tests check a single cut into two halves and that a plain cube is cut only by a
 * Weapon-tagged object.
 */
using DialogueEditor;
using StandIn;
using UnityEngine;
using Xunit;

public class Job13SwordGameTests : Scene
{
    static GameObject Go(string name, float x = 0)
    {
        var g = Inactive(name);
        g.transform.position = new Vector3(x, 1, 0);
        return g;
    }

    static GameObject Note()
    {
        var n = Go("note");
        n.AddComponent<Rigidbody>();
        n.AddComponent<AudioSource>();
        n.AddComponent<BoxCollider>();
        var m = Host.Asset<Mesh>("box");
        var v = new Vector3[8];
        for (int i = 0; i < 8; i++)
        {
            // Worked: bits 0, 1 and 2 of i give x, y and z, so i = 5 (binary 101) yields (0.5,
            // −0.5, 0.5).
            v[i] = new Vector3((i & 1) - .5f, (i >> 1 & 1) - .5f, (i >> 2) - .5f);
        }
        m.vertices = v;
        // Twelve triangles, two per face, span the eight corners.
        m.SetTriangles(new[] { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6, 0, 1, 4, 1, 5, 4, 2, 6, 3, 3, 6, 7, 0, 4, 2, 2, 4, 6, 1, 3, 5, 3, 7, 5 }, 0);
        n.AddComponent<MeshFilter>().mesh = m;
        n.AddComponent<MeshRenderer>();
        // There are two material slots, matching the two submeshes that a cut produces.
        n.AddComponent<MeshCutCube>()._materials = new Material[2];
        n.AddComponent<NoteClear>();
        n.SetActive(true);
        return n;
    }

    static GameObject Sword()
    {
        var s = Go("sword", 1);
        s.tag = "Weapon";
        s.AddComponent<BoxCollider>();
        s.AddComponent<PenguinWeapon>();
        return s;
    }

    [Fact]
    public void Job13_SwordRhythmGame()
    {
        // swordGameScoreCheck is static, so each test clears it.
        SwordGameNote.swordGameScoreCheck = 0;
        // Each fixed step is set to one second.
        Time.fixedDeltaTime = 1;
        new GameObject("cm").AddComponent<ConversationManager>();
        new GameObject("dm").AddComponent<DataManager>()._playerData.PlayerMoney = 150000;
        var sword = Sword();
        var player = Go("player");
        player.AddComponent<PlayerPenguin>().weapons = new[] { sword };
        var im = Go("gm").AddComponent<ItemManager>();
        var game = Go("game");
        var prefab = Note();
        // The prefab sits under a separate parent, so it is not among game's children when notes
        // are counted.
        prefab.transform.SetParent(Go("prefabs").transform);
        var sg = Go("master").AddComponent<SwordGame>();
        var sm = new GameObject("sm");
        sm.AddComponent<Rigidbody>();
        sm.AddComponent<AudioSource>();
        new GameObject("anim").AddComponent<Animation>().transform.SetParent(sm.transform);
        var n = sm.AddComponent<SwordGameNote>();
        (n.swordGame, n.notes, n.notePos, n.smPos, n.player, n.gameManager, n.camera) =
            (game, new[] { prefab, prefab }, Go("np", 5).transform, Go("smPos", 9).transform, player, im.gameObject, Go("cam"));
        (n.swordGameUI, n.successOrFailed, n.smResetPos, n.swordMasterPenguin, n.trailEffects, n.scoreText, n.clearText) =
            (Go("ui"), new[] { Go("ok"), Go("fail") }, Go("reset", 7).transform, sg.gameObject, new[] { Go("t0"), Go("t1") }, Go("st").AddComponent<TMPro.TMP_Text>(), Go("ct"));
        var katana = Go("katana");
        Host.Set(n, "katana", katana);
        (sg.player, sg.camera, sg.swordGamePos, sg.swordGame, sg.swgsm, sg.gameManager) = (player, n.camera, Go("pos", 3).transform, game, sm, im.gameObject);
        // Worked: haveMoney exposes 150000, and payMoney takes 100000, leaving 50000.
        sg.haveMoney();
        sg.payMoney();
        Assert.Equal(150000, Host.Variable("haveMoney"));
        Assert.Equal(50000, DataManager.instance._playerData.PlayerMoney);
        // Starting moves the player to swordGamePos (x 3), shows the sword and the game root, and
        // disables the item manager.
        sg.StartSwordGame();
        Assert.Equal(3f, player.transform.position.x);
        Assert.True(sword.activeSelf && game.activeSelf && !im.enabled);
        // For 146 frames, every live note under game is hit by the sword on each frame, after
        // which success is shown.
        for (int s = 0; s < 146; s++)
        {
            foreach (var note in game.GetComponentsInChildren<MeshCutCube>())
            {
                Host.TriggerEnter(note.gameObject, sword);
            }
            Host.Frames(1, 1);
        }
        Assert.True(n.successOrFailed[0].activeSelf && !n.successOrFailed[1].activeSelf);
        // Clearing resets the static score, hides the game and the sword, re-enables the item
        // manager, shows the katana and moves the player to smPos (x 9).
        sg.RhytmClearCheck();
        Host.Frames(5, 1);
        Assert.Equal(0, SwordGameNote.swordGameScoreCheck);
        Assert.True(!game.activeSelf && !sword.activeSelf && im.enabled && katana.activeSelf);
        Assert.Equal(9f, player.transform.position.x);
        sg.StartSwordGame();
        // Without cuts, two notes exist after 8 frames, both past notePos at x 5.
        Host.Frames(8, 1);
        var notes = game.GetComponentsInChildren<MeshCutCube>();
        Assert.True(notes.Length == 2 && notes[0].transform.position.x > 5);
        // One more Host.Frames call, with 138 as its second argument, ends the run in failure, and
        // rhytmClear still reads true.
        Host.Frames(1, 138);
        Assert.True(n.successOrFailed[1].activeSelf && !n.successOrFailed[0].activeSelf);
        Assert.Equal(true, Host.Variable("rhytmClear"));
    }

    [Fact]
    public void WeaponCutsANoteOnceIntoTwoHalves()
    {
        SwordGameNote.swordGameScoreCheck = 0;
        var note = Note();
        note.transform.rotation = Quaternion.Euler(0, 30, 45);
        var sword = Sword();
        // Worked: the note at (0, 1, 0) and the sword at (1, 1, 0) give normal = Cross = (0, 0,
        // −1), the plane the halves are checked against.
        Host.TriggerEnter(note, sword);
        // The renamed original becomes the first half, and the new piece is found by the old name.
        note.name = "half";
        var halves = new[] { note, GameObject.Find("note") };
        // A second hit on an already cut half adds no score.
        Host.TriggerEnter(note, sword);
        Assert.Equal(1, SwordGameNote.swordGameScoreCheck);
        var normal = Vector3.Cross(note.transform.position, sword.transform.position);
        for (int h = 0; h < 2; h++)
        {
            var t = halves[h].transform;
            var mesh = halves[h].GetComponent<MeshFilter>().mesh;
            Assert.Equal(2, mesh.subMeshCount);
            Assert.NotEmpty(mesh.GetTriangles(1));
            foreach (var v in mesh.vertices)
            {
                // Vertices are rotated but not translated, so each half must lie on its own side
                // of the plane through the object's origin, within 1e-4.
                float d = Vector3.Dot(t.rotation * v, normal);
                Assert.True(h == 0 ? d < 1e-4f : d > -1e-4f);
            }
        }
        var start = note.transform.position;
        Host.Frames(50);
        // After 50 frames both halves have moved together; by 800 frames both are destroyed.
        Assert.True(note.transform.position != start && halves[1].transform.position == note.transform.position);
        Host.Frames(750);
        Assert.False(Host.Alive(halves[0]) || Host.Alive(halves[1]));
    }

    [Fact]
    public void PlainCubeIsCutOnlyByAWeapon()
    {
        var n = Note();
        // MeshCutCube is removed so that only NewBehaviourScript can cut.
        Object.Destroy(n.GetComponent<MeshCutCube>());
        n.AddComponent<NewBehaviourScript>();
        Host.Frames(1);
        var s = Sword();
        s.tag = "Untagged";
        Host.TriggerEnter(n, s);
        var f = n.GetComponent<MeshFilter>();
        Assert.Equal(1, f.mesh.subMeshCount);
        s.tag = "Weapon";
        Host.TriggerEnter(n, s);
        Assert.Equal(2, f.mesh.subMeshCount);
    }
}
