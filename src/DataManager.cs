/*
 * Keeps one player-data object alive across scenes and saves it to, or loads it from, a JSON file
 * under Application.persistentDataPath. Saving first copies the live inventory, position and
 * health into the data. It then flattens each dictionary into parallel key and value lists,
 * because JsonUtility does not serialize Dictionary; loading rebuilds the dictionaries from those
 * lists. Other scripts reach the data through the static instance. ItemManager registers itself
 * here in its Start, so DataSaving needs that registration and a player transform in
 * StaticInfoholder before it runs.
 */
using System.IO;
using DialogueEditor;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Points at the most recently awoken copy; other scripts use it to reach both the data and
    /// itemManager.
    /// </summary>
    public static DataManager instance;

    public PlayerData _playerData = new PlayerData();
    private string _savePath;

    private const string SaveFileName = "savedData";

    public ItemManager itemManager;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        else if (instance != this)
        {
            // A newer copy wins: the older one's GameObject is destroyed and this one takes over
            // with its own fresh PlayerData, so anything the old copy held in memory but had not
            // saved is gone.
            Destroy(instance.gameObject);
            instance = this;
        }

        _savePath = Application.persistentDataPath + "/";
        DontDestroyOnLoad(this);
    }

    public void DataSaving()
    {
        // These assign references, so the saved data and ItemManager share the same dictionary
        // objects from here on.
        instance._playerData.PlayerItemStacks = itemManager.PlayerItemStacks;
        instance._playerData.PlayerInventory = itemManager.PlayerItemInven;
        instance._playerData.PlayerPosition = StaticInfoholder.PlayerTransform.position;
        instance._playerData.PlayerHP = StaticInfoholder.PlayerTransform.GetComponent<PlayerPenguin>().health;
        
        DicToList();

        // A saved health of zero or less is stored as 1, so -5 becomes 1 and a save always holds
        // at least 1 health.
        if (instance._playerData.PlayerHP <= 0) instance._playerData.PlayerHP = 1;
        string json = JsonUtility.ToJson(instance._playerData);
        File.WriteAllText(_savePath + SaveFileName, json);
    }

    public void DataLoading()
    {
        // With no save file, the current in-memory data is written first so the read below always
        // finds a file.
        if (!File.Exists(_savePath + SaveFileName))
        {
            DataInitializing();
        }
        string json = File.ReadAllText(_savePath + SaveFileName);
        // Only the list fields carry content through JSON; the dictionaries are rebuilt from them
        // next.
        instance._playerData = JsonUtility.FromJson<PlayerData>(json);
        
        ListToDic();
    }

    private void DataInitializing()
    {
        string json = JsonUtility.ToJson(instance._playerData);
        File.WriteAllText(_savePath + SaveFileName, json);
    }

    private void DicToList()
    {
        // Clearing first stops repeated saves from appending the same entries again, and it keeps
        // key i paired with value i.
        _playerData.PlayerItemStacksKeyList.Clear();
        _playerData.PlayerItemStacksValueList.Clear();
        _playerData.PlayerInventoryKeyList.Clear();
        _playerData.PlayerInventoryValueList.Clear();
        _playerData.NPCConvProgressionKeyList.Clear();
        _playerData.NPCConvProgressionValueList.Clear();
        _playerData.ContentsProgressionKeyList.Clear();
        _playerData.ContentsProgressionValueList.Clear();
        _playerData.HaveClothesKeyList.Clear();
        _playerData.HaveClothesValueList.Clear();
        foreach (var item in _playerData.PlayerItemStacks)
        {
            _playerData.PlayerItemStacksKeyList.Add(item.Key);
            _playerData.PlayerItemStacksValueList.Add(item.Value);
        }
        
        foreach (var item in _playerData.PlayerInventory)
        {
            _playerData.PlayerInventoryKeyList.Add(item.Key);
            _playerData.PlayerInventoryValueList.Add(item.Value);
        }
        
        foreach (var item in _playerData.NPCConvProgression)
        {
            _playerData.NPCConvProgressionKeyList.Add(item.Key);
            _playerData.NPCConvProgressionValueList.Add(item.Value);
        }
        
        foreach (var item in _playerData.ContentsProgression)
        {
            _playerData.ContentsProgressionKeyList.Add(item.Key);
            _playerData.ContentsProgressionValueList.Add(item.Value);
        }
        
        foreach (var item in _playerData.HaveClothes)
        {
            _playerData.HaveClothesKeyList.Add(item.Key);
            _playerData.HaveClothesValueList.Add(item.Value);
        }
    }

    private void ListToDic()
    {
        // Zip pairs entries by position and stops at the shorter list, while ToDictionary throws
        // on a duplicate key; keys [A, B] with values [3] give {A: 3}.
        _playerData.PlayerItemStacks = _playerData.PlayerItemStacksKeyList.Zip(_playerData.PlayerItemStacksValueList, 
                                        (k, v) => new {k, v}).ToDictionary(a => a.k, a=>a.v);
        _playerData.PlayerInventory = _playerData.PlayerInventoryKeyList.Zip(_playerData.PlayerInventoryValueList, 
            (k, v) => new {k, v}).ToDictionary(a => a.k, a=>a.v);
        _playerData.NPCConvProgression = _playerData.NPCConvProgressionKeyList.Zip(_playerData.NPCConvProgressionValueList, 
            (k, v) => new {k, v}).ToDictionary(a => a.k, a=>a.v);
        _playerData.ContentsProgression = _playerData.ContentsProgressionKeyList.Zip(_playerData.ContentsProgressionValueList, 
            (k, v) => new {k, v}).ToDictionary(a => a.k, a=>a.v);
        _playerData.HaveClothes = _playerData.HaveClothesKeyList.Zip(_playerData.HaveClothesValueList, 
            (k, v) => new {k, v}).ToDictionary(a => a.k, a=>a.v);
    }
}
