/*
 * Drives a UI slider from an SMPboss's health. The slider eases toward the current health ratio
 * each frame, at a rate of 10 per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class SMPHPBar : MonoBehaviour
    {
        public SMPboss SB;
        public Slider hpBar;
        float curHp;
        float maxHp;
        float imsi;

        void Start()
        {
            curHp = SB.curHealth;
            // maxHp is read only here, so later changes to MaxHealth do not affect the ratio.
            maxHp = SB.MaxHealth;
            hpBar.value = curHp / maxHp;
        }

        void Update()
        {
            curHp = SB.curHealth;
            imsi = curHp / maxHp;
            hpBar.value = Mathf.Lerp(hpBar.value, imsi, Time.deltaTime * 10);
        }
    }
