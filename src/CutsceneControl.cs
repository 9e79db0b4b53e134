/*
 * Plays a dialogue cutscene: Start locks the player, hides the game UI and player camera, fades in
 * from black and shows the first line, and each textChange call advances one line. Lines, voice
 * clips, camera moves and event objects are all selected by the current line index. After the last
 * line it either shows the ending credits or hands control back to the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CutsceneControl : MonoBehaviour
{
    public PlayerPenguin characterController;
    public GameObject UIcanvas;
    public Image Black;
    public float FadeTime;

    /// <summary>
    /// Points at the English or Korean array according to the saved language option.
    /// </summary>
    private string[] dialouges;
    public string[] dialoguesKR;
    public string[] dialoguesEN;
    public TMP_Text text;
    public int dialougeNum;
    public bool UseVoice;
    public AudioClip[] voiceClips;
    public AudioSource audioSource;

    public bool UseCutsceneCam;
    public EventsceneCameraMove eCamMove;
    public int[] eCamOrders;
    public int[] eventOrder;
    public GameObject[] eventsObjects;

    public bool EndingEvent;
    public GameObject EndingCredit;

    private void Start() 
    {
        UIcanvas.SetActive(false);
        if (DataManager.instance._playerData.LanguageOption == 0)
            dialouges = dialoguesEN;
        else if (DataManager.instance._playerData.LanguageOption == 1)
            dialouges = dialoguesKR;
        StaticInfoholder.PlayerCM.gameObject.SetActive(false);
        StartConversation();
        FadeIn();
        textChange();
    }
        

    
    public void FadeOut()
    {
        StartCoroutine(FadeOutCo());
    }

    IEnumerator FadeOutCo()
    {
        float fadeCount = 0;
        while (fadeCount < 1.0f)
        {
            // Steps by fixed time so the fade lasts FadeTime seconds; with FadeTime 1 and a 0.02 s
            // step it takes 50 steps.
            fadeCount += Time.fixedDeltaTime / FadeTime;
            float alpha = Mathf.Lerp(0, 1, fadeCount);
            Black.color = new Color(0, 0, 0, alpha);
            if (fadeCount >= 1)
                break;
            yield return new WaitForFixedUpdate();
        }
        yield return null;
    }

    public void FadeIn()
    {
        StartCoroutine(FadeInCo());
    }

    IEnumerator FadeInCo()
    {
        float fadeCount = 0;
        while (fadeCount < 1.0f)
        {
            fadeCount += Time.fixedDeltaTime / FadeTime;
            float alpha = Mathf.Lerp(1, 0, fadeCount);
            Black.color = new Color(0, 0, 0, alpha);
            if (fadeCount >= 1)
                break;
            yield return new WaitForFixedUpdate();
        }
        yield return null;
    }


    public void textChange(){
        if (dialougeNum>=dialouges.Length) {
            if (EndingEvent)
            {
                gameObject.SetActive(false);
                text.transform.parent.gameObject.SetActive(false);
                this.EndingCredit.SetActive(true);
                return;
            }
            EventEnd();
        }
        else{
            // Camera moves happen only on indices listed in eCamOrders.
            if (UseCutsceneCam && System.Array.Exists(eCamOrders, x => x == dialougeNum)) { 
                eCamMove.enabled = true;
                eCamMove.PositionChange();
            }
            if (System.Array.Exists(eventOrder, x => x == dialougeNum)) {
                // eventsObjects is indexed by line number, not by position in eventOrder, so it
                // must reach the largest listed index.
                eventsObjects[dialougeNum].SetActive(true);
            }
            if (UseVoice) { 
                audioSource.Stop();
                // voiceClips is indexed like the dialogue lines.
                audioSource.clip = voiceClips[dialougeNum];
                audioSource.Play();
            }
         text.text = dialouges[dialougeNum];
         // Advancing after display means the next call shows the following line, and a call past
         // the end finishes the cutscene.
         dialougeNum++;
        }
    }

    /// <summary>
    /// Undoes Start: restores the UI and player camera, closes the dialogue box, clears the talk
    /// flag and gives control back.
    /// </summary>
    void EventEnd(){
        UIcanvas.SetActive(true);
        eCamMove.gameObject.SetActive(false);
        StaticInfoholder.PlayerCM.gameObject.SetActive(true);
        this.gameObject.SetActive(false);
        text.transform.parent.gameObject.SetActive(false);
        StaticInfoholder.GameObjectManeger.GetComponent<GameObjectManeger>().talkOn = false;
        EndConversation();
    }
    /// <summary>
    /// StartConversation and EndConversation are paired: one frees the cursor and stops player
    /// input, the other reverses both.
    /// </summary>
    public void StartConversation()
    {
        characterController.enabled = false;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        StaticInfoholder.PlayerCM.enabled = false;
    }
    public void EndConversation()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        characterController.enabled = true;
        StaticInfoholder.PlayerCM.enabled = true;
    }
}
