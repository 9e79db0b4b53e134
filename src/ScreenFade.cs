using UnityEngine;

/// <summary>
/// Changes the alpha of the attached UI image.
/// </summary>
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
        Color currentColor = image.color;
        // The loop runs to the end within one call, so the alpha reaches its target without a
        // visible fade.
        while (currentColor.a>0)
        {
            currentColor.a -= fadeSpeed * Time.deltaTime;
            image.color = currentColor;
           
        }    

    }

    public void BeginFadeIn()
    {
        Color currentColor = image.color;
        while (currentColor.a<1)
        {
            currentColor.a += fadeSpeed * Time.deltaTime;
            image.color = currentColor;
        }
    }
}
