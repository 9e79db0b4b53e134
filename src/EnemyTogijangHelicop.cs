/*
 * Controls a flying fighter that takes its side and TogijangNpc target from its layer, as the
 * ground fighters do. Each frame it keeps a standoff distance and sphere-casts ahead to launch a
 * missile. Height comes from two self-rescheduling Invoke loops that push upward, each only while
 * below its height limit. Attack spawns a MissleBullet aimed at the target's transform and then
 * waits 5 s, so at most one missile is launched per 5.2 s. On death it shows dieBoom for 1.5 s,
 * sets the first win flag and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyTogijangHelicop : MonoBehaviour
{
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
    Animation _anim;
    public GameObject dieBoom;
    bool _isDie;
    bool _isAttack;
    bool _isHit;
    /// <summary>
    /// Copied from the layer each Update. Only 17 and 18 choose a target and a cast mask.
    /// </summary>
    int team;

    #region 실행문 함수
    void Start()
    {
        _rigid = GetComponent<Rigidbody>();
        _capsuleCollider = GetComponent<CapsuleCollider>();
        _audio = GetComponent<AudioSource>();
        _anim = GetComponent<Animation>();
        // Starts the lift loop after 2 seconds and the one semiUpcop loop a second later; each
        // reschedules itself, so both run until the object is destroyed.
        Invoke("Upcop", 2.0f);
        Invoke("semiUpcop", 3.0f);
    }
    void Update()
    {
        team = gameObject.layer;
        Die();
        if (!_isDie && target != null)
        {
            RangeIn();
            Targeting();
        }
        if (target == null)
        {
            if (team == 17)
                target = TogijangNpc.twoFighter;
            if(team == 18)
                target = TogijangNpc.oneFighter;
        }
    }
    #endregion
    #region 추적함수
    void RangeIn() //사정거리에 타겟이 들어왔을 때 타겟으로 이동하는 함수
    {
        Vector3 _enemyPos = transform.position;
        Vector3 _targetPos = target.transform.position;
        Vector3 _distance = _targetPos - _enemyPos;
        float _distanceSize = _distance.magnitude;
        _distance.y = 0;
        _enemyPos.y = 0;
        _targetPos.y = 0;

        // Unlike the ground fighters, this movement keeps running during attacks and hits.
        if (_distanceSize <= 30f)
        {
            Quaternion _quaternion = Quaternion.LookRotation(_distance);

            transform.rotation = Quaternion.Slerp(transform.rotation, _quaternion, 5f * Time.deltaTime);

            // Farther than 5 units it moves toward the target, and nearer it moves straight away,
            // so it hovers about 5 units out.
            if (_distanceSize >= 5f)
            {
                Vector3 _moveDistance = target.transform.position - transform.position;
                _moveDistance.Normalize();
                transform.position += _moveDistance * moveSpeed * Time.deltaTime;
            }
            else
            {
                Vector3 _moveDistance = transform.position - target.transform.position;
                _moveDistance.Normalize();
                transform.position += _moveDistance * moveSpeed * Time.deltaTime;
            }
        }
    }
    void Upcop()
    {
        // Turns using the unflattened direction, then zeroes velocity so each lift starts from
        // rest.
        Quaternion _quaternion = Quaternion.LookRotation(target.transform.position - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, _quaternion, 5f * Time.deltaTime);
        _rigid.velocity = Vector3.zero;
        // Acceleration mode ignores mass. One call adds 1000 × the fixed step of velocity, for
        // example 20 units/s at a 0.02 s step, but only below a height of 20.
        if( transform.position.y < 20)
            _rigid.AddForce(transform.up * 1000, ForceMode.Acceleration); 

        // Reschedules itself every 4 s for as long as the object exists.
        Invoke("Upcop", 4.0f);
    }
        void semiUpcop()
    {
        // Every second, while below a height of 15, it adds half of Upcop's push, about 10 units/s
        // at a 0.02 s step.
        if(transform.position.y < 15)
        _rigid.AddForce(transform.up * 500, ForceMode.Acceleration);

        Invoke("semiUpcop", 1.0f);
    }
    void Targeting() //공격 위치를 바라보게 하고 공격하는 함수
    {
        // A wider and longer cast than the ground fighters use: a 4-unit sphere swept 12 units
        // ahead.
        float _targetRadius = 4f; //레이저 못따라잡으면 조금 늘려줌
        float _targetRange = 12f;

        if (team == 17) //팀 17이면
        {
            RaycastHit[] _rayHits = Physics.SphereCastAll(transform.position, _targetRadius, transform.forward, _targetRange, LayerMask.GetMask("Team2"));
            //enemy team2보고있으면
            if (_rayHits.Length > 0 && !_isAttack && !_isHit)
            {
                StartCoroutine(Attack()); //공격하라
            }
        }
        if (team == 18) //팀 18이면
        {
            RaycastHit[] _rayHits = Physics.SphereCastAll(transform.position, _targetRadius, transform.forward, _targetRange, LayerMask.GetMask("Team1"));
            //enemy team1보고있으면
            if (_rayHits.Length > 0 && !_isAttack && !_isHit)
            {
                StartCoroutine(Attack()); //공격하라
            }
        }

    }
    #endregion
    #region 피격 함수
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
        if (other.tag == "EnemyBullet" && !_isDie)
        {
            EnemyBullet _bullet = other.GetComponent<EnemyBullet>();
            curHealth -= _bullet.damage;

            StartCoroutine(OnDamage());
        }
    }
    #endregion
    #region 코루틴 함수
    IEnumerator Attack()
    {
        _isAttack = true;
        
        yield return new WaitForSeconds(0.2f); 

        MissleBullet _insMissle = Instantiate(gunBullet, bulletPos.position, bulletPos.rotation).GetComponent<MissleBullet>();
        // The missile is given the target's transform, so it can follow the target after launch.
        _insMissle.target = target.transform; 

        // This 5 s wait is the cooldown; Targeting cannot start another Attack until it ends.
        yield return new WaitForSeconds(5f);
        _isAttack = false;

    }
    /// <summary>
    /// Only sets the flag that blocks new attacks for 0.2 s; there is no hit animation and movement
    /// continues.
    /// </summary>
    IEnumerator OnDamage()
    {
        _isHit = true;
        yield return new WaitForSeconds(0.2f);
        _isHit = false;
    }
    IEnumerator OnDie()
    {
        dieBoom.SetActive(true); //폭팔 이펙트
        yield return new WaitForSeconds(1.5f);

        dieBoom.SetActive(false);                                       //폭팔 이펙트

        // The first death sets the opposing side's win flag, and any later death leaves it
        // unchanged.
        if(!TogijangNpc.team2Win && !TogijangNpc.team1Win)
        {   if(team == 17)      TogijangNpc.team2Win = true;
            else if (team == 18)TogijangNpc.team1Win = true;
        }

        Destroy(gameObject);
    }
    #endregion
}
