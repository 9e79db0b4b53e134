/*
 * Plays a white flash that hides a terrain swap. The overlay fades in over FadeTime, the ending
 * terrain replaces the original while the screen is white, then the overlay fades out and the
 * object deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Flash class.
/// </summary>
public class Flash : MonoBehaviour
{
    private float FadeTime = 1f;

    public GameObject EndingTerrain;
    public GameObject OriginalTerrain;

    private void Start()
    {
        StartCoroutine(EndingFlash());
    }

    IEnumerator EndingFlash()
    {
        float progress = 0;
        Image overlay = this.GetComponent<Image>();

        while (true)
        {
            progress += Time.fixedDeltaTime / FadeTime;
            float Fade = Mathf.Lerp(0, 1, progress);

            overlay.color = new Color(1, 1, 1, Fade);

            if (progress >= 1)
            {
                break;
            }
            yield return new WaitForFixedUpdate();
        }

        // Short holds on each side of the swap keep the terrain change hidden under full white.
        yield return new WaitForSeconds(0.25f);

        EndingTerrain.SetActive(true);
        OriginalTerrain.SetActive(false);

        yield return new WaitForSeconds(0.25f);

        progress = 0;

        while (true)
        {
            // The extra divide by 4 makes the fade out four times slower, about 4 seconds with
            // FadeTime at 1.
            progress += Time.fixedDeltaTime / FadeTime / 4f;
            float Fade = Mathf.Lerp(1, 0, progress);

            overlay.color = new Color(1, 1, 1, Fade);

            if (progress >= 1)
            {
                break;
            }
            yield return new WaitForFixedUpdate();
        }

        this.gameObject.SetActive(false);
        yield return null;
    }
}
