/*
 * Drives one round of the sword rhythm game. The gameReset flag makes Update start the music and
 * use Invoke to schedule the note spawners, the sideways jitter, the score check and the end of
 * the round. Each repeating method reschedules itself only while timeCheck, the seconds since the
 * reset, is below 140. The body gets a sideways impulse every physics step, reversed on Wall or
 * Floor hits. The round ends by restoring player, camera and items.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class SwordGameNote : MonoBehaviour
{
    public GameObject swordGame;
    public GameObject[] notes;
    private AudioSource _audio;
    public AudioClip coldulgi;
    public Transform notePos;
    private Rigidbody _rigid;
    private Animation _animation;
    public Transform smPos;
    public GameObject player;
    public GameObject gameManager;
    public GameObject camera;
    public GameObject swordGameUI;
    public GameObject[] successOrFailed;
    public Transform smResetPos;
    public GameObject swordMasterPenguin;
    public GameObject[] trailEffects;
    private bool _isMoving;
    /// <summary>
    /// Sideways impulse applied each physics step, set to plus or minus 10 by MovingNote. It is
    /// zero until MovingNote first runs.
    /// </summary>
    private int stress;
    private double timeCheck = 0.0f;

    /// <summary>
    /// Static, so it is shared across instances. It is reset to zero only in EndSwordGame.
    /// </summary>
    public static int swordGameScoreCheck;
    public TMP_Text scoreText;
    public GameObject clearText;

    public bool gameReset;

    private bool _isPause;

    [SerializeField]private GameObject katana;

    void Awake()
    {
        _audio = GetComponent<AudioSource>();
        _rigid = GetComponent<Rigidbody>();
        _animation = GetComponentInChildren<Animation>();
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (gameReset)
        {
            transform.position = smResetPos.position;
            timeCheck = 0.0f; //계속 증가해서 0으로 리셋필요
            swordGameUI.SetActive(true);
            clearText.SetActive(true);
            _audio.Play();
            // Times are seconds after the reset. Notes spawn every 3 s from 3 s, faster ones every
            // 2 s from 60 s and every 2.5 s from 98 s. The result shows at 145 s and the round
            // ends at 150 s.
            Invoke("NoteCreate", 3);
            Invoke("NoteCreate3", 60);
            Invoke("NoteCreate2", 98);
            Invoke("MovingNote", 1);
            Invoke("LastScoreCheck", 145);
            Invoke("EndSwordGame", 150);
            Invoke("ClearTextFalse", 2);
            gameReset = false;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape only pauses or resumes the music. The Invoke schedule and timeCheck keep
            // running.
            if (_isPause)
            {
                _isPause = false;
                _audio.Play();
            }
            else
            {
                _isPause = true;
                _audio.Pause();
            }
        }

        timeCheck += Time.deltaTime;
        scoreText.text = swordGameScoreCheck.ToString();
    }

    void FixedUpdate()
    {
        _rigid.AddForce(transform.right * stress, ForceMode.Impulse);
    }

    void MovingNote()
    {
        // Velocity is cleared before each new direction, so a reversal does not have to overcome
        // the old motion.
        _rigid.velocity = Vector3.zero;
        if (Random.Range(0, 2) == 1)
        {
            stress = -10;
        }
        else
        {
            stress = 10;
        }

        if (timeCheck < 140.0f)
        {
            Invoke("MovingNote", 1.5f);
        }
    }

    void ClearTextFalse()
    {
        clearText.SetActive(false);
    }

    void NoteCreate()
    {
        GameObject createNote = Instantiate(notes[0], notePos.position, notePos.rotation);
        // Parenting under swordGame means leftover notes are hidden when EndSwordGame deactivates
        // it.
        createNote.transform.SetParent(swordGame.transform);
        StartCoroutine(NoteMotion());
        // For example, the call near 138 s reschedules for 141 s. That call spawns a note, but
        // timeCheck is past 140, so the chain stops.
        if (timeCheck < 140.0f)
        {
            Invoke("NoteCreate", 3);
        }
    }

    void NoteCreate2()
    {
        GameObject createNote = Instantiate(notes[1], notePos.position, notePos.rotation);
        createNote.transform.SetParent(swordGame.transform);
        StartCoroutine(NoteMotion());
        if (timeCheck < 140.0f)
        {
            Invoke("NoteCreate2", 2.5f);
        }
    }

    void NoteCreate3()
    {
        GameObject createNote = Instantiate(notes[0], notePos.position, notePos.rotation);
        createNote.transform.SetParent(swordGame.transform);
        StartCoroutine(NoteMotion());
        if (timeCheck < 140.0f)
        {
            Invoke("NoteCreate3", 2.0f);
        }
    }

    void LastScoreCheck()
    {
        // A score of 50 or more passes and sets rhytmClear on SwordGame.
        if (swordGameScoreCheck > 49)
        {
            successOrFailed[0].SetActive(true);
            swordMasterPenguin.GetComponent<SwordGame>().rhytmClear = true;
            
        }
        else
        {
            successOrFailed[1].SetActive(true);
        }
    }

    void EndSwordGame()
    {
        swordGame.SetActive(false);
        swordGameUI.SetActive(false);
        successOrFailed[0].SetActive(false);
        successOrFailed[1].SetActive(false);
        player.GetComponent<PlayerPenguin>().UnEquipWeapon();
        gameManager.GetComponent<ItemManager>().enabled = true;
        swordGameScoreCheck = 0;
        // Removes every object tagged EnemyDie before moving player and camera back to smPos.
        foreach (var enemyDie in GameObject.FindGameObjectsWithTag("EnemyDie"))
        {
            Destroy(enemyDie);
        }

        player.transform.position = smPos.position;
        camera.transform.position = smPos.position;
        katana.SetActive(true);
    }

    void OnCollisionEnter(Collision collision)
    {
        // The integer Range excludes its max, so the push is between 150 and 300.
        int random = Random.Range(150, 301);
        if (collision.gameObject.CompareTag("Wall"))
        {
            _rigid.AddForce(transform.right * -random, ForceMode.Impulse);
        }

        if (collision.gameObject.CompareTag("Floor"))
        {
            _rigid.AddForce(transform.right * random, ForceMode.Impulse);
        }
    }

    IEnumerator NoteMotion()
    {
        trailEffects[0].SetActive(true);
        trailEffects[1].SetActive(false);
        _animation.CrossFade("SwordMasterAttack"); // 음표 친 애니메이션 용으로 사용
        yield return new WaitForSeconds(0.5f);
        _animation.CrossFade("SwordMasterIdle");
        trailEffects[1].SetActive(true);
        trailEffects[0].SetActive(false);
    }
}
