/*
 * Manages the player's ten-slot inventory. PlayerItemStacks maps an item name to its count and
 * PlayerItemInven maps it to a slot index 0–9; both are the same dictionary objects held in the
 * saved player data. Prefabs are looked up by their MyItemScript item name. Items tagged Item are
 * held as copies in playerHand and can be thrown, while items tagged Weapon switch the equipped
 * weapon. Number keys pick slots, pressing the same key again puts the item away, and
 * ItemStackChange is the one path for count changes, refreshing the slot UI and removing emptied
 * items.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ItemManager : MonoBehaviour
{
    public Dictionary<string, int> PlayerItemStacks = new Dictionary<string, int>();
    public Dictionary<string, int> PlayerItemInven = new Dictionary<string, int>();
    
    /// <summary>
    /// Filled in Start from itemPrefab; two prefabs with the same item name make Add throw.
    /// </summary>
    private Dictionary<string, Transform> _itemDictionary = new Dictionary<string, Transform>();

    public List<Transform> itemPrefab;
    public List<GameObject> weaponList;
    public InventoryPanel inventoryPanel;
    public GameObject[] inventoryUI;
    public Transform playerHand;
    private bool _handItemInit;
    private MyItemScript _inHandItem;
    /// <summary>
    /// Holds the number key that was pressed (0–9), not the slot, or -1 when nothing is held.
    /// </summary>
    private int _previousInvenNum = -1;

    public Transform shootPoint;
    public float throwPower;
    
    void Start()
    {
        // Registering here lets DataManager.DataSaving read these dictionaries.
        DataManager.instance.itemManager = this;

        // These are shared references, so every change made here is already in the player data.
        PlayerItemStacks = DataManager.instance._playerData.PlayerItemStacks;
        PlayerItemInven = DataManager.instance._playerData.PlayerInventory;

        foreach (var prefab in itemPrefab)
        {
            _itemDictionary.Add(prefab.GetComponent<MyItemScript>().itemName, prefab);
        }
        
        // A copy, since an item with a stored count of 0 or less is removed inside the loop.
        foreach (var item in PlayerItemInven.ToList())
        {
            GameObject ui = inventoryUI[item.Value];
            ui.GetComponent<Image>().sprite = _itemDictionary[item.Key].GetComponent<MyItemScript>().iconImage;
            ui.SetActive(true);
            // A change of zero redraws the count text and drops entries that have no items left.
            ItemStackChange(item.Key, 0);
        }
    }

    void Update()
    {
        PressNumericKeyUseItem();
        
        if (Input.GetKeyDown(KeyCode.Mouse1) && _inHandItem != null && _inHandItem.CompareTag("Item")) itemThrow(_inHandItem.itemName);
        
    }

    private void itemThrow(string itemName)
    {
        // Spawns a new prefab copy at the hand with a random rotation and pushes it toward
        // shootPoint; dropping the count by one destroys the held copy when it was the last item.
        Transform dropped = Instantiate(_itemDictionary[itemName], playerHand.transform.position, Random.rotation);
        Vector3 direction = (shootPoint.position - dropped.transform.position).normalized;
        dropped.GetComponent<Rigidbody>().AddForce(direction * throwPower, ForceMode.Impulse);
        ItemStackChange(itemName, -1);
    }

    public void GetItem(MyItemScript targetItem)
    {
        string itemname = targetItem.itemName;
        inventoryPanel.showOnUse();
        if (PlayerItemInven.ContainsKey(itemname))
        {
            ItemStackChange(itemname, 1);
            return;
        }
        int invennum = SmallestEmptyInvenNum();
        // When all ten slots are taken (10 is returned), the pickup is not recorded, though the
        // panel has already been shown.
        if (invennum < 10)
        {
            PlayerItemInven.Add(itemname, invennum);
            // Starting at 0 lets ItemStackChange below set the count to 1 and draw it.
            PlayerItemStacks.Add(itemname, 0);
            ItemStackChange(itemname, 1);
            GameObject ui = inventoryUI[invennum];
            ui.GetComponent<Image>().sprite = targetItem.iconImage;
            ui.SetActive(true);
        }
    }

    public int SmallestEmptyInvenNum()
    {
        for (int i = 0; i < 10; i++)
        {
            // For example, with slots 0, 1 and 3 in use, this returns 2.
            if (!PlayerItemInven.ContainsValue(i)) return i;
        }

        return 10;
    }
    
    private void PressNumericKeyUseItem()
    {
        for (int i = 0; i < 10; i++)
        {
            if (Input.GetKeyDown(i.ToString()))
            {
                inventoryPanel.showOnUse();
                // Keys 1–9 take slots 0–8 and key 0 the tenth slot, as on the keyboard row.
                string itemname = PlayerItemInven.FirstOrDefault(x => x.Value == (i + 9) % 10).Key;
                // FirstOrDefault yields a pair with a null Key when no item sits in that slot.
                if (itemname == null) continue;
                if (_itemDictionary[itemname].CompareTag("Item"))
                {
                    // Taking out an item puts any equipped weapon away first.
                    EquipWeapon("Empty");
                    if (_handItemInit)
                    {
                        DestroyChildren(playerHand.GetComponentsInChildren<MyItemScript>());
                        // Pressing the same key again only clears the hand and takes nothing new
                        // out.
                        if (i == _previousInvenNum)
                        {
                            _previousInvenNum = -1;
                            _inHandItem = null;
                            return;
                        }
                    }

                    Transform handitem = Instantiate(_itemDictionary[itemname]);
                    _inHandItem = handitem.GetComponent<MyItemScript>();
                    // The held copy loses its physics and its collider, so it simply follows the
                    // hand.
                    Destroy(handitem.GetComponent<Rigidbody>());
                    handitem.GetComponent<Collider>().enabled = false;
                    handitem.position = playerHand.position;
                    handitem.parent = playerHand;
                    _previousInvenNum = i;
                    _handItemInit = true;
                }

                if (_itemDictionary[itemname].CompareTag("Weapon"))
                {
                    // Switching to a weapon drops whatever item is in the hand, and pressing the
                    // same key again unequips the weapon.
                    DestroyChildren(playerHand.GetComponentsInChildren<MyItemScript>());
                    _inHandItem = null;
                    if (i == _previousInvenNum)
                    {
                        EquipWeapon("Empty");
                        _previousInvenNum = -1;
                        return;
                    }

                    EquipWeapon(itemname);
                    _previousInvenNum = i;
                    _handItemInit = true;
                }
            }
        }
    }

    private void EquipWeapon(string itemName)
    {
        
        foreach (var weapon in weaponList)
        {
            weapon.SetActive(false);
        }
        // Every weapon is cleared before one is chosen, so "Empty" or an unknown name leaves the
        // player unarmed.
        StaticInfoholder.PlayerTransform.GetComponent<PlayerPenguin>().UnEquipWeapon();
        switch (itemName)
        {
            case "Gun":
                weaponList[0].SetActive(true);
                break;
            case "Katana":
                // Melee weapons go through PlayerPenguin by index (Katana 0, Staff 1, Bat 2),
                // while Gun and Revolver are objects in weaponList.
                StaticInfoholder.PlayerTransform.GetComponent<PlayerPenguin>().ChageWeapon(0);
                break;
            case "Bat":
                StaticInfoholder.PlayerTransform.GetComponent<PlayerPenguin>().ChageWeapon(2);
                break;
            case "Staff":
                StaticInfoholder.PlayerTransform.GetComponent<PlayerPenguin>().ChageWeapon(1);
                break;
            case "Revolver":
                weaponList[1].SetActive(true);
                break;
            case "Empty":
                break;
        }
    }
    private void DestroyChildren(MyItemScript[] children)
    {
        foreach (var item in children)
        {
            Destroy(item.gameObject);
        }
    }
    
    
    public void ItemStackChange(string itemName, int howMany)
    {
        // Both dictionaries must hold itemName, or their indexers throw KeyNotFoundException.
        PlayerItemStacks[itemName] += howMany;
        int invennum = PlayerItemInven[itemName];
        GameObject ui = inventoryUI[invennum];
        ui.SetActive(true);
        // The count is shown in the first TMP_Text under the slot.
        ui.GetComponentsInChildren<TMP_Text>()[0].text = PlayerItemStacks[itemName].ToString();
        if (PlayerItemStacks[itemName] <= 0)
        {
            RemovePlayerItem(itemName);
        }
    }

    public void RemovePlayerItem(string itemName)
    {
        int invennum = PlayerItemInven[itemName];
        GameObject ui = inventoryUI[invennum];
        ui.GetComponent<Image>().sprite = null;
        ui.SetActive(false);
        // If the item being removed is the one in the hand, its copy is destroyed and the
        // remembered key is reset.
        if (!(_inHandItem is null) && _inHandItem.itemName.Equals(itemName))
        {
            Destroy(_inHandItem.gameObject);
            _inHandItem = null;
            _previousInvenNum = -1;
        }
        // Removing the slot entry frees that index for SmallestEmptyInvenNum.
        PlayerItemInven.Remove(itemName);
        PlayerItemStacks.Remove(itemName);
    }
}
