/*
 * Any collider entering this trigger, with no tag check, sets the CityEnter progress flag once.
 */
using UnityEngine;

public class EnterCityChecker : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("CityEnter"))
        {
            DataManager.instance._playerData.ContentsProgression.Add("CityEnter", 1);
        }
    }

}
