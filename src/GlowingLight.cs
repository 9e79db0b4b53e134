/*
 * Cycles a light's colour by ramping each of red, green and blue between 0 and 1 and back,
 * starting from startColor.
 */
using UnityEngine;

public class GlowingLight : MonoBehaviour
{
    Light _light;
    public float ChageSpeed;
    public Color startColor;
    /// <summary>
    /// The revert flags mark channels that are falling. All start false, so every channel rises
    /// first.
    /// </summary>
    bool rRevert;
    bool gRevert;
    bool bRevert;
    // Start is called before the first frame update
    void Start()
    {
        _light = GetComponent<Light>();
        _light.color = startColor;
    }

    void Update()
    {
        float r = _light.color.r;
        if (rRevert)
        {
            if(r <= 0)
            {
                r = 0;
                rRevert = false;
            }
            r -= Time.deltaTime * ChageSpeed;
        }
        else
        {
            // Each channel moves by ChageSpeed per second and is clamped at the end it hits, so
            // with ChageSpeed at 0.5 a full sweep from 0 to 1 takes 2 seconds.
            r += Time.deltaTime * ChageSpeed;
            if (r >= 1)
            {
                r = 1;
                rRevert = true;
            }
        }

        float g = _light.color.g;
        if (gRevert)
        {
            g -= Time.deltaTime * ChageSpeed;
            if (g <= 0)
            {
                g = 0;
                gRevert = false;
            }
        }
        else
        {
            g += Time.deltaTime * ChageSpeed;
            if (g >= 1)
            {
                g = 1;
                gRevert = true;
            }
        }

        float b = _light.color.b;
        if (bRevert)
        {
            b -= Time.deltaTime * ChageSpeed;
            if (b <= 0)
            {
                b = 0;
                bRevert = false;
            }
        }
        else
        {
            b += Time.deltaTime * ChageSpeed;
            if (b >= 1)
            {
                b = 1;
                bRevert = true;
            }
        }


        // Channels that start at different values stay out of step, which makes the hue shift, and
        // the three-argument Color keeps alpha at 1.
        _light.color = new Color(r,g,b);

    }
}
