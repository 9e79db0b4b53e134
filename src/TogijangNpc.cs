/*
 * Runs a repeating arena betting round. StartTogi runs first one second after Start; it picks two
 * fighter indices and shows their mannequins, names and odds. The betting buttons and input field
 * set the stake and payout. OnClickBetting takes the stake, moves the player to the grandstand and
 * starts the fight two seconds later. Update watches the static win flags and schedules EndTogi
 * once; EndTogi pays a matching bet, clears the round state and queues the next StartTogi.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TogijangNpc : MonoBehaviour
{
    public GameObject player;
    public GameObject[] mannequin;
    public GameObject[] figther;
    public Transform oneManequinFloor;
    public Transform twoManequinFloor;
    public Transform oneFighterFloor;
    public Transform twoFighterFloor;
    /// <summary>
    /// Indices 0 to 5 are chosen in StartTogi. Each one selects the entry in both mannequin and
    /// figther, along with the odds, name and health range.
    /// </summary>
    int oneFigtherNum;
    int twoFigtherNum;
    /// <summary>
    /// Scratch value reused for each fighter's health roll in SpawnFighters.
    /// </summary>
    int randomHp;
    public GameObject oneManequin;
    public GameObject twoManequin;
    public static GameObject oneFighter;
    public static GameObject twoFighter;
    /// <summary>
    /// Polled by Update; this class only clears them, in EndTogi.
    /// </summary>
    public static bool team1Win;
    public static bool team2Win;
    /// <summary>
    /// Set once EndTogi has been scheduled, so Update does not schedule it again every frame while
    /// a win flag stays true. EndTogi clears it.
    /// </summary>
    public static bool resetTriger;

    public GameObject[] winParticle;
    public Transform endPosition;
    public GameObject team1WinText;
    public GameObject team2WinText;

    public GameObject QBenefit;
    public TMP_Text QB1Text;
    public TMP_Text QB2Text;
    public TMP_Text QBF1Text;
    public TMP_Text QBF2Text;

    public GameObject Betting;
    public TMP_Text BetName;
    public TMP_Text BetBenefit;
    /// <summary>
    /// Payout multipliers for each side, rolled per round in StartTogi and equal to 1 until then.
    /// </summary>
    float _1pProdict = 1f;
    float _2pProdict = 1f;
    public TMP_Text prodictMoney;
    public TMP_InputField inputMoney;
    public GameObject noMoney;
    /// <summary>
    /// Amount paid on a won bet. InputValueChange sets it as a preview, and OnClickBetting sets it
    /// again from the displayed text.
    /// </summary>
    int winGetMoney;
    bool isBet;
    /// <summary>
    /// At most one of these is true: each betting button sets its own flag and clears the other.
    /// </summary>
    bool betTeam1;
    bool betTeam2;

    public Transform grandstand;
    public GameObject togiWall;

    string _1pFigtherName;
    string _2pFigtherName;

    /// <summary>
    /// Rolled odds for each side before they are copied into the multipliers.
    /// </summary>
    float rp;
    float rp2;

    /// <summary>
    /// Count of won bets. EndTogi only ever adds to it, and at 10 it unlocks the gambler
    /// achievement.
    /// </summary>
    public int achiveArena;
    private void Start()
    {
        // The first round is set up one second after the scene starts; later rounds are queued by
        // EndTogi.
        Invoke("StartTogi", 1f);
    }
    private void Update()
    {
        if(team1Win || team2Win)
        {
            if (!resetTriger)
            {
                // Fighters and mannequins stay for three seconds after a win before EndTogi clears
                // them.
                Invoke("EndTogi", 3f);
                resetTriger = true;
            }
        }
    }
    void StartTogi()
    {
        // Integer Range excludes the top value, giving 0 to 5, one per case below. Both sides may
        // get the same fighter, and the mannequin and figther arrays need at least six entries.
        oneFigtherNum = UnityEngine.Random.Range(0, 6);
        twoFigtherNum = UnityEngine.Random.Range(0, 6);
        oneManequin = Instantiate(mannequin[oneFigtherNum], oneManequinFloor.position, mannequin[oneFigtherNum].transform.rotation);
        twoManequin = Instantiate(mannequin[twoFigtherNum], twoManequinFloor.position, mannequin[twoFigtherNum].transform.rotation);

        team1WinText.SetActive(false);
        team2WinText.SetActive(false);

        foreach (GameObject particle in winParticle)
        {
            particle.SetActive(false);
        }

        // Each case sets a name and rolls odds in its own range, kept to two decimals. For
        // example, a roll of 2.347 becomes Round(234.7) = 235, and times 0.01 gives 2.35.
        switch (oneFigtherNum)
        {
            case 0:
                _1pFigtherName = "Axe Man";
                rp = UnityEngine.Random.Range(1.8f, 2.51f);
                rp = Mathf.Round(rp * 100) * 0.01f;
                _1pProdict = rp;
                break;
            case 1:
                _1pFigtherName = "Rifle Girl";
                rp = UnityEngine.Random.Range(1.8f, 2.51f);
                rp = Mathf.Round(rp * 100) * 0.01f;
                _1pProdict = rp;
                break;
            case 2:
                _1pFigtherName = "Fighter";
                rp = UnityEngine.Random.Range(1.4f, 2.01f);
                rp = Mathf.Round(rp * 100) * 0.01f;
                _1pProdict = rp;
                break;
            case 3:
                _1pFigtherName = "Fire Dance Boy";
                rp = UnityEngine.Random.Range(1.2f, 1.61f);
                rp = Mathf.Round(rp * 100) * 0.01f;
                _1pProdict = rp;
                break;
            case 4:
                _1pFigtherName = "SwordMaster Penguin";
                rp = UnityEngine.Random.Range(2f, 4.01f);
                rp = Mathf.Round(rp * 100) * 0.01f;
                _1pProdict = rp;
                break;
            case 5:
                _1pFigtherName = "Minicopter";
                rp = UnityEngine.Random.Range(1.1f, 1.51f);
                rp = Mathf.Round(rp * 100) * 0.01f;
                _1pProdict = rp;
                break;
        }
        // Shown in the odds help panel, which QuestionBenefitOn and QuestionBenefitOff toggle.
        QB1Text.text = _1pProdict.ToString();
        QBF1Text.text = _1pFigtherName;

        // Same table as above for side two, written into separate fields.
        switch (twoFigtherNum)
        {
            case 0:
                _2pFigtherName = "Axe Man";
                rp2 = UnityEngine.Random.Range(1.8f, 2.51f);
                rp2 = Mathf.Round(rp2 * 100) * 0.01f;
                _2pProdict = rp2;
                break;
            case 1:
                _2pFigtherName = "Rifle Girl";
                rp2 = UnityEngine.Random.Range(1.8f, 2.51f);
                rp2 = Mathf.Round(rp2 * 100) * 0.01f;
                _2pProdict = rp2;
                break;
            case 2:
                _2pFigtherName = "Fighter";
                rp2 = UnityEngine.Random.Range(1.4f, 2.01f);
                rp2 = Mathf.Round(rp2 * 100) * 0.01f;
                _2pProdict = rp2;
                break;
            case 3:
                _2pFigtherName = "Fire Dance Boy";
                rp2 = UnityEngine.Random.Range(1.2f, 1.61f);
                rp2 = Mathf.Round(rp2 * 100) * 0.01f;
                _2pProdict = rp2;
                break;
            case 4:
                _2pFigtherName = "SwordMaster Penguin";
                rp2 = UnityEngine.Random.Range(2f, 4.01f);
                rp2 = Mathf.Round(rp2 * 100) * 0.01f;
                _2pProdict = rp2;
                break;
            case 5:
                _2pFigtherName = "Minicopter";
                rp2 = UnityEngine.Random.Range(1.1f, 1.51f);
                rp2 = Mathf.Round(rp2 * 100) * 0.01f;
                _2pProdict = rp2;
                break;
        }
        QB2Text.text = _2pProdict.ToString();
        QBF2Text.text = _2pFigtherName;
    }
    void StartTogiKyoki()
    {
        // Invoke only calls a method by name, so this wrapper is what starts the coroutine.
        StartCoroutine(SpawnFighters());
    }
    IEnumerator SpawnFighters()
    {
        // Fighters use the same indices as the mannequins, so each side fights as the fighter its
        // odds were rolled for. They are held in static fields so EndTogi can destroy them.
        oneFighter = Instantiate(figther[oneFigtherNum], oneFighterFloor.position, figther[oneFigtherNum].transform.rotation);
        twoFighter = Instantiate(figther[twoFigtherNum], twoFighterFloor.position, figther[twoFigtherNum].transform.rotation);
        // These short waits spread the setup over several frames. Each wait lasts at least one
        // frame and scales with Time.timeScale.
        yield return new WaitForSeconds(0.1f);
        // Each side gets its own layer after spawning.
        oneFighter.layer = 17;
        twoFighter.layer = 18;
        yield return new WaitForSeconds(0.1f);
        // Indices 4 and 5 use their own component types, and all others use EnemyTogijang. Each
        // fighter's target is the other side's fighter.
        if (oneFigtherNum == 4)
        {
            EnemyTogijangPeguin togijangPeguin = oneFighter.GetComponent<EnemyTogijangPeguin>();
        yield return new WaitForSeconds(0.1f);
            // Integer ranges exclude the top value, so this gives 250 to 500 health; the
            // helicopter below gets 150 to 250.
            randomHp = UnityEngine.Random.Range(250, 501);
            togijangPeguin.target = twoFighter;
            togijangPeguin.curHealth = randomHp;
        }
        else if (oneFigtherNum == 5)
        {
            EnemyTogijangHelicop togijangHelicop = oneFighter.GetComponent<EnemyTogijangHelicop>();
        yield return new WaitForSeconds(0.1f);
            randomHp = UnityEngine.Random.Range(150, 251);
            togijangHelicop.target = twoFighter;
            togijangHelicop.curHealth = randomHp;
        }
        else
        {
            EnemyTogijang togijang = oneFighter.GetComponent<EnemyTogijang>();
        yield return new WaitForSeconds(0.1f);
            togijang.target = twoFighter;
            // Health per fighter type: 0 gives 500 to 1000, 1 and 3 give 300 to 600, and 2 gives
            // 600 to 1200.
            switch (oneFigtherNum)
            {
                case 0:
                    randomHp = UnityEngine.Random.Range(500, 1001);
                    togijang.curHealth = randomHp;
                    break;
                case 1:
                    randomHp = UnityEngine.Random.Range(300, 601);
                    togijang.curHealth = randomHp;
                    break;
                case 2:
                    randomHp = UnityEngine.Random.Range(600, 1201);
                    togijang.curHealth = randomHp;
                    break;
                case 3:
                    randomHp = UnityEngine.Random.Range(300, 601);
                    togijang.curHealth = randomHp;
                    break;
            }
        }
        yield return new WaitForSeconds(0.1f);
        if (twoFigtherNum == 4)
        {
            // Side two mirrors side one, but sets health before target.
            EnemyTogijangPeguin togijangPeguin = twoFighter.GetComponent<EnemyTogijangPeguin>();
            yield return new WaitForSeconds(0.1f);
            
            randomHp = UnityEngine.Random.Range(250, 501);
            togijangPeguin.curHealth = randomHp;
            togijangPeguin.target = oneFighter;
        }
        else if (twoFigtherNum == 5)
        {
            EnemyTogijangHelicop togijangHelicop = twoFighter.GetComponent<EnemyTogijangHelicop>();
            yield return new WaitForSeconds(0.1f);
            randomHp = UnityEngine.Random.Range(150, 251);
            togijangHelicop.curHealth = randomHp;
            togijangHelicop.target = oneFighter;
        }
        else
        {
            EnemyTogijang togijang2 = twoFighter.GetComponent<EnemyTogijang>();
            yield return new WaitForSeconds(0.1f);
            togijang2.target = oneFighter;
            switch (twoFigtherNum)
            {
                case 0:
                    randomHp = UnityEngine.Random.Range(500, 1001);
                    togijang2.curHealth = randomHp;
                    break;
                case 1:
                    randomHp = UnityEngine.Random.Range(300, 601);
                    togijang2.curHealth = randomHp;
                    break;
                case 2:
                    randomHp = UnityEngine.Random.Range(600, 1201);
                    togijang2.curHealth = randomHp;
                    break;
                case 3:
                    randomHp = UnityEngine.Random.Range(300, 601);
                    togijang2.curHealth = randomHp;
                    break;
            }
        }
    }
    void EndTogi()
    {
        // Clears both fighters and both mannequins before the results are shown.
        Destroy(oneFighter);
        Destroy(twoFighter);
        Destroy(oneManequin);
        Destroy(twoManequin);

        // Both win flags are checked independently. If both were true, both texts would show and a
        // bet on either side would pay.
        if (team1Win)
        {
            team1WinText.SetActive(true);
            if (betTeam1)
            {
                // Pays the whole winGetMoney, which is the stake times the odds; the stake itself
                // was already deducted in OnClickBetting. For example, 100 staked at 2.35 pays
                // 235, a net gain of 135.
                DataManager.instance._playerData.PlayerMoney += winGetMoney;
                foreach (GameObject a in winParticle)
                {
                    a.SetActive(true);
                }
                // One count per won bet.
                achiveArena++;
            }
        }
        if (team2Win)
        {
            team2WinText.SetActive(true);
            if (betTeam2)
            {
                DataManager.instance._playerData.PlayerMoney += winGetMoney;
                foreach (GameObject a in winParticle)
                {
                    a.SetActive(true);
                }
                achiveArena++;
            }
        }

        // The progression key makes the unlock and save happen once; later wins past 10 skip this
        // block.
        if (achiveArena >= 10)
        {
            if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("Best gambler"))
            {
                DataManager.instance._playerData.ContentsProgression.Add("Best gambler", 1);
                SteamManager.instance.UnlockAchievements("Best gambler");
                DataManager.instance.DataSaving();
            }
        }

        // Clearing the flags and resetTriger lets Update react to the next round's win.
        team1Win = false;
        team2Win = false;
        resetTriger = false;
        betTeam1 = false;
        betTeam2 = false;

        // The player is sent back at 4 seconds, and the next round's mannequins and odds appear at
        // 5.
        Invoke("BackTogi", 4f);
        Invoke("StartTogi", 5f);
    }
    void BackTogi()
    {
        // Drops the arena wall raised by OnClickBetting and returns the player to endPosition.
        togiWall.SetActive(false);
        player.transform.position = endPosition.position;
    }

    public void QuestionBenefitOn()
    {
        QBenefit.SetActive(true);
    }
    public void QuestionBenefitOff()
    {
        QBenefit.SetActive(false);
    }

    public void BettingTeam1()
    {
        // Opens the bet panel for side one with a cleared stake. It also frees and shows the
        // cursor and disables StaticInfoholder.PlayerCM while the panel is open.
        Betting.SetActive(true);
        ResetInputMoney();
        BetBenefit.text = _1pProdict.ToString();
        BetName.text = _1pFigtherName;
        BetName.color = Color.red;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        StaticInfoholder.PlayerCM.enabled = false;

        betTeam1 = true;
        betTeam2 = false;
    }
    public void BettingTeam2()
    {
        // Same as BettingTeam1, but for side two and shown in blue.
        Betting.SetActive(true);
        ResetInputMoney();
        BetBenefit.text = _2pProdict.ToString();
        BetName.text = _2pFigtherName;
        BetName.color = Color.blue;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        StaticInfoholder.PlayerCM.enabled = false;
        betTeam2 = true;
        betTeam1 = false;
    }
    public void InputValueChange()
    {
        // Recomputes the preview payout as stake times odds, cut to an int: 33 at 1.55 gives
        // 51.15, shown as 51. The odds are applied as whole hundredths, so 100 at 2.35 gives
        // exactly 235; a stake that is not a number counts as 0.
        double.TryParse(inputMoney.text, out double payout);
        if (betTeam1)
        {
            // Whichever bet flag is set picks the multiplier; with neither set, the payout stays
            // equal to the stake.
            payout = payout * Math.Round(_1pProdict * 100) / 100;
        }
        if (betTeam2)
        {
            payout = payout * Math.Round(_2pProdict * 100) / 100;
        }
        winGetMoney = (int)payout;
        prodictMoney.text = winGetMoney.ToString();
    }
    public void OnClickBetting()
    {
        int curMoney = DataManager.instance._playerData.PlayerMoney;
        // Refused when the stake exceeds the balance or either value is not positive, a stake that
        // is not a whole number counting as 0; the stake is only deducted after these checks pass.
        int.TryParse(inputMoney.text, out int betMoney);
        if(curMoney < betMoney || curMoney <= 0 || betMoney <= 0)
        {
            StartCoroutine(NoMoney());
            return;
        }
        else
        {
            DataManager.instance._playerData.PlayerMoney -= betMoney;
        }

        // The payout is read back from the preview text, which InputValueChange and
        // ResetInputMoney fill with an integer.
        winGetMoney = int.Parse(prodictMoney.text);
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        StaticInfoholder.PlayerCM.enabled = true;
        Betting.SetActive(false);
        // Runs in this order: relock the cursor and controls, close the panel, move the player and
        // raise the wall, then spawn the fighters two seconds later.
        player.transform.position = grandstand.position;
        togiWall.SetActive(true);
        Invoke("StartTogiKyoki", 2f);
    }
    IEnumerator NoMoney()
    {
        // On a refused bet, shows the warning for two seconds, closes the panel and clears the bet
        // choice, so a later win pays nothing. The balance is left unchanged.
        noMoney.SetActive(true);
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        Betting.SetActive(false);
        betTeam1 = false;
        betTeam2 = false;
        StaticInfoholder.PlayerCM.enabled = true;
        yield return new WaitForSeconds(2f);
        noMoney.SetActive(false);
    }
    void ResetInputMoney()
    {
        // Clears the stake, the preview and the payout, so a newly opened panel does not keep the
        // last amount.
        inputMoney.text = "0";
        prodictMoney.text = "0";
        winGetMoney = 0;
    }
}
