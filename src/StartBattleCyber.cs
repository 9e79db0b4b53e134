/*
 * Starts the cyber warrior fight when the player walks into this trigger. Ends it once the player
 * is more than 40 units from this object, switching the music and the two UI panels on and off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartBattleCyber : MonoBehaviour
{
    public GameObject player;
    public GameObject cyberWarrior;
    private BoxCollider boxCollider;
    private AudioSource audio;
    public GameObject UICyberText;
    public GameObject UICyberHp;

    private bool _onFight = false;

    void Awake()
    {
        boxCollider = GetComponent<BoxCollider>();
        audio = GetComponent<AudioSource>();
    }
    
    void Update()
    {
        if (_onFight)
        {
            RangeIn();
        }
    }

    void RangeIn()
    {
        if ((player.transform.position - transform.position).magnitude > 40)
        {
            StartCoroutine(ExitFight());
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (!_onFight)
            {
                // The collider stays off during the fight so the trigger cannot fire again.
                // ExitFight turns it back on.
                boxCollider.enabled = false;
                audio.Play();
                UICyberText.SetActive(true);
                UICyberHp.SetActive(true);
                cyberWarrior.GetComponent<CyberWarrior>().fuckEnabled = false;
                cyberWarrior.GetComponent<CyberWarrior>().FightStart();
                _onFight = true;
            }
        }
    }

    IEnumerator ExitFight()
    {
        audio.Stop();
        UICyberText.SetActive(false);
        UICyberHp.SetActive(false);
        // _onFight drops before the wait, so Update stops calling RangeIn and no second ExitFight
        // starts.
        _onFight = false;
        cyberWarrior.GetComponent<CyberWarrior>().fuckEnabled = true;
        yield return new WaitForSeconds(0.1f);
        boxCollider.enabled = true;
    }
}
