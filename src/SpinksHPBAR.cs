/*
 * Eases a slider each frame toward the sphinx's current share of health. Max health is read once
 * at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpinksHPBAR : MonoBehaviour
{
    public GameObject cw;
    public Slider hpBar;
    float curHp;
    float maxHp;
    float imsi;
    void Start()
    {
        curHp = cw.GetComponent<Spinks>().curHealth;
        maxHp = cw.GetComponent<Spinks>().MaxHealth;
        hpBar.value = curHp / maxHp;
    }

    // Update is called once per frame
    void Update()
    {
        curHp = cw.GetComponent<Spinks>().curHealth;
        // Both fields are floats, so 2000 of 2500 gives 0.8, not integer zero.
        imsi = curHp / maxHp;
        HandleHp();
    }

    private void HandleHp()
    {
        // A factor of 10 × deltaTime closes about a sixth of the gap per frame at 60 fps.
        hpBar.value = Mathf.Lerp(hpBar.value, imsi, Time.deltaTime * 10);
    }
}
