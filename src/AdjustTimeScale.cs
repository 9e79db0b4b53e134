/*
 * Mouse wheel changes the global time scale in steps of 0.1 and rescales the physics step with it.
 * If the object has a TextMeshPro text, the value is shown there. Quitting restores the defaults.
 */
using System;
using UnityEngine;
using TMPro;

public class AdjustTimeScale : MonoBehaviour
{
    private TextMeshProUGUI textMesh;
    void Start()
    {
        textMesh = GetComponent<TextMeshProUGUI>();
    }


    // Update is called once per frame
    void Update()
    {
        if (Input.GetAxis("Mouse ScrollWheel") > 0f)
        {
            if(Time.timeScale < 1f)
            {
                // Steps of 0.1 up to 1. The down branch stops at 0.15 or below, so the floor is
                // about 0.1.
                Time.timeScale += 0.1f;
            }
            // Scaling the 0.02 step keeps the number of physics steps per real second fixed. At a
            // scale of 0.5 the step becomes 0.01 game seconds.
            Time.fixedDeltaTime = 0.02f * Time.timeScale;

            if(textMesh != null)
            {
                // Rounded to two places because repeated 0.1 float steps drift off exact tenths.
                textMesh.text = ("Time Scale : " + Math.Round(Time.timeScale, 2).ToString());
            }
        }
        else if (Input.GetAxis("Mouse ScrollWheel") < 0f)
        {
            if (Time.timeScale > 0.15f)
            {
                Time.timeScale -= 0.1f;
            }
            Time.fixedDeltaTime = 0.02f * Time.timeScale;
            if (textMesh != null)
            {
                textMesh.text = ("Time Scale : " + Math.Round(Time.timeScale, 2).ToString());
            }
        }
    }

    private void OnApplicationQuit()
    {
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f;
    }
}
