using System;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine and save folder, and small builders for scene objects.
/// </summary>
public abstract class Scene : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected Scene()
    {
        Host.Reset();
        Directory.CreateDirectory(dataPath);
        Host.DataPath = dataPath;
    }

    public void Dispose()
    {
        Host.Reset();
        Directory.Delete(dataPath, true);
    }

    /// <summary>
    /// An inactive player, a save record, a StaticInfoholder pointing at the player and camera, and
    /// a running SteamManager.
    /// </summary>
    protected static PlayerPenguin World()
    {
        var p = Inactive("player", "Player").AddComponent<PlayerPenguin>();
        p.gameObject.AddComponent<CapsuleCollider>();
        new GameObject("dm").AddComponent<DataManager>().itemManager = Inactive("im").AddComponent<ItemManager>();
        var s = Inactive("s").AddComponent<StaticInfoholder>();
        Host.Set(s, "playerCharacterTransform", p.transform);
        Host.Set(s, "PlayerCameraMovement", Inactive("cam").AddComponent<CameraMovement>());
        s.gameObject.SetActive(true);
        new GameObject("steam").AddComponent<SteamManager>();
        Host.Frames(1);
        return p;
    }

    /// <summary>An inventory slot as a scene builds it: an Image, its count label on a child.</summary>
    protected static GameObject Slot(string name)
    {
        var slot = new GameObject(name);
        slot.AddComponent<UnityEngine.UI.Image>();
        var label = new GameObject("Count");
        label.transform.SetParent(slot.transform);
        label.AddComponent<TMPro.TMP_Text>();
        return slot;
    }

    /// <summary>An inactive object, so fields can be set before Awake, as a scene does.</summary>
    protected static GameObject Inactive(string name, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.SetActive(false);
        return go;
    }
}
