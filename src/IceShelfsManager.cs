/*
 * Shows the ice shelves the player owns and the air conditioners placed on them, and works out how
 * many more conditioners fit. Each shelf holds five, so free space is five per shelf minus the
 * recorded conditioner count.
 */
using UnityEngine;

public class IceShelfsManager : MonoBehaviour
{
    public IceShelfInfo[] ISI;

    public int RemainSpace;

    private void Start()
    {
        ShowAircons();
        CheckSpace();
    }

    public void CheckSpace()
    {
        // A missing record is stored as one shelf, so a new save starts with the first shelf
        // shown; ISI needs at least as many entries as the shelf count.
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("IceShelf"))
        {
            DataManager.instance._playerData.ContentsProgression.Add("IceShelf", 1);
        }
        int shelfCount = DataManager.instance._playerData.ContentsProgression["IceShelf"];
        for (int i = 0; i < shelfCount; i++)
        {
            ISI[i].gameObject.SetActive(true);
        }
        // With no conditioners recorded, every shelf is free.
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("Air Conditioner"))
        {
            RemainSpace = shelfCount * 5;
            return;
        }
        // Example: 3 shelves and 7 conditioners leave 15 - 7 = 8 free slots.
        RemainSpace = (DataManager.instance._playerData.ContentsProgression["IceShelf"] * 5) - DataManager.instance._playerData.ContentsProgression["Air Conditioner"];


    }

    public void ShowAircons()
    {
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("Air Conditioner")) return;

        int max = DataManager.instance._playerData.ContentsProgression["Air Conditioner"];
        int isicount = 0;

        while (max > 0)
        {
            // Fills shelves in order, five each: 7 conditioners show all five on shelf 0 and the
            // first two on shelf 1.
            for (int i = 0; i < 5; i++)
            {
                ISI[isicount].Aircons[i].SetActive(true);
                max--;
                if (max <= 0) break;
            }
            isicount++;
        }


    }
}
