/*
 * Switches the player's worn outfit, hat and accessory, and passes owned clothes to the dialogue
 * system. Each Wearing method hides its whole group first, so at most one item per group is
 * active, and -1 leaves none of that group shown.
 */
using System.Collections.Generic;
using DialogueEditor;
using UnityEngine;

public class ClosetSystem : MonoBehaviour
{
    [SerializeField]
    GameObject[] Outfits;
    [SerializeField]
    GameObject[] Hats;
    [SerializeField]
    GameObject[] Accessories;

    public void CheckClothes()
    {
        // Each owned-clothes key becomes a dialogue bool of the same name, for conversation
        // branches to test.
        foreach (KeyValuePair<string, bool> kvp in DataManager.instance._playerData.HaveClothes)
        {
            ConversationManager.Instance.SetBool(kvp.Key, kvp.Value);
        }
    }

    public void WearingHat(int num)    //-1이 기본
    {
        foreach (GameObject go in Hats)
        {
            go.SetActive(false);
        }
        if (num == -1) { return; }

        Hats[num].SetActive(true);
    }
    public void WearingOutfits(int num)    //-1이 기본
    {
        foreach (GameObject go in Outfits)
        {
            go.SetActive(false);
        }
        // -1 shows the player's own Body again, index 0 hides it, and higher indices leave it as
        // it was.
        if (num == -1)
        {
            StaticInfoholder.PlayerTransform.Find("Penguin").Find("Body").gameObject.SetActive(true); return;
        }


        Outfits[num].SetActive(true);
        if (num == 0)
        {
            StaticInfoholder.PlayerTransform.Find("Penguin").Find("Body").gameObject.SetActive(false); return;
        }
    }
    public void WearingAccessories(int num)    //-1이 기본
    {
        foreach (GameObject go in Accessories)
        {
            go.SetActive(false);
        }
        if (num == -1) { return; }

        Accessories[num].SetActive(true);
    }
}
