/*
 * Homing projectile that turns toward and closes on target each physics step. The first contact
 * with an Enemy-tagged object, by collision or trigger, starts MissileBoom. It hides the body,
 * shows the particle for 0.8 seconds, then destroys the object. A destroy is also scheduled
 * through SibalSekiya 2 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MissleBullet : EnemyBullet
{
    public bool missile;
    public GameObject missileObj;
    public GameObject missileParticle;
    AudioSource _audio;

    Rigidbody _rigid;
    public Transform target;

    public float moveSpeed;

    bool _delete;
    bool _boom;

    private void Awake()
    {
        _audio = GetComponent<AudioSource>();
        _rigid = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        // Reads target every physics step, so target must be assigned before the first
        // FixedUpdate.
        var startPos = transform.position;
        var destinationPos = target.transform.position;

        Vector3 relative = destinationPos - startPos;
        float distance = relative.magnitude;
        Quaternion lookRotation = Quaternion.LookRotation(relative);

        // The rotation blends 5 * deltaTime of the way toward the target each step, about 0.1 at a
        // 0.02 s step. Position moves straight at moveSpeed, so the heading and the path can
        // differ.
        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, 5 * Time.deltaTime);
        transform.position = Vector3.MoveTowards(startPos, destinationPos, moveSpeed * Time.deltaTime);
    }

    private void Update()
    {
        if (_delete)
        {
            Destroy(gameObject);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Enemy"))
        {
            // StartCoroutine runs MissileBoom up to its first yield before returning. _boom is
            // therefore already true when a second contact arrives in the same frame.
            if (!_boom)
            {
                StartCoroutine(MissileBoom());
                Invoke("SibalSekiya", 2f);
            }

        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            if (!_boom)
            {
                StartCoroutine(MissileBoom());
                Invoke("SibalSekiya", 2f);
            }
        }
    }

    IEnumerator MissileBoom()
    {
        _boom = true;
        _audio.Play();
        missileObj.SetActive(false);
        missileParticle.SetActive(true);
        yield return new WaitForSeconds(0.8f);
        missileParticle.SetActive(false);
        _delete = true;
        Destroy(this.gameObject);
    }

    void SibalSekiya()
    {
        Destroy(this.gameObject);
        Destroy(this.gameObject);
    }
}
