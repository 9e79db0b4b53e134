/*
 * Plays a one-time cutscene when a GoalDae-tagged collider enters the trigger. It fades a black
 * panel in and, while the screen is black, replaces the ice objects with the water object. It then
 * fades out, records the achievement once and removes itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WaterOrcaCut : MonoBehaviour
{
    public Image blackPanel;
    public GameObject orcaWater;
    public GameObject penguinRopeHand;
    public GameObject orcaIce;
    public GameObject orcaIceBed;
    bool isCutScene;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("GoalDae") && !isCutScene)
        {
            StartCoroutine(FadeCoroutine());
            // The flag stops another entry from starting a second fade before the object is
            // destroyed.
            isCutScene = true;
        }
    }

    IEnumerator FadeCoroutine()
    {
        blackPanel.enabled = true;
        float fadeCount = 0;
        // About 100 steps of 0.01 alpha, each waiting at least one frame and scaled by
        // Time.timeScale. At 60 frames per second, the fade therefore lasts roughly 1.7 seconds.
        while (fadeCount < 1.0f)
        {
            fadeCount += 0.01f;
            yield return new WaitForSeconds(0.01f);
            blackPanel.color = new Color(0, 0, 0, fadeCount);
        }
        yield return new WaitForSeconds(0.5f);
        orcaWater.SetActive(true);
        Destroy(orcaIceBed);
        Destroy(orcaIce);
        Destroy(penguinRopeHand);
        while (fadeCount > 0)
        {
            fadeCount -= 0.01f;
            yield return new WaitForSeconds(0.01f);
            blackPanel.color = new Color(0, 0, 0, fadeCount);
        }
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("Killer whale no Friend whale"))
        {
            DataManager.instance._playerData.ContentsProgression.Add("Killer whale no Friend whale", 1);
            SteamManager.instance.UnlockAchievements("Killer whale no Friend whale");
            DataManager.instance.DataSaving();
            
        }
        yield return new WaitForSeconds(0.5f);
        blackPanel.enabled = false;
        Destroy(this.gameObject);
    }
}
