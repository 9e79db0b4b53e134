/*
 * Drives a sword-wielding melee fighter animated with a legacy Animation found on a child object.
 * It follows the same side, targeting, bullet-damage and win-flag rules as the other arena
 * fighters. RangeIn slides it toward the target, and a short sphere cast ahead starts Attack,
 * which crossfades a swing and enables the weapon's box collider for 0.6 s. Once dead, Update
 * keeps crossfading to the Die clip until OnDie destroys the object 1.5 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyTogijangPeguin : MonoBehaviour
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
    bool _isDie;
    bool _isAttack;
    bool _isHit;
    int team;
    public GameObject fireAttack;   // Boy
    //파이팅
    public BoxCollider punch1;
    public BoxCollider punch2;
    public BoxCollider kick1;
    public BoxCollider kick2;

    #region 실행문 함수
    void Start()
    {
        _rigid = GetComponent<Rigidbody>();
        _capsuleCollider = GetComponent<CapsuleCollider>();
        _audio = GetComponent<AudioSource>();
        // The Animation lives on a child, so it is looked up below this object rather than on it.
        _anim = GetComponentInChildren<Animation>();
    }
    void Update()
    {
        team = gameObject.layer;
        Die();
        // Called every frame after death; crossfading to the clip already playing keeps Die
        // playing.
        if (_isDie)
        {   _anim.CrossFade("Die"); }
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

        // Only an attack stops the chase; a bullet hit sets _isHit but does not pause movement
        // here.
        if (_distanceSize <= 30f && !_isAttack)
        {
            _anim.CrossFade("Sliding");

            Quaternion _quaternion = Quaternion.LookRotation(_distance);

            transform.rotation = Quaternion.Slerp(transform.rotation, _quaternion, 5f * Time.deltaTime);

            // Holds position once within 1.5 units while still turning toward the target.
            if (_distanceSize >= 1.5)
            {
                Vector3 _moveDistance = target.transform.position - transform.position;
                _moveDistance.Normalize();
                transform.position += _moveDistance * moveSpeed * Time.deltaTime;
            }
        }
    }
    void Targeting() //공격 위치를 바라보게 하고 공격하는 함수
    {
        // A 0.8-unit sphere swept 0.6 units forward, so the target must be nearly touching.
        float _targetRadius = 0.8f; //레이저 못따라잡으면 조금 늘려줌
        float _targetRange = 0.6f;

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
        
                // Timing is a 0.1 s windup, 0.6 s with the hitbox and trail on, then 1.2 s idle:
                // 1.9 s per attack.
                BoxCollider _meleeArea = enemyWeapon.GetComponent<BoxCollider>();
                yield return new WaitForSeconds(0.1f);
                _anim.CrossFade("SwordMasterAttack");
                trailEffect.enabled = true;
                _audio.clip = audioSwing;
                _audio.Play();
                _meleeArea.enabled = true;

                yield return new WaitForSeconds(0.6f);
                _meleeArea.enabled = false;
                trailEffect.enabled = false;
                _anim.CrossFade("SwordMasterIdle");
                yield return new WaitForSeconds(1.2f);

        _isAttack = false;

    }
    IEnumerator OnDamage()
    {
        _isHit = true;
        yield return new WaitForSeconds(0.2f);
        _isHit = false;
    }
    IEnumerator OnDie()
    {        yield return new WaitForSeconds(1.5f);

        // The first death sets the opposing side's win flag; later deaths leave it.
        if(!TogijangNpc.team2Win && !TogijangNpc.team1Win)
        {   if(team == 17)      TogijangNpc.team2Win = true;
            else if (team == 18)TogijangNpc.team1Win = true;
        }
        Destroy(gameObject); 
    }
    #endregion
}
