/*
 * Updates the HUD each frame. It reads health from the PlayerPenguin on py, eases the slider
 * toward health divided by maxHealth, and shows money and ammo from the saved player data.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayerHPUI : MonoBehaviour
{
   public GameObject py;
   public Slider hpBar;

   public TMP_Text moneyText;
   public TMP_Text ammoText;
   private float curHp;
   private float maxHp;
   
   private float imsi;

   private int myMoney;
   private int myAmmo;
 
   void Start()
   {
      curHp = py.GetComponent<PlayerPenguin>().health;
      // maxHp is read once here; Update reuses it for every ratio.
      maxHp = py.GetComponent<PlayerPenguin>().maxHealth;
      hpBar.value = curHp / maxHp;
   }

   // Update is called once per frame
   void Update()
   {
      curHp = py.GetComponent<PlayerPenguin>().health;
      imsi = curHp / maxHp;
      // Negative health clamps to 0, so the bar never aims below empty.
      if (imsi <= 0)
      {
         imsi = 0;
      }
      HandleHp();

      myMoney = DataManager.instance._playerData.PlayerMoney;
      myAmmo = DataManager.instance._playerData.PlayerAmmo;

      moneyText.text = myMoney.ToString();
      ammoText.text = myAmmo.ToString();
   }

   private void HandleHp()
   {
      // Each frame closes deltaTime*10 of the remaining gap, e.g. at 60 fps about 17% of the way.
      hpBar.value = Mathf.Lerp(hpBar.value, imsi, Time.deltaTime * 10);
   }
}
