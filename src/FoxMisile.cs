/*
 * Fires a burst of umpa projectiles from this object's position, one per frame, for about 2.2
 * seconds after Awake. GainPowerTimer sets isUmpa after the delay, and the GainPower loop stops at
 * its next check; until then Umpa clears the flag on each shot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FoxMisile : MonoBehaviour
{

    Rigidbody rigid;

    public Transform target;

    public GameObject umpa;

    public bool isAttack;

    public bool isChase;

    bool isUmpa;

    private void Awake()
    {
        rigid = GetComponent<Rigidbody>();
        StartCoroutine(GainPowerTimer());
        StartCoroutine(GainPower());

    }


    IEnumerator GainPowerTimer()
    {
        yield return new WaitForSeconds(2.2f);

        isUmpa = true;

    }

    IEnumerator GainPower()
    {
        while(!isUmpa)
        {
            Umpa();
            yield return null;
        }
        
    }

    void Umpa()
    {
        GameObject instantMissile = Instantiate(umpa, transform.position, transform.rotation);
        Rigidbody rigidMissile = instantMissile.GetComponent<Rigidbody>();
        // Each projectile leaves at 20 units per second along this object's forward.
        rigidMissile.velocity = transform.forward * 20;
        isUmpa = false;
    }

    private void Update()
    {
    }
}
