/*
 * Plays a 5 second cutscene that moves the player to ChakGPoint and shows a penguin and the hellgi
 * object through a separate camera. It then returns to the main camera and records the "escape the
 * dungeon" achievement once. Start must run before ActiveHellgiScene, since the coroutine uses the
 * player controller and the animator that Start caches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class hellgi : MonoBehaviour
{
    PlayerPenguin characterController;
    public Camera camera;
    public Camera mainCamera;
    public GameObject penguinObj;
    public GameObject hellgiObj;
    public GameObject ChakGPoint;

    Animator anim;
    
    // Start is called before the first frame update
    void Start()
    {
        characterController = StaticInfoholder.PlayerTransform.GetComponent<PlayerPenguin>();
        anim = hellgiObj.GetComponent<Animator>();
    }

    public void ActiveHellgiScene()
    {
        StartCoroutine(ActiveHellgi());
    }

    IEnumerator ActiveHellgi()
    {
        characterController.transform.position = ChakGPoint.transform.position;
        // The camera rig moves with the player, so the view is already in place when the main
        // camera comes back.
        StaticInfoholder.PlayerCM.transform.position = ChakGPoint.transform.position;
        
        penguinObj.SetActive(true);
        hellgiObj.SetActive(true);
        camera.enabled = true;
        mainCamera.enabled = false;
        anim.SetBool("IsDown", true);
        yield return new WaitForSeconds(5f);
        camera.enabled = false;
        penguinObj.SetActive(false);
        hellgiObj.SetActive(false);
        mainCamera.enabled = true;

        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("escape the dungeon"))
        {
            DataManager.instance._playerData.ContentsProgression.Add("escape the dungeon", 1);

            SteamManager.instance.UnlockAchievements("escape the dungeon");

            DataManager.instance.DataSaving();
        }

    }

}
