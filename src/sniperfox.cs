/*
 * Runs a stationary sniper enemy. It scans for the player once a second, fires a fast bullet with
 * a 2 second cooldown, takes weapon damage, and removes itself 1.5 seconds after its health
 * reaches zero. Update drives the scan and the death check, while _isTarget, _isAttack and _isDie
 * keep each coroutine from starting twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class sniperfox : MonoBehaviour
{

    GameObject target;


    public Transform bulletPos;

    public GameObject gunBullet;

    public int curHealth;
    public int maxHealth;

    BoxCollider _boxCollider;
    CapsuleCollider _capsuleCollider;

    Rigidbody _rigid;

    AudioSource _audio;
    public AudioClip audioShot;

    bool _isDie;

    bool _isAttack;

    bool _isHit;

    bool _isTarget;


    void Start()
    {
        _rigid = GetComponent<Rigidbody>();
        _capsuleCollider = GetComponent<CapsuleCollider>();
        _boxCollider = GetComponent<BoxCollider>();
        _audio = GetComponent<AudioSource>();
        // The target is the player transform held by StaticInfoholder, which must be set before
        // this Start runs.
        target = StaticInfoholder.PlayerTransform.gameObject;
    }

    void Update()
    {

        // Runs each frame; once health is zero it starts OnDie once.
        Die();
        if (!_isDie && !_isTarget)
        {

            // The flag stays set through the one-second wait, so only one scan runs at a time.
            _isTarget = true;
            StartCoroutine(Targeting());
        }

    }

    IEnumerator Targeting()
    {
        yield return new WaitForSeconds(1f);

        // Clears the flag set by Update, so the next frame starts the next scan.
        _isTarget = !_isTarget;

        float targetRadius = 0f;
        float targetRange = 0f;

        targetRadius = 40f;
        targetRange = 90f;

        // Sweeps a sphere of radius 40 up to 90 units ahead on the Player layer, so the player is
        // found across a wide area.
        RaycastHit[] rayHits = Physics.SphereCastAll(transform.position,
            targetRadius,
            transform.forward,
            targetRange, LayerMask.GetMask("Player"));

        if (rayHits.Length > 0 && !_isAttack)
        {
            StartCoroutine(Attack());
        }
    }
    IEnumerator Attack()
    {


        _isAttack = true;

        Vector3 targetPos = target.transform.position;

        // The bullet spawns with bulletPos's rotation from before the LookAt, so only its velocity
        // uses the new aim.
        GameObject instantGunBullet = Instantiate(gunBullet, bulletPos.position, bulletPos.rotation);
        bulletPos.transform.LookAt(targetPos);
        Rigidbody rigidGunBullet = instantGunBullet.GetComponent<Rigidbody>();
        // The bullet travels at 360 units per second toward the player's position at the moment of
        // firing.
        rigidGunBullet.velocity = bulletPos.transform.forward * 360;

        // Flattening the height makes the body turn only around its vertical axis.
        targetPos.y = transform.position.y;
        transform.LookAt(targetPos);
        _audio.clip = audioShot;
        _audio.Play();

        // This wait is the cooldown, because Targeting skips Attack while _isAttack is set.
        yield return new WaitForSeconds(2f);

        _isAttack = false;

    }



    void Die()
    {
        if (curHealth <= 0 && !_isDie)
        {
            _isDie = true;
            StartCoroutine(OnDie());

        }

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Weapon" && !_isDie)
        {
            PenguinWeapon penguWeapon = other.GetComponent<PenguinWeapon>();
            // Every Weapon-tagged collider must carry a PenguinWeapon, since its damage is read
            // without a check.
            curHealth -= penguWeapon.damage;
            if (penguWeapon.type == PenguinWeapon.Type.Melee)
            {
                StartCoroutine(OnDamage());
            }
            if (penguWeapon.type.Equals(PenguinWeapon.Type.Range))
            {
                StartCoroutine(OnDamage());
                // Ranged projectiles are destroyed on hit, while melee weapons stay.
                Destroy(other.gameObject);
            }
        }
    }

    IEnumerator OnDamage()
    {

        _isHit = true;

        yield return new WaitForSeconds(0.2f);



        _isHit = false;

    }

    IEnumerator OnDie()
    {

        yield return new WaitForSeconds(1.5f);

        Destroy(gameObject);

    }
}
