/*
 * Shows this object's text in the single shared tooltip object while a GameController-tagged
 * collider is inside its trigger and hides it on exit.
 */
using UnityEngine;

public class TooltipHolder : MonoBehaviour
{
    public string tooltip;
    bool tooltipActive = false;
    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.CompareTag("GameController")) {
            ShowTooltip();
        }
    }

    private void OnTriggerExit(Collider other) {
        if (other.gameObject.CompareTag("GameController")) {
            StaticInfoholder.TooltipText.SetActive(false);
            tooltipActive = false;
        }
    }

    private void OnDisable() {
        // Hides only a tooltip this holder showed, so disabling a holder the player is not near
        // leaves another holder's tooltip up.
        if (tooltipActive) {
            StaticInfoholder.TooltipText.SetActive(false);
            tooltipActive = false;
        }
    }

    private void ShowTooltip() { 
        StaticInfoholder.TooltipText.SetActive(true);
        StaticInfoholder.TooltipText.GetComponent<TMPro.TMP_Text>().text = tooltip;
        tooltipActive = true;
    }
}
