/*
 * Runs a scripted cutscene when the Player enters this trigger. The player is frozen and snapped
 * to the Penguin object's pose, and player and camera control are switched off. A chain of timed
 * Invoke calls then switches between the C1 to C4 cameras while Update slides C1, F1, F2, F3 and
 * CyberWarriorScene. At 17 seconds the spoken line plays with its caption. At 20 seconds control
 * is handed back, the CyberWarrior object is activated and this cutscene object destroys itself.
 */
using UnityEngine;
using TMPro;

public class CyberCut : MonoBehaviour
{
    public GameObject Player;
    public GameObject Penguin;

    public GameObject CyberWarriorScene;
    public GameObject CyberWarrior;

    public GameObject C1;
    public GameObject C2;
    public GameObject C3;
    public GameObject C4;
    public GameObject F1;
    public GameObject F2;
    public GameObject F3;


    public GameObject UIText;
    AudioSource audio;
    public AudioClip audioCyber;

    float timer;
    bool CbScene;

    public GameObject mainCamera;
    public TMP_Text iamacyberwarrior;

    // Start is called before the first frame update
    void Start()
    {
        audio = GetComponent<AudioSource>();
        
    }

    // Update is called once per frame
    void Update()
    {
        if(CbScene){
            timer += Time.deltaTime;

            // In the first 10 seconds C1 drifts 0.3 units per second along -z, about 3 units in
            // all, while F1 and F2 slide in opposite directions.
            if(timer<=10){
                C1.transform.position += new Vector3(0,0,-0.3f) * Time.deltaTime;
                F1.transform.position += new Vector3(0,0,-0.45f) * Time.deltaTime;
                F2.transform.position += new Vector3(0,0,0.45f) * Time.deltaTime;
            }
            // F3 and CyberWarriorScene rise 0.38 units per second for 15 seconds, 5.7 units in
            // all.
            if(timer<=15){
                F3.transform.position += new Vector3(0,0.38f,0) * Time.deltaTime;
                CyberWarriorScene.transform.position += new Vector3(0,0.38f,0) * Time.deltaTime;
            }
        }
    }

    void Camera2(){
        C1.SetActive(false);
        C2.SetActive(true);
    }
    void Camera3(){
        C2.SetActive(false);
        C3.SetActive(true);
    }
    void Camera4(){
        C3.SetActive(false);
        C4.SetActive(true);
        
        audio.Stop();
    }
    void Camera5(){
        audio.clip = audioCyber;
        if(DataManager.instance._playerData.LanguageOption == 0){
            iamacyberwarrior.text = "I am a Cyber Warrior";
        }
        UIText.SetActive(true);
        audio.Play();
    }
    void Camera6(){
        Penguin.SetActive(false);
        C1.SetActive(false);
        CyberWarriorScene.SetActive(false);
        UIText.SetActive(false);
        Player.GetComponent<PlayerPenguin>().enabled = true;
        mainCamera.GetComponent<CameraMovement>().enabled = true;
        CyberWarrior.SetActive(true);
        // Destroy takes effect at the end of the frame, so the line after it still runs.
        Destroy(this.gameObject);
        C4.SetActive(false);
    }
    void OnTriggerEnter(Collider other)
      {
        if(other.tag == "Player"){
            CbScene = true;
            Player.GetComponent<Rigidbody>().velocity = Vector3.zero;
            Player.transform.position = Penguin.transform.position;
            Player.transform.rotation = Penguin.transform.rotation;
            mainCamera.transform.position = Penguin.transform.position;
            mainCamera.transform.rotation = Penguin.transform.rotation;
            mainCamera.GetComponent<CameraMovement>().enabled = false;
            Player.GetComponent<PlayerPenguin>().enabled = false;
            C1.SetActive(true);
            audio.Play();
            // Invoke finds these methods by their name strings, so renaming Camera2 to Camera6
            // silently breaks the schedule; each delay counts from this trigger.
            Invoke("Camera2",5f);
            Invoke("Camera3",10f);
            Invoke("Camera4",15f);
            Invoke("Camera5",17f);
            Invoke("Camera6",20f);
        }
      }
}
