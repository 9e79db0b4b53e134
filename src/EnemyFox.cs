/*
 * Runs a fox enemy that, each frame, first checks for death and then walks toward the player and
 * picks an attack. RangeIn turns and moves the fox while the player is within 15 units and the fox
 * is not hit. Targeting casts a short, wide sphere and then a long, thin one along the fox's
 * facing, and so chooses a melee swing (Attack2) or a shot (Attack). The public isAttack and
 * isAttack2 flags keep each attack coroutine from stacking. _isHit, which OnDamage sets for 0.2 s,
 * pauses movement, and player weapons entering the trigger subtract health.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyFox : MonoBehaviour
{
    public GameObject enemyWeapon;
    private GameObject target;
    public TrailRenderer trailEffect;
    public Transform bulletPos;
    public GameObject gunBullet;
    
    public int curHealth;
    public int maxHealth;
    public float moveSpeed;

    private CapsuleCollider _capsuleCollider;
    private Rigidbody _rigid;
    private AudioSource _audio;
    public AudioClip audioSwing;
    public AudioClip audioShot;
    private Animator _animator;

    private bool _isDie;
    private bool _isAttack;
    private bool _isHit;

    public bool isChase;
    public bool isAttack;
    public bool isAttack2;

    private void Start()
    {
        _rigid = GetComponent<Rigidbody>();
        _capsuleCollider = GetComponent<CapsuleCollider>();
        _audio = GetComponent<AudioSource>();
        _animator = GetComponent<Animator>();
        // StaticInfoholder.PlayerTransform must be set before this Start runs, because its
        // gameObject is read once here and cached.
        target = StaticInfoholder.PlayerTransform.gameObject;
    }

    private void Update()
    {
        // Die starts OnDie once, in the first frame with health at 0 or less.
        Die();
        if(!_isDie)
        {
            RangeIn();
            Targeting();
        }
    }

    private void RangeIn()
    {
        Vector3 myPos = transform.position;
        Vector3 targetPos = target.transform.position;

        Vector3 direction = targetPos - myPos;
        // Distance is taken before the y parts are zeroed, so height counts: a fox at (0,0,0) and
        // a player at (3,4,0) give 5, which is inside the 15 range.
        float dist = direction.magnitude;
        direction.y = 0;
        myPos.y = 0;
        targetPos.y = 0;

        if (dist <= 15f && !_isAttack && !_isHit)
        {

            _animator.SetBool("isWalk", true);
            // The flattened direction keeps the fox upright while it turns. Slerp closes 5 ×
            // deltaTime of the gap each frame, about 0.08 at 60 fps.
            Quaternion endR = Quaternion.LookRotation(direction);

            transform.rotation = Quaternion.Slerp(transform.rotation, endR,
            5 * Time.deltaTime);
            if (dist >= 1f)
            {
                // Movement uses the full 3D offset to the player. Inside 1 unit the fox stops
                // moving and drops the walk animation.
                Vector3 dir = target.transform.position - transform.position;
                dir.Normalize();
                transform.position += dir * moveSpeed * Time.deltaTime;
            }
            else
            {
                _animator.SetBool("isWalk", false);
            }
        }
        else
        {
            _animator.SetBool("isWalk", false);
        }
    }

    void Targeting()
    {
        float targetRadius = 1.5f;
        float targetRange = 3f;

        RaycastHit[] rayHits =
            Physics.SphereCastAll(
                transform.position,
                targetRadius,
                transform.forward,
                targetRange,
                LayerMask.GetMask("Player"));

        // The short, wide cast (radius 1.5, range 3) found nothing, so a thinner cast reaching 25
        // units decides whether to shoot.
        if (rayHits.Length == 0)
        {
            targetRadius = 0.5f;
            targetRange = 25f;

            rayHits = Physics.SphereCastAll(
                    transform.position,
                    targetRadius,
                    transform.forward,
                    targetRange,
                    LayerMask.GetMask("Player"));

            if (rayHits.Length != 0 && !isAttack)
                StartCoroutine(Attack());

        }
        else if (rayHits.Length != 0 && !isAttack2)
        {
            // With the player inside the near cast, the fox swings instead of shooting, unless a
            // swing is already running.
            StartCoroutine(Attack2());
        }

    }

    void Die()
    {
        if(curHealth <= 0 && !_isDie)
        {
            _isDie = true;
            StartCoroutine(OnDie());
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Weapon"))
        {
            if(!_isDie)
            {
                PenguinWeapon weapon = other.GetComponent<PenguinWeapon>();
                // Health may reach zero or below here, but death only starts in the next Update's
                // call to Die.
                curHealth -= weapon.damage;
                if (weapon.type == PenguinWeapon.Type.Melee)
                {
                    StartCoroutine(OnDamage());
                }

                if (weapon.type == PenguinWeapon.Type.Range)
                {
                    StartCoroutine(OnDamage());
                    // A ranged hit also removes the projectile object itself.
                    Destroy(other.gameObject);
                }
            }

        }
    }

    IEnumerator Attack()
    {
        isChase = false;
        isAttack = true;

        _animator.SetBool("isAttack", true);
        

        // The shot leaves 0.5 s after the animation flag is set, from the fox's own position, at
        // 10 units per second along its facing. The 2 s wait that follows is the cooldown, so the
        // attack takes 2.5 s in all.
        yield return new WaitForSeconds(0.5f);
        GameObject instantBullet = Instantiate(gunBullet, transform.position, transform.rotation);
        Rigidbody bulletRigid = instantBullet.GetComponent<Rigidbody>();
        bulletRigid.velocity = transform.forward * 10;

        yield return new WaitForSeconds(2f);

        isChase = true;
        isAttack = false;

        _animator.SetBool("isAttack", false);
    }

    IEnumerator Attack2()
    {
        isChase = false;
        isAttack2 = true;

        BoxCollider meleeArea = enemyWeapon.GetComponent<BoxCollider>();

        _animator.SetBool("isAttack2", true);
        // The weapon's BoxCollider stays live for 1 s. Another 1.6 s pass before a new swing can
        // start, 2.6 s in all.
        meleeArea.enabled = true;

        yield return new WaitForSeconds(1f);
        meleeArea.enabled = false;
        yield return new WaitForSeconds(1.6f);

        isChase = true;
        isAttack2 = false;

        _animator.SetBool("isAttack2", false);
    }

    IEnumerator OnDamage()
    {
        _isHit = true;
        yield return new WaitForSeconds(0.2f);
        _isHit = false;
    }

    IEnumerator OnDie()
    {
        _animator.SetTrigger("DoDie");
        // The 1.5 s wait lets the DoDie animation play before the object is removed.
        yield return new WaitForSeconds(1.5f);

        Destroy(this.gameObject);
    }
}
