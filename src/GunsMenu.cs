/*
 * Shows one gun of the array at a time and cycles through them with wraparound in both directions.
 * It hides the Buttons panel while a click or touch lands outside the UI.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GunsMenu : MonoBehaviour
{
    public GameObject Buttons;
    public GameObject[] Guns;
    int currentGun;

    void Start()
    {
        Guns[0].SetActive(true);
    }

    public void NextGun()
    {
        Guns[currentGun].SetActive(false);
        currentGun++;
        // The index wraps at both ends: with 3 guns, index 2 becomes 3 and resets to 0, and
        // PreviousGun turns 0 into -1 and then 2.
        if(currentGun >= Guns.Length)
        {
            currentGun = 0;
        }
        Guns[currentGun].SetActive(true);
    }

    public void PreviousGun()
    {
        Guns[currentGun].SetActive(false);
        currentGun--;
        if (currentGun < 0)
        {
            currentGun = Guns.Length - 1;
        }
        Guns[currentGun].SetActive(true);
    }

    void Update() {
         // A new mouse press or touch that isn't over a UI element hides the panel. Touches need
         // the fingerId overload.
         if ((Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
             || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began && !EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)))
         {
             Buttons.SetActive(false);
         }

        else if(Input.touchCount == 0 && !Input.GetMouseButton(0))

        {
            // The panel shows again only once no touch is down and the mouse button is released.
            Buttons.SetActive(true);
        }
        
    }
}
