/*
 * Holds the player's saved state and settings: health, money, ammo, position, item stacks,
 * inventory, NPC conversation and content progression, owned clothes and options. Each dictionary
 * has a matching key list and value list alongside it.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerData
{
    public float PlayerHP;
    public int PlayerMoney = 0;
    public int PlayerAmmo = 0;
    public float PreviousIceatelierTime=0f;
    public Dictionary<string, int> PlayerItemStacks = new();
    public List<string> PlayerItemStacksKeyList = new();
    public List<int> PlayerItemStacksValueList = new();
    public Dictionary<string, int> PlayerInventory = new();
    public List<string> PlayerInventoryKeyList = new();
    public List<int> PlayerInventoryValueList = new();
    public Vector3 PlayerPosition = new Vector3(224.15f, 10.08f, -112.23f);
    /// <summary>
    /// Keyed by NPC name, e.g. BasketballMode sets BasketballPenguin to 3 when a round ends.
    /// </summary>
    public Dictionary<string, int> NPCConvProgression = new();
    public List<string> NPCConvProgressionKeyList = new();
    public List<int> NPCConvProgressionValueList = new();

    /// <summary>
    /// The aircon rewards add BasketballAircon or BowlingAircon here once, and their presence marks
    /// the reward as received.
    /// </summary>
    public Dictionary<string, int> ContentsProgression = new();
    public List<string> ContentsProgressionKeyList = new();
    public List<int> ContentsProgressionValueList = new();

    public int LanguageOption = 1;      //0:영어,1:한국어
    public int DisplayOption = 9;       //해상도
    public float BGMOption = 0.8f;
    public float SEOption = 0.8f;
    public bool FullScreen = true;

    public Dictionary<string, bool> HaveClothes = new();
    public List<string> HaveClothesKeyList = new();
    public List<bool> HaveClothesValueList = new();
}
