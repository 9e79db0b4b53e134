/*
 * Copies the dropdown's selected index into the player's language option.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageChange : MonoBehaviour
{
    public Dropdown langDrop;

    public void LangChan()
    {
        DataManager.instance._playerData.LanguageOption = langDrop.value;
    }
}
