/*
 * Scrolls the credits panel up the screen, then hands control back to the player by restoring the
 * UI canvas, player camera, locked cursor and character controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndingCredit : MonoBehaviour
{
    public CutsceneControl csc;
    public GameObject EndingObj;
    void Start()
    {
        StartCoroutine(Ending());
    }

    IEnumerator Ending()
    {
        float progress = 0;
        RectTransform rt = this.gameObject.GetComponent<RectTransform>();

        while (true)
        {
            // Each physics step adds fixedDeltaTime/10, so the move from y -1350 to 1350 takes
            // about 10 seconds of fixed time.
            progress += Time.fixedDeltaTime / 10f;
            rt.anchoredPosition = Vector2.Lerp(new Vector2(0, -1350),new Vector2(0,1350), progress);

            if (progress >= 1)
            {
                break;
            }
            yield return new WaitForFixedUpdate();
        }
        csc.UIcanvas.SetActive(true);
        csc.eCamMove.gameObject.SetActive(false);
        StaticInfoholder.PlayerCM.gameObject.SetActive(true);
        EndingObj.SetActive(false);
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        csc.characterController.enabled = true;
        StaticInfoholder.PlayerCM.enabled = true;
        yield return null;
    }
}
