/*
 * Any collider entering this trigger, with no tag check, sets the DesertEnter progress flag once.
 */
using UnityEngine;

public class EnterDesertChecker : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("DesertEnter"))
        {
            DataManager.instance._playerData.ContentsProgression.Add("DesertEnter", 1);
        }
    }

}
