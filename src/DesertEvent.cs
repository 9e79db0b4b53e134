/*
 * Runs a timed police-fox cutscene, records a one-time "Find secret places" achievement, and hides
 * an air-conditioner object once that record exists. policeFoxevent moves the player and starts
 * pf, which switches between three cameras and shows or hides four foxes and a door on a schedule.
 * Progress is kept in DataManager's ContentsProgression dictionary, and airCondition reads it at
 * Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DesertEvent : MonoBehaviour
{
    public Camera mainCamera;
    public GameObject fox1;
    public GameObject fox2;
    public Camera subCamera;
    public Camera endCamera;
    public GameObject charactor;
    public GameObject door;
    private float doorDefault = -6.017382f;
    public GameObject fox3;
    public GameObject fox4;
    public GameObject movePosition;

    public GameObject aircondition;

    void Start()
    {
        airCondition();
    }

    public void policeFoxevent()
    {
        fox1.SetActive(true);
        fox2.SetActive(true);
        // The player is moved before the cameras switch, so the main view shows them at
        // movePosition when it returns.
        charactor.transform.position = movePosition.transform.position;
        StartCoroutine(pf());
        
    }

    IEnumerator pf()
    {
        yield return new WaitForSeconds(0.5f);
        subCamera.enabled = true;
        mainCamera.enabled = false;
        yield return new WaitForSeconds(3f); ;
        door.SetActive(false);
        fox3.SetActive(true);
        fox4.SetActive(true);
        endCamera.enabled = true;
        subCamera.enabled = false;
        fox1.SetActive(false);
        fox2.SetActive(false);
        // This view lasts 4 s, so the whole sequence takes 7.5 s counting the earlier 0.5 s and 3
        // s waits.
        yield return new WaitForSeconds(4f);
        endCamera.enabled = false;
        door.SetActive(true);
        fox3.SetActive(false);
        fox4.SetActive(false);
        mainCamera.enabled = true;
    }

    public void FindsecretPlaces()
    {
        // The key check makes this run once; later calls neither unlock the achievement nor save
        // again.
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("Find secret places"))
        {
            DataManager.instance._playerData.ContentsProgression.Add("Find secret places", 1);
            SteamManager.instance.UnlockAchievements("Find secret places");

            DataManager.instance.DataSaving();
        }
    }

    public void airCondition()
    {
        if (DataManager.instance._playerData.ContentsProgression.ContainsKey("Find secret places"))
        {
            aircondition.SetActive(false);
        }
    }
}
