/*
 * Backs a dialogue about ice shelves by passing inventory and progress values to the
 * DialogueEditor conversation and carrying out the trades it offers. Check copies the IceCube
 * count, the shelf count and suit ownership into conversation variables. MakeIceShelf spends cubes
 * and then asks IceShelfsManager to recount space, and GiveSuit grants the suit once and saves.
 */
using UnityEngine;
using DialogueEditor;

public class IceShelfMaster : MonoBehaviour
{
    [SerializeField] IceShelfsManager _iceShelfsManager;

    public void Check()
    {

        if(DataManager.instance.itemManager.PlayerItemStacks.TryGetValue("IceCube", out int value))
        {
            ConversationManager.Instance.SetInt("Ice", value);
        }
        if(DataManager.instance._playerData.ContentsProgression.TryGetValue("IceShelf", out int shelfCount))
        {
            ConversationManager.Instance.SetInt("IceShelves", shelfCount);
        }
        if(DataManager.instance._playerData.HaveClothes.ContainsKey("IceSuit"))
        {
            ConversationManager.Instance.SetBool("IceSuit", true);
        }

    }

    public void MakeIceShelf()
    {
        if (DataManager.instance.itemManager.PlayerItemStacks.TryGetValue("IceCube", out int value))
        {
            // A shelf costs 10 cubes; with 9 or fewer, or with no cubes recorded, nothing changes.
            if (value < 10) return;

            DataManager.instance.itemManager.ItemStackChange("IceCube", -10);
        }
        else
        {
            return;
        }
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("IceShelf"))
        {
            DataManager.instance._playerData.ContentsProgression.Add("IceShelf", 1);
        }
        // Example: with no record the key is created at 1 and this line raises it to 2; with 3
        // shelves recorded it becomes 4.
        DataManager.instance._playerData.ContentsProgression["IceShelf"] += 1;

        _iceShelfsManager.CheckSpace();

    }

    public void GiveSuit()
    {
        if (!DataManager.instance._playerData.HaveClothes.ContainsKey("IceSuit"))
        {
            DataManager.instance._playerData.HaveClothes.Add("IceSuit", true);
            SteamManager.instance.UnlockAchievements("IceShelf");

            DataManager.instance.DataSaving();
        }

    }

}
