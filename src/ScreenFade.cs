/*
 * Fades a UI Image's alpha toward 0 or 1 through coroutines started by BeginFadeOut and
 * BeginFadeIn. Each fade starts from the image's current alpha, so a fade that begins midway
 * finishes sooner.
 */
using System.Collections;
using UnityEngine;

public class ScreenFade : MonoBehaviour
{
    public float fadeSpeed = 0.8f;
    private float alpha = 1f;
    private UnityEngine.UI.Image image;

    private void Awake()
    {
        image = GetComponent<UnityEngine.UI.Image>();
    }

    public void BeginFadeOut()
    {
        StartCoroutine(FadeOut());

        // The loop steps once a frame, so the alpha reaches its target over 1/fadeSpeed seconds
        // and waits while time is stopped.
        IEnumerator FadeOut()
        {
            Color currentColor = image.color;
            while (currentColor.a>0)
            {
                currentColor.a -= fadeSpeed * Time.deltaTime;
                image.color = currentColor;
                yield return null;
            }    
        }
    }

    public void BeginFadeIn()
    {
        StartCoroutine(FadeIn());

        // Example: starting from alpha 0.5 with fadeSpeed 0.8, it reaches 1 in about 0.63 seconds.
        IEnumerator FadeIn()
        {
            Color currentColor = image.color;
            while (currentColor.a<1)
            {
                // The last step can go slightly past 1, because the value is not clamped.
                currentColor.a += fadeSpeed * Time.deltaTime;
                image.color = currentColor;
                yield return null;
            }
        }
    }
}
