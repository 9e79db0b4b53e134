/*
 * Runs the sphinx boss fight: an intro dialog, then a chain of random attack patterns that lasts
 * until quiz answers drain the sphinx's health. Attack picks one of five patterns, and each
 * pattern's coroutine calls Attack again when it finishes. In this class, health changes only
 * through correct quiz answers, at 500 each. When health reaches 0, Die breaks the chain, clears
 * the animation flags, hides the boss UI and records the win. If the win is already saved, Start
 * only shows the dead pose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using TMPro;

public class Spinks : MonoBehaviour
{
    public int curHealth = 2500;
    public int MaxHealth = 2500;

    public GameObject SpinkHPBar;
    public GameObject SpinkName;
    public Camera SpinksCamera;
    public GameObject UIText;
    AudioSource audio;
    Animator anim;
    TextMeshProUGUI text;

    /// <summary>
    /// DieDie deactivates this object once the death animation has run for 4 s.
    /// </summary>
    public GameObject 사막벽;
    enum Pattern
    {
        quiz,
        maze,
        pyramid,
        fire,
        oneban
    }

    public GameObject FoxHead;
    public GameObject button1;
    public GameObject button2;

    public GameObject Pyramid;
    public GameObject OneBan;
    public Transform MouthVector;

    public bool startriggerOn = false;

    /// <summary>
    /// The two lists are parallel: the question at an index is judged by the answer at the same
    /// index, so their order and length must match.
    /// </summary>
    private List<string> quizProblem = new List<string>();
    private List<bool> quizAnswer = new List<bool>();
    private bool answeris;


    // Start is called before the first frame update
    void Start()
    {

        anim = gameObject.GetComponent<Animator>();

        // With a saved win the fight never starts: there is no dialog, no quiz setup, and audio
        // stays unassigned.
        if (DataManager.instance._playerData.ContentsProgression.ContainsKey("destroy the sphinx"))
        {
            anim.SetBool("IsDie", true);
        }
        else
        {
            audio = gameObject.GetComponent<AudioSource>();
            Dialog();
            quizSetting();
        }

    }
    void quizSetting()
    {
        // Option 0 fills English questions and option 1 Korean ones. Both share the answer list
        // below.
        if (DataManager.instance._playerData.LanguageOption == 0)
        {
            quizProblem.Add("Are you going to refund this penguin game?");
            quizProblem.Add("The price of the penguin game is 4.99$");
            quizProblem.Add("Penguin game has killer whales.");
            quizProblem.Add("Foxes are in the cat family.");
            quizProblem.Add("Pyramids exist only in the desert.");
            quizProblem.Add("There are 43 foxes in the desert.");
            quizProblem.Add("Cactus spines are evolved leaves.");
            quizProblem.Add("A camel's hump stores water.");
            quizProblem.Add("penguin is cute");
        }
        else if (DataManager.instance._playerData.LanguageOption == 1)
        {
            quizProblem.Add("당신은 이 펭귄게임을 환불할 것인가?");
            quizProblem.Add("펭귄 게임의 가격은 4.99달러이다.");
            quizProblem.Add("펭귄 게임에는 범고래가 나온다.");
            quizProblem.Add("여우는 고양이과이다.");
            quizProblem.Add("피라미드는 사막에만 존재한다.");
            quizProblem.Add("사막에 있는 여우는 전부 43마리이다.");
            quizProblem.Add("선인장의 가시는 잎이 진화한 형태이다.");
            quizProblem.Add("낙타의 혹에는 물이 저장되어있다.");
            quizProblem.Add("펭귄은 귀엽다.");
        }


        // Nine answers, one per question, in question order.
        quizAnswer.Add(false);
        quizAnswer.Add(true);
        quizAnswer.Add(true);
        quizAnswer.Add(false);
        quizAnswer.Add(false);
        quizAnswer.Add(true);
        quizAnswer.Add(true);
        quizAnswer.Add(false);
        quizAnswer.Add(true);
    }

    void Dialog()
    {
        StartCoroutine(DialogScene());
    }

    IEnumerator DialogScene()
    {

        if (DataManager.instance._playerData.LanguageOption == 0)
        {
            // Only option 0 sets the intro line. Otherwise UIText keeps the text it already holds.
            UIText.GetComponentsInChildren<TextMeshProUGUI>()[0].SetText("[I am the Sphinx, God of the Desert]");
        }


        // Arms the contact damage in OnTriggerEnter; Die disarms it.
        startriggerOn = true;
        SpinksCamera.enabled = true;
        anim.enabled = true;
        anim.SetTrigger("IsTrigger");
        // The intro takes 3 s until the text and audio, 6 s more until the dance, 2 s more until
        // the cutscene camera hides and the HP bar shows, and 2 s before the first attack: 13 s in
        // all.
        yield return new WaitForSeconds(3f);
        UIText.SetActive(true);
        audio.enabled = true;
        yield return new WaitForSeconds(6f);

        anim.SetBool("IsDance", true);
        yield return new WaitForSeconds(2f);
        UIText.SetActive(false);
        SpinksCamera.enabled = false;
        SpinkHPBar.SetActive(true);
        SpinkName.SetActive(true);

        yield return new WaitForSeconds(2f);
        Attack();
    }



    void Attack()
    {

        anim.SetBool("IsDance", true);
        // Int Range excludes 5, so the cases 0 to 4 are equally likely.
        switch (UnityEngine.Random.Range(0, 5))
        {
            case 0:
                Fire();
                break;
            case 1:
                Quiz();
                break;
            case 2:
                oneban();
                break;
            case 3:
                PyrimidAttack();
                break;
            case 4:
                Jump();
                break;
        }
        // StartCoroutine runs the chosen coroutine up to its first yield before it returns. This
        // line therefore runs after any flag the pattern set before that yield.
        anim.SetBool("IsDance", false);


    }


    void Fire()
    {
        StartCoroutine(FireAttack());
    }

    IEnumerator FireAttack()
    {

        yield return new WaitForSeconds(1f);
        anim.SetBool("IsDance", false);
        anim.SetBool("IsFire", true);
        // The fire pose lasts 20 s, then comes 1 s of dancing before the next pattern.
        yield return new WaitForSeconds(20f);
        anim.SetBool("IsFire", false);
        anim.SetBool("IsDance", true);
        yield return new WaitForSeconds(1f);
        anim.SetBool("IsDance", true);
        Attack();
    }


    void Quiz()
    {
        StartCoroutine(QuizTime());
    }

    IEnumerator QuizTime()
    {
        yield return new WaitForSeconds(1f);
        UIText.GetComponentsInChildren<TextMeshProUGUI>()[0].SetText("QUIZ");
        UIText.SetActive(true);
        yield return new WaitForSeconds(2f);

        // Questions can repeat, and the same index picks the matching answer.
        int index = UnityEngine.Random.Range(0, quizProblem.Count);

        UIText.GetComponentsInChildren<TextMeshProUGUI>()[0].SetText(quizProblem[index]);
        bool ans = quizAnswer[index];

        // Frees the cursor and pauses the player's camera control with the camera turned toward
        // the sphinx. Quizprice restores both.
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        StaticInfoholder.PlayerCM.enabled = false;
        StaticInfoholder.PlayerCM.transform.LookAt(gameObject.transform);

        var b1 = button1.GetComponent<Button>();
        var b2 = button2.GetComponent<Button>();
        // Clears the listeners added for the previous question, so one click can't run both
        // handlers.
        b1.onClick.RemoveAllListeners();
        b2.onClick.RemoveAllListeners();

        // button1 always means true: for a true statement it calls Answer and for a false one
        // Wronganswer, and button2 does the reverse.
        if (ans)
        {
            b1.onClick.AddListener(Answer);
            b2.onClick.AddListener(Wronganswer);
        }
        else
        {
            b1.onClick.AddListener(Wronganswer);
            b2.onClick.AddListener(Answer);
        }
        button1.SetActive(true);
        button2.SetActive(true);
    }

    void Wronganswer()
    {
        answeris = false;
        Quizprice();
    }

    void Answer()
    {
        answeris = true;
        Quizprice();
    }

    void Quizprice()
    {

        Cursor.visible = false;
        button1.SetActive(false);
        button2.SetActive(false);

        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        if (answeris)
        {
            UIText.GetComponentsInChildren<TextMeshProUGUI>()[0].SetText("Currect!!!!!!!!!!!!!!!!!!!");
            // Starting from 2500, four right answers go through Damage and bring health to 500.
            // The fifth takes it to 0 and calls Die, and Attack isn't called again.
            if(curHealth == 500)
            {
                curHealth -= 500;
                Die();
            }

            else
            {
                StartCoroutine(Damage());
            }

        }
        else
        {
            UIText.GetComponentsInChildren<TextMeshProUGUI>()[0].SetText("Wrong!!!!!!!!!!!!!!!!!!!");
            // A wrong answer costs nothing, and the next pattern starts after 3 s.
            StartCoroutine(NotDamage());
        }

        StaticInfoholder.PlayerCM.enabled = true;
    }


    IEnumerator NotDamage()
    {

        yield return new WaitForSeconds(3f);
        UIText.SetActive(false);
        anim.SetBool("IsDance", true);
        Attack();
    }

    IEnumerator Damage()
    {
        anim.SetBool("IsCurrect", true);
        // Health drops at once, before the 3 s and 2 s waits that lead to the next pattern.
        curHealth -= 500;
        yield return new WaitForSeconds(3f);
        anim.SetBool("IsCurrect", false);
        anim.SetBool("IsDance", true);
        yield return new WaitForSeconds(2f);

        UIText.SetActive(false);
        anim.SetBool("IsDance", true);
        Attack();
    }

    void PyrimidAttack()
    {
        StartCoroutine(PyrimidAttackCoroutine());
    }

    IEnumerator PyrimidAttackCoroutine()
    {

        anim.SetBool("IsDance", false);
        anim.SetBool("IsPyrimid", true);
        yield return new WaitForSeconds(2f);
        // 16 pyramids, 0.4 s apart, so about 6.4 s of launching.
        for (int i = 0; i < 16; i++)
        {
            var cloneprimid = Instantiate(Pyramid, MouthVector.position, MouthVector.rotation);
            var pyramidrigidbody = cloneprimid.GetComponent<Rigidbody>();
            int speed = UnityEngine.Random.Range(50, 300);
            // Only the camera's forward is scaled by speed (50 to 299), and the sphinx's forward
            // adds one unit. The pyramids therefore fly roughly opposite to where the player
            // camera faces.
            pyramidrigidbody.velocity = transform.forward - (StaticInfoholder.PlayerCM.transform.forward) * speed;
            yield return new WaitForSeconds(0.4f);
        }
        yield return new WaitForSeconds(0.1f);
        anim.SetBool("IsPyrimid", false);
        anim.SetBool("IsDance", true);
        Attack();
    }

    void oneban()
    {
        StartCoroutine(OnBan());
    }


    IEnumerator OnBan()
    {
        yield return new WaitForSeconds(1f);
        // Keeps every spawned bullet so all 100 can be removed together when the volley ends.
        GameObject[] bulletArr = new GameObject[100];
        for (int i = 0; i < 100; i++)
        {
            // The offsets are on world x (-50 to 49) and z (-200 to 199), not on local axes. At
            // 0.1 s per bullet, spawning takes about 10 s.
            int zOffset = UnityEngine.Random.Range(-200, 200);
            int xOffset = UnityEngine.Random.Range(-50, 50);
            var pos = gameObject.transform.position;
            pos.z += zOffset;
            pos.x += xOffset;
            var clonebullet = Instantiate(OneBan, pos, gameObject.transform.rotation);
            var ClonebulletRigid = clonebullet.GetComponent<Rigidbody>();
            ClonebulletRigid.velocity = transform.forward * 100f;
            bulletArr[i] = clonebullet;
            yield return new WaitForSeconds(0.1f);
        }
        foreach (GameObject b in bulletArr)
        {
            Destroy(b);
        }
        yield return new WaitForSeconds(0.1f);
        anim.SetBool("IsDance", true);
        Attack();
    }

    void Jump()
    {
        StartCoroutine(jumping());
    }

    IEnumerator jumping()
    {
        yield return new WaitForSeconds(0.1f);
        anim.SetBool("IsJump", true);
        // The jump is only an animation flag held for 5 s. No movement happens here.
        yield return new WaitForSeconds(5f);
        anim.SetBool("IsJump", false);
        Attack();
    }

    void Die()
    {
        // Contact damage turns off at once, before the 0.1 s wait.
        startriggerOn = false;
        StartCoroutine(DieDie());
    }

    IEnumerator DieDie()
    {

        yield return new WaitForSeconds(0.1f);
        // Clears each bool flag that a pattern sets, so none stays on under the death animation.
        anim.SetBool("IsDance", false);
        anim.SetBool("IsFire", false);
        anim.SetBool("IsJump", false);
        anim.SetBool("IsPyrimid", false);
        anim.SetBool("IsCurrect", false);

        anim.SetBool("IsDie", true);
        yield return new WaitForSeconds(4f);
        사막벽.SetActive(false);
        UIText.SetActive(false);
        SpinksCamera.enabled = false;
        SpinkHPBar.SetActive(false);
        SpinkName.SetActive(false);

        // Records the win, unlocks the achievement and saves, only once. The same key makes Start
        // and SpinksTrigger skip the fight later.
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("destroy the sphinx"))
        {
            DataManager.instance._playerData.ContentsProgression.Add("destroy the sphinx", 1);
            SteamManager.instance.UnlockAchievements("destroy the sphinx");
            DataManager.instance.DataSaving();
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && startriggerOn == true)
        {
            // Costs 150 health on every trigger entry while the boss lives, with no cooldown.
            StaticInfoholder.PlayerTransform.GetComponent<PlayerPenguin>().health -= 150;
        }
    }
}
