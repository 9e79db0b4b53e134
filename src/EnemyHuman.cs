/*
 * Controls a melee or gun enemy that chases the player, attacks when the player is in reach,
 * staggers on hits and is removed after dying. Each frame Update checks for death, then RangeIn
 * steers and moves toward target and Targeting sphere-casts ahead to start Attack. The private
 * flags _isAttack and _isHit are shared between these steps. While either is set the enemy neither
 * moves nor starts another attack, so attacks never overlap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyHuman : MonoBehaviour
{
    public enum Type {policeGun, policeBat, fighter};
    public Type enemyType;
    public GameObject enemyWeapon;
    public GameObject target;
    public TrailRenderer trailEffect;
    public Transform bulletPos;
    public GameObject gunBullet;
    public int curHealth;
    public int maxHealth;
    public float moveSpeed;
    CapsuleCollider _capsuleCollider;
    Rigidbody _rigid;
    AudioSource _audio;
    public AudioClip audioSwing;
    public AudioClip audioShot;
    Animator _animator;

    public bool _isDie;
    bool _isAttack;
    bool _isHit;
    
    //강투사 공격 부분
    public BoxCollider punch1;
    public BoxCollider punch2;
    public BoxCollider kick1;
    public BoxCollider kick2;

    void Start()
    {
        _rigid = GetComponent<Rigidbody>();
        _capsuleCollider = GetComponent<CapsuleCollider>();
        _audio = GetComponent<AudioSource>();
        _animator = GetComponent<Animator>();
        
        // target is taken from StaticInfoholder.PlayerTransform at Start, so a later reassignment
        // of PlayerTransform is not picked up.
        target = StaticInfoholder.PlayerTransform.gameObject;
    }

    void Update()
    {
        // Die runs first so that a fatal hit stops chasing and targeting in the same frame.
        Die();
        if(!_isDie){
            RangeIn();
            Targeting();
        }
    }
    void RangeIn(){
        //타겟을 향해 다가가기, 멈추기
        Vector3 myPos = transform.position;
        Vector3 targetPos = target.transform.position;
        Vector3 vecTarget = (targetPos) - (myPos);
        // distance is measured in 3D before y is cleared. The flattened vecTarget is used only for
        // turning, so rotation stays around the vertical axis.
        float distance = vecTarget.magnitude;

        vecTarget.y = 0;
        myPos.y = 0;
        targetPos.y = 0;

        // The enemy chases when within 20 units and neither attacking nor staggered, turning
        // toward the player and moving until within 1 unit. For example, at 8 units away it runs,
        // and at 0.8 it stands.
        if(distance <= 20 && !_isAttack && !_isHit){
                _animator.SetBool("isRun", true);

            Quaternion look = Quaternion.LookRotation(vecTarget);
            transform.rotation = Quaternion.Slerp(transform.rotation, look , 5*Time.deltaTime);
            if(distance >= 1f){
                Vector3 moveVec = target.transform.position - transform.position;
                moveVec.Normalize();
                transform.position += moveVec * moveSpeed * Time.deltaTime;
                _animator.SetFloat("Direction", 0.1f);
            }
            else{
                _animator.SetBool("isRun", false);
            }
        }
        else{
            _animator.SetBool("isRun", false);
        }

    }

    void Targeting(){
        float targetRadius = 0f;
        float targetRange = 0f;

        //무기별 체크
        switch(enemyType){
            case Type.policeBat:
            targetRadius = 0.6f;
            targetRange = 0.3f;
            break;
            case Type.policeGun:
            targetRadius = 2f;
            targetRange = 10f;
            break;
            case Type.fighter:
            targetRadius = 0.6f;
            targetRange = 0.3f;
            break;
        }

        RaycastHit[] rayHits = Physics.SphereCastAll(transform.position, targetRadius, transform.forward, targetRange, LayerMask.GetMask("Player"));

        if(rayHits.Length > 0 && !_isAttack && !_isHit){
            StartCoroutine(Attack());
        }
    }

    void Die(){
        if(curHealth <= 0 && !_isDie){
            _isDie = true;
            StartCoroutine(OnDie());
        }
    }

    void OnTriggerEnter(Collider other) 
    {
		if(other.CompareTag("Weapon") && !_isDie){
            PenguinWeapon imsiWeapon = other.GetComponent<PenguinWeapon>();
            curHealth -= imsiWeapon.damage;
            // Every weapon lowers health, but only Hand and Range hits start the stagger, and
            // Range projectiles are destroyed.
            if(imsiWeapon.type.Equals(PenguinWeapon.Type.Hand)){
                StartCoroutine(OnDamage());
            }
            if(imsiWeapon.type.Equals(PenguinWeapon.Type.Range)){
                StartCoroutine(OnDamage());
                Destroy(other.gameObject);
            }
		}	
    }
    IEnumerator Attack(){
        // _isAttack stays set for the whole coroutine, including cooldowns. For the bat that is
        // 0.2+0.4+1.5 = 2.1 seconds with the hitbox on for 0.4; for the gun it is 0.3+1 = 1.3
        // seconds.
        _isAttack = true;
        switch(enemyType){
            case Type.policeBat:
                 BoxCollider meleeArea = enemyWeapon.GetComponent<BoxCollider>();

                _animator.SetTrigger("isAttack");
                yield return new WaitForSeconds(0.2f);
                trailEffect.enabled = true;
                _audio.clip = audioSwing;
                _audio.Play();
                meleeArea.enabled = true;
                yield return new WaitForSeconds(0.4f);

                meleeArea.enabled = false;
                trailEffect.enabled = false;
                yield return new WaitForSeconds(1.5f);
                break;

            case Type.policeGun:
                _animator.SetTrigger("isShot");
                // The gunner snaps to face the target on the ground plane before firing a bullet
                // at 30 units per second along its facing.
                Vector3 lookVec = new Vector3(target.transform.position.x,transform.position.y,target.transform.position.z);
                transform.LookAt(lookVec);
                yield return new WaitForSeconds(0.3f);
                _audio.clip = audioShot;
                _audio.Play();
                GameObject instantBullet = Instantiate(gunBullet, bulletPos.position, bulletPos.rotation);
                Rigidbody bulletRigid = instantBullet.GetComponent<Rigidbody>();
                bulletRigid.velocity = transform.forward * 30;
                

                yield return new WaitForSeconds(1);
                break;

            case Type.fighter:
                // One of four strikes is picked. Its hitbox is on from the trigger until the
                // wind-up ends, when the swing sound plays and the box is turned off.
                int ranAction = Random.Range(0,4);
                switch(ranAction){
                    case 0 :
                    _animator.SetTrigger("isPunchLeft");
                    punch2.enabled = true;
                    yield return new WaitForSeconds(0.7f);
                    _audio.clip = audioSwing;
                    _audio.Play();
                    punch2.enabled = false;
                    break;

                    case 1 :
                    _animator.SetTrigger("isPunchRight");
                    punch1.enabled = true;
                    yield return new WaitForSeconds(0.7f);
                    _audio.clip = audioSwing;
                    _audio.Play();
                    punch1.enabled = false;
                    break;

                    case 2 :
                    _animator.SetTrigger("isKickRight");
                    kick1.enabled = true;
                    yield return new WaitForSeconds(0.6f);
                    _audio.clip = audioSwing;
                    _audio.Play();
                    kick1.enabled = false;
                    break;

                    case 3 :
                    _animator.SetTrigger("isKickLeft");
                    kick2.enabled = true;
                    yield return new WaitForSeconds(0.5f);
                    _audio.clip = audioSwing;
                    _audio.Play();
                    kick2.enabled = false;
                    break;
                }
                yield return new WaitForSeconds(0.1f);
                break;
        }
        _isAttack = false;
    }
    IEnumerator OnDamage(){
        _animator.SetTrigger("isHit");
        // _isHit pauses chasing and new attacks for 0.2 seconds, but it does not stop an attack
        // already running.
        _isHit = true;
        yield return new WaitForSeconds(0.2f);
        _isHit = false;
    }
    IEnumerator OnDie(){
        _animator.SetTrigger("isDie");
        // The body stays for 1.5 seconds for the death animation before the object is destroyed.
        yield return new WaitForSeconds(1.5f);
        Destroy(this.gameObject);
    }
}
