/*
 * Runs an ice atelier NPC whose public methods are called from dialogue. It hires workers by
 * consuming contract items, pays them in ice cubes according to elapsed time, buys cubes back for
 * money, and takes gears for a quest. All of its state lives in ContentsProgression counters of
 * the shared player data, keyed by TotalEmployee, PenguinContracted, FoxContracted,
 * HumanContracted and AtelierUpgrade, and most methods create a missing counter at 0. Employee
 * settles the ice owed with IceJungsan before adding new hires, then shows the workers through
 * GoToWork. Values meant for the dialogue are pushed with ConversationManager.SetInt.
 */
using System.Collections;
using System.Collections.Generic;
using DialogueEditor;
using UnityEngine;

public class IceAtelierPenguin : MonoBehaviour
{
    /// <summary>
    /// One instance of this is spawned under IcePos for each cube paid out.
    /// </summary>
    [SerializeField] private Transform IceCubePrefab;
    /// <summary>
    /// Workers are shown in order: the first n entries appear when n of that kind are contracted,
    /// so each array needs at least as many entries as there are contracts.
    /// </summary>
    [SerializeField] private GameObject [] PenguinWorkers;
    [SerializeField] private GameObject [] FoxWorkers;
    [SerializeField] private GameObject [] HumanWorkers;

    [SerializeField] private GameObject IceHat;
    
    [SerializeField] private GameObject IcePos;

    /// <summary>
    /// Money paid for each ice cube sold.
    /// </summary>
    private const int IcePrice = 50;

    private void Start()
    {

        // With no employees, Start ends here, so the hat and upgrade setup below only run once
        // someone has been hired.
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("TotalEmployee")) return;
        if (DataManager.instance._playerData.ContentsProgression["TotalEmployee"] == 0) return;
        
        GoToWork();
        
        // A value of zero means no payout time has been recorded yet, so the clock starts now.
        if (DataManager.instance._playerData.PreviousIceatelierTime == 0) DataManager.instance._playerData.PreviousIceatelierTime = Time.time;
        if (DataManager.instance._playerData.HaveClothes.ContainsKey("IceHat")) IceHat.SetActive(false);
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("AtelierUpgrade")) DataManager.instance._playerData.ContentsProgression.Add("AtelierUpgrade", 0);
        
    }

    public void GiveIceHat()
    {
        IceHat.SetActive(false);
        // Dictionary.Add throws if IceHat is already recorded.
        DataManager.instance._playerData.HaveClothes.Add("IceHat", true);
    }

    public void CheckGear()
    {

        // When the player has no gears, the dialogue variable keeps its previous value.
        if (DataManager.instance.itemManager.PlayerItemStacks.TryGetValue("Gear", out int value))
        {
            ConversationManager.Instance.SetInt("Gear", value);
        }

        
    }

    public void GearQuest(int num)
    {
        if (DataManager.instance.itemManager.PlayerItemStacks.TryGetValue("Gear", out int value))
        {
            // This is a negative change; if the count reaches zero or less, ItemStackChange
            // removes gears from the inventory entirely.
            DataManager.instance.itemManager.ItemStackChange("Gear", -num);
            // The indexer throws if IceAtelierPenguin has no progression entry yet; at stage 1 the
            // achievement is unlocked and the game saved.
            if (DataManager.instance._playerData.NPCConvProgression["IceAtelierPenguin"] == 1)
            {
                SteamManager.instance.UnlockAchievements("IceAtelier");
                DataManager.instance.DataSaving();
            }
        }
    }

    public void AtelierUpgrade()
    {
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("AtelierUpgrade")) DataManager.instance._playerData.ContentsProgression.Add("AtelierUpgrade", 0);
        // Each upgrade adds 0.2 to the payout multiplier used in IceJungsan.
        DataManager.instance._playerData.ContentsProgression["AtelierUpgrade"] += 1;
    }
    
    
    public void GoToWork()
    {
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("TotalEmployee")) return;
        if (DataManager.instance._playerData.ContentsProgression["TotalEmployee"] == 0) return;
        // Creates all three per-kind counters so the loops below can read them.
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("PenguinContracted")) DataManager.instance._playerData.ContentsProgression.Add("PenguinContracted", 0);
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("FoxContracted")) DataManager.instance._playerData.ContentsProgression.Add("FoxContracted", 0);
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("HumanContracted")) DataManager.instance._playerData.ContentsProgression.Add("HumanContracted", 0);

        
        // Workers are only ever switched on here, never off.
        for (int i = 0; i < DataManager.instance._playerData.ContentsProgression["PenguinContracted"]; i++)
        {
            PenguinWorkers[i]?.SetActive(true);
        }
        for (int i = 0; i < DataManager.instance._playerData.ContentsProgression["FoxContracted"]; i++)
        {
            FoxWorkers[i]?.SetActive(true);
        }
        for (int i = 0; i < DataManager.instance._playerData.ContentsProgression["HumanContracted"]; i++)
        {
            HumanWorkers[i]?.SetActive(true);
        }
    }

    public void PurchaseIce()
    {
        if (DataManager.instance.itemManager.PlayerItemStacks.TryGetValue("IceCube", out int value))
        {
            // Sells the whole stack at once: 21 cubes remove the item and add 21 × 50 = 1050
            // money.
            DataManager.instance.itemManager.ItemStackChange("IceCube", -value);
            DataManager.instance._playerData.PlayerMoney += value * IcePrice;
        }
    }

    public void CheckIceAtelier()
    {
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("TotalEmployee")) return;
        if (DataManager.instance._playerData.ContentsProgression["TotalEmployee"] == 0) return;
        
        // Tells the dialogue that someone is employed; with nobody hired, the variable is left as
        // it was.
        ConversationManager.Instance.SetInt("Employee", 1);
    }

    public void IceJungsan()
    {
        
        // The timestamp is reset right away, also while nobody is hired yet, so the first payout
        // after hiring counts from the hire; cubes spawn over the next frames.
        float lastJungsanTime = DataManager.instance._playerData.PreviousIceatelierTime;
        DataManager.instance._playerData.PreviousIceatelierTime = Time.time;
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("TotalEmployee")) return;
        if (DataManager.instance._playerData.ContentsProgression["TotalEmployee"] == 0) return;
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("AtelierUpgrade")) DataManager.instance._playerData.ContentsProgression.Add("AtelierUpgrade", 0);
        
        // Time.time counts from game start, so after a restart it can be smaller than a loaded
        // timestamp; the payout then counts from this run's start.
        float presentTime = Time.time;
        if (lastJungsanTime > presentTime) lastJungsanTime = 0;
        int numOfworker = DataManager.instance._playerData.ContentsProgression["TotalEmployee"];
        float atelierLevel = 1 + 0.2f * DataManager.instance._playerData.ContentsProgression["AtelierUpgrade"];
        
        // Cubes = elapsed seconds × workers / 60 × (1 + 0.2 × upgrades), rounded; 300 s with 3
        // workers and 2 upgrades gives 300 × 3 / 60 = 15, times 1.4 = 21, which is one cube per
        // worker per minute before upgrades.
        int giveIceNum = Mathf.RoundToInt(((presentTime - lastJungsanTime) * numOfworker) / 60 * atelierLevel);
        StartCoroutine(GiveIce(giveIceNum));
    }

    private IEnumerator GiveIce(int num)
    {
        // Spawns one cube every 0.1 s, so 21 cubes take about 2.1 s.
        for (int i = 0; i < num; i++)
        {
            Instantiate(IceCubePrefab, IcePos.transform);
            yield return new WaitForSeconds(0.1f);
        }
        yield return null;
    }
    
    public void Employee()
    {
        // Settling first pays for the time already passed at the old headcount and resets the
        // timestamp, so new hires only start counting from now.
        IceJungsan();
        int totalEmployee = 0;
        
        if (DataManager.instance.itemManager.PlayerItemStacks.TryGetValue("PenguinContract", out int penguinContracts))
        {
            // The whole stack of contracts is used at once, which removes that item from the
            // inventory.
            DataManager.instance.itemManager.ItemStackChange("PenguinContract", -penguinContracts);
            if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("PenguinContracted")) DataManager.instance._playerData.ContentsProgression.Add("PenguinContracted", 0);
            DataManager.instance._playerData.ContentsProgression["PenguinContracted"] += penguinContracts;
            totalEmployee += penguinContracts;
        }
        if (DataManager.instance.itemManager.PlayerItemStacks.TryGetValue("HumanContract", out int humanContracts))
        {
            DataManager.instance.itemManager.ItemStackChange("HumanContract", -humanContracts);
            if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("HumanContracted")) DataManager.instance._playerData.ContentsProgression.Add("HumanContracted", 0);
            DataManager.instance._playerData.ContentsProgression["HumanContracted"] += humanContracts;
            totalEmployee += humanContracts;
        }
        if (DataManager.instance.itemManager.PlayerItemStacks.TryGetValue("FoxContract", out int foxContracts))
        {
            DataManager.instance.itemManager.ItemStackChange("FoxContract", -foxContracts);
            if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("FoxContracted")) DataManager.instance._playerData.ContentsProgression.Add("FoxContracted", 0);
            DataManager.instance._playerData.ContentsProgression["FoxContracted"] += foxContracts;   
            totalEmployee += foxContracts;
        }

        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("TotalEmployee")) DataManager.instance._playerData.ContentsProgression.Add("TotalEmployee", 0);
        DataManager.instance._playerData.ContentsProgression["TotalEmployee"] += totalEmployee;
        
        
        // The FullEmployment entry marks the achievement as granted, so it is unlocked and saved
        // only the first time the total reaches 15.
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("FullEmployment") &&
            DataManager.instance._playerData.ContentsProgression["TotalEmployee"] >= 15)
        {
            DataManager.instance._playerData.ContentsProgression.Add("FullEmployment", 1);
            SteamManager.instance.UnlockAchievements("TotalEmployee");
            DataManager.instance.DataSaving();
        }

        // Shows the workers who were just hired.
        GoToWork();
    }
}
