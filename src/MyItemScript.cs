/*
 * Lets the player collect a world object by holding E inside its trigger, optionally charging
 * money first when it is a shop item, then credits the shared player data according to its kind.
 * The _itemGet flag, the shop stock count and the progression key decide whether the object can be
 * taken again, stays, is hidden, or is removed for good.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyItemScript : MonoBehaviour
{
    public enum Type { Item, Ammo, Money, Outfit }
    public string itemName;
    public int itemStack = 1;
    public Sprite iconImage;
    public Type itemType;

    // Tag Name
    const string showboxTag = "GameController";
    /// <summary>
    /// Blocks repeat pickups, because OnTriggerStay fires on every physics step while E is held.
    /// </summary>
    bool _itemGet = false;

    // Custom Item option
    [SerializeField] bool DontDestroy = false;
    [SerializeField] bool unSpawnPermanently = false;
    [SerializeField] string uSPkeycode;
    [SerializeField] bool shopObject = false;
    [SerializeField] int shopPrice = 0;
    [SerializeField] int shopStock = 0;



    private void Start() {
        // Items already recorded under uSPkeycode are removed on load, so they do not reappear.
        if (unSpawnPermanently && DataManager.instance._playerData.ContentsProgression.ContainsKey(uSPkeycode)) {
            Destroy(this.gameObject);
        }
    }

    private void OnEnable() {
        // A hidden object that is shown again starts takeable; deactivation also stops the
        // DontGetTwice coroutine, which would otherwise have cleared this flag.
        _itemGet = false;
    }

    private void OnTriggerStay(Collider other) {
        if (Input.GetKey(KeyCode.E) && other.gameObject.CompareTag(showboxTag) && !_itemGet)
        { 
            // Returning here happens before any money is taken, so nothing is charged when the
            // item cannot be added.
            if (DataManager.instance.itemManager.SmallestEmptyInvenNum() == 10)
            {
                return;
            }

            if (shopObject) {
                // The price is deducted before the item is granted; clip 0 plays on success and
                // clip 1 on refusal.
                if (DataManager.instance._playerData.PlayerMoney >= shopPrice) {
                    DataManager.instance._playerData.PlayerMoney -= shopPrice;
                    StaticInfoholder.shopSFX.PlayOneShot(StaticInfoholder.shopSFXclips[0]);
                }
                else {
                    StaticInfoholder.shopSFX.PlayOneShot(StaticInfoholder.shopSFXclips[1]);
                    return;
                }
            }

            switch (itemType) {
                case Type.Item:
                    DataManager.instance.itemManager.GetItem(this);
                    // GetItem registers one item; larger stacks then pass the remainder, so
                    // itemStack 3 calls ItemStackChange(itemName, 2).
                    if (itemStack > 1) DataManager.instance.itemManager.ItemStackChange(itemName, itemStack - 1);
                    break;

                case Type.Ammo:
                    DataManager.instance._playerData.PlayerAmmo += itemStack;
                    break;

                case Type.Money:
                    DataManager.instance._playerData.PlayerMoney += itemStack;
                    break;

                case Type.Outfit:
                    // Outfits are recorded once by name; picking up a duplicate changes nothing.
                    if (!DataManager.instance._playerData.HaveClothes.ContainsKey(itemName)) {
                        DataManager.instance._playerData.HaveClothes.Add(itemName, true);
                    }
                    break;

                default: break;
            }

            if (shopObject) {
                _itemGet = true;
                // For shop items the flag is lifted after 0.5 s, so the player can buy again
                // without the same key hold buying several.
                StartCoroutine(DontGetTwice());
                shopStock--;
                // Stock 3 becomes 2 and the shop stays; at 1 it becomes 0 and falls through to
                // hiding, and a starting stock of 0 becomes -1, hiding after one sale.
                if (shopStock > 0) return;
            }

            // Destroy takes effect at the end of the frame, so the lines below still run.
            if (DontDestroy || shopObject) this.gameObject.SetActive(false);
            else Destroy(this.gameObject);

            if (unSpawnPermanently && !DataManager.instance._playerData.ContentsProgression.ContainsKey(uSPkeycode)) {
                DataManager.instance._playerData.ContentsProgression.Add(uSPkeycode, 1);
            }

            _itemGet = true;
        }
    }

    IEnumerator DontGetTwice() {
        yield return new WaitForSeconds(0.5f);
        _itemGet = false;
    }
}
