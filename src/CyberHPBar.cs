/*
 * Shows the CyberWarrior's curHealth over maxHealth on a slider. maxHealth is read only once at
 * Start, and each frame the bar eases part of the way toward the new fraction.
 */
using UnityEngine;
using UnityEngine.UI;

public class CyberHPBar : MonoBehaviour
{
    public GameObject cw;
    public Slider hpBar;
    float curHp;
    float maxHp;
    float imsi;

    void Start()
    {
        curHp = cw.GetComponent<CyberWarrior>().curHealth;
        maxHp = cw.GetComponent<CyberWarrior>().maxHealth;
        hpBar.value = curHp/maxHp;
    }

    void Update()
    {
        curHp = cw.GetComponent<CyberWarrior>().curHealth;
        imsi = curHp/maxHp;
        HandleHp();
    }

    void HandleHp(){
        hpBar.value = Mathf.Lerp(hpBar.value, imsi, Time.deltaTime * 10);
    }

}
