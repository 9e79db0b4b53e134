/*
 * Drives one arena fighter of four kinds. Each frame, Update first checks for death. While the
 * fighter is alive and has a target, RangeIn walks and turns it toward the target, and Targeting
 * sphere-casts ahead for the opposing layer and starts the Attack coroutine. The _isAttack and
 * _isHit flags, set by the Attack and OnDamage coroutines, hold back both movement and new
 * attacks, so one attack runs at a time. Health falls through bullet triggers, and at zero OnDie
 * plays the death animation, sets a TogijangNpc win flag if none is set yet, and destroys the
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyTogijang : MonoBehaviour
{
    /// <summary>
    /// Selects the cast size in Targeting and the routine in Attack. policeBat and fighter share
    /// the same cast numbers but attack differently.
    /// </summary>
    public enum Type { policeGun, policeBat, fireBoy, fighter}
    public Type enemyType;
    public GameObject enemyWeapon;
    public GameObject target;
    public TrailRenderer trailEffect;
    public Transform bulletPos;
    public GameObject gunBullet;
    /// <summary>
    /// Lowered in OnTriggerEnter with no clamp, so it can go negative. Die treats any value of zero
    /// or below as dead on the next Update.
    /// </summary>
    public int curHealth;
    public int maxHealth;
    public float moveSpeed;

    CapsuleCollider _capsuleCollider;
    Rigidbody _rigid;
    AudioSource _audio;
    public AudioClip audioSwing;
    public AudioClip audioShot;
    Animator _animator;
    /// <summary>
    /// Set once and never cleared. It stops movement, targeting, further bullet damage and a second
    /// OnDie.
    /// </summary>
    bool _isDie;
    /// <summary>
    /// Stays true for the whole Attack coroutine, including its trailing wait, so that wait acts as
    /// the cooldown before Targeting may start another attack.
    /// </summary>
    bool _isAttack;
    /// <summary>
    /// True for 0.2 s after each bullet hit. It stops RangeIn movement and new attacks, but an
    /// Attack already running carries on.
    /// </summary>
    bool _isHit;
    /// <summary>
    /// Only layers 17 and 18 get a target, a cast mask and a win result. On any other layer the
    /// target stays null and the fighter stands idle.
    /// </summary>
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
        _animator = GetComponent<Animator>();
    }
    void Update()
    {
        // Read again every frame, so moving the object to another layer at runtime switches its
        // side.
        team = gameObject.layer;
        Die();
        // The target is filled in only after RangeIn and Targeting would use it, so they wait for
        // a frame that has one.
        if (!_isDie && target != null)
        {
            RangeIn();
            Targeting();
        }
        // Layer 17 takes TogijangNpc.twoFighter and layer 18 takes TogijangNpc.oneFighter. If that
        // is still null, the lookup repeats next frame.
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
        // Measured before y is zeroed, so this distance includes the height difference; only the
        // look direction below is flattened.
        float _distanceSize = _distance.magnitude;
        _distance.y = 0;
        _enemyPos.y = 0;
        _targetPos.y = 0;

        // Example: at 12 units with no attack or hit running, the fighter runs and turns; beyond
        // 30 units it stands with isRun false.
        if (_distanceSize <= 30f && !_isAttack && !_isHit)
        {
            _animator.SetBool("isRun",true);

            Quaternion _quaternion = Quaternion.LookRotation(_distance);

            // Turns a fraction of 5 × deltaTime of the remaining angle per frame, about 8% at 60
            // fps, so the turn eases in instead of snapping.
            transform.rotation = Quaternion.Slerp(transform.rotation, _quaternion, 5f * Time.deltaTime);

            // Stops closing in within 1 unit of the target and drops the run animation there.
            if (_distanceSize >= 1f)
            {
                // Moves along the full 3D direction at moveSpeed units per second, unlike the
                // flattened rotation.
                Vector3 _moveDistance = target.transform.position - transform.position;
                _moveDistance.Normalize();
                transform.position += _moveDistance * moveSpeed * Time.deltaTime;
                _animator.SetFloat("Direction",0.1f);
            }
            else
                _animator.SetBool("isRun", false);
        }
        else
            _animator.SetBool("isRun", false);

    }
    void Targeting() //공격 위치를 바라보게 하고 공격하는 함수
    {
        // Example: policeGun sweeps a 2-unit sphere 10 units ahead, while policeBat sweeps only
        // 0.3 units, so melee types must stand almost touching.
        float _targetRadius = 0f; //레이저 못따라잡으면 조금 늘려줌
        float _targetRange = 0f;

        switch (enemyType)
        {
            case Type.policeBat:
                _targetRadius = 0.6f;
                _targetRange = 0.3f;
                break;
            case Type.policeGun:
                _targetRadius = 2f;
                _targetRange = 10f;
                break;
            case Type.fireBoy:
                _targetRadius = 1f;
                _targetRange = 3f;
                break;
            case Type.fighter:
                _targetRadius = 0.6f;
                _targetRange = 0.3f;
                break;
        }
        if (team == 17) //팀 17이면
        {
            // Any collider on the opposing mask that the sweep reports starts an attack, not just
            // the assigned target.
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
        // Each bullet that enters subtracts its damage once. Hits less than 0.2 s apart each start
        // their own OnDamage, and the first of them to finish clears _isHit.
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
        // Set before the first yield, so the Targeting call on the next frame cannot start a
        // second Attack.
        _isAttack = true;

        switch (enemyType)
        {
            case Type.policeBat:
                // Bat timing is a 0.2 s windup, 0.4 s with the hitbox and trail on, then 1.5 s of
                // recovery: 2.1 s per swing.
                BoxCollider _meleeArea = enemyWeapon.GetComponent<BoxCollider>();
                _animator.SetTrigger("isAttack");
                yield return new WaitForSeconds(0.2f);
                trailEffect.enabled = true;
                _audio.clip = audioSwing;
                _audio.Play();
                _meleeArea.enabled = true;

                yield return new WaitForSeconds(0.4f);
                _meleeArea.enabled = false;
                trailEffect.enabled = false;
                yield return new WaitForSeconds(1.5f);
            break;

            case Type.policeGun:
                _animator.SetTrigger("isShot");

                // Aims at the target's x and z at this fighter's own height, so LookAt turns only
                // around the vertical axis.
                Vector3 _lookVec = new Vector3(target.transform.position.x, transform.position.y, target.transform.position.z);
                transform.LookAt(_lookVec);
                yield return new WaitForSeconds(0.3f);
                _audio.clip = audioShot;
                _audio.Play();

                Rigidbody _instantGunBullet = Instantiate(gunBullet, bulletPos.position, bulletPos.rotation).GetComponent<Rigidbody>(); //총알을 하나 나게 만들자
                // The bullet spawns with bulletPos's old rotation, but its velocity comes from
                // bulletPos's new forward, aimed one unit higher, at 30 units per second.
                _lookVec.y += 1;
                bulletPos.transform.LookAt(_lookVec);
                _instantGunBullet.velocity = bulletPos.transform.forward * 30;

                yield return new WaitForSeconds(1f); //쏘고 딜레이
            break;

            case Type.fireBoy:
                _animator.SetTrigger("isDance");
                // The integer Random.Range excludes 2, so 0 or 1 picks a 320-unit impulse to the
                // right or to the left as a side-step.
                if(Random.Range(0,2) == 0)
                    _rigid.AddForce(transform.right * 320, ForceMode.Impulse);
                else
                    _rigid.AddForce(transform.right * -320, ForceMode.Impulse);   
                    
                _audio.clip = audioShot;
                _audio.Play();

                fireAttack.SetActive(true);
                yield return new WaitForSeconds(0.1f);
                Vector3 _lookVec2 = target.transform.position - transform.position;
                // At normal frame rates deltaTime × 150 is above 1 and Lerp clamps it, so this
                // effectively snaps to face the target.
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(_lookVec2), Time.deltaTime * 150);

                _animator.SetTrigger("isDance");
                yield return new WaitForSeconds(0.8f);

                _animator.SetTrigger("isDance");
                yield return new WaitForSeconds(0.6f);

                // The fire object stays active for 0.1 + 0.8 + 0.6 = 1.5 s. The shot audio runs 1
                // s longer before it is stopped.
                fireAttack.SetActive(false);
                yield return new WaitForSeconds(1f);  
                _audio.Stop();
            break;

            case Type.fighter: // 4가지 중에서 하나
                // Integer Random.Range(0,4) gives 0 to 3, one case each. Each hitbox is on for 0.5
                // to 0.7 s, and the swing sound plays as it is switched off.
                switch (Random.Range(0,4)){
                    // 펀치
                    case 0:
                        _animator.SetTrigger("isPunchLeft");
                        punch2.enabled = true;
                        yield return new WaitForSeconds(0.7f);
                        _audio.clip = audioSwing;
                        _audio.Play();
                        punch2.enabled = false;
                    break;
                    case 1:
                        _animator.SetTrigger("isPunchRight");
                        punch1.enabled = true;
                        yield return new WaitForSeconds(0.7f);
                        _audio.clip = audioSwing;
                        _audio.Play();
                        punch1.enabled = false;
                    break;
                    case 2:
                        _animator.SetTrigger("isKickRight");
                        kick1.enabled = true;
                        yield return new WaitForSeconds(0.6f);
                        _audio.clip = audioSwing;
                        _audio.Play();
                        kick1.enabled = false;
                    break;
                    case 3:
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
IEnumerator OnDamage()
{
    _animator.SetTrigger("isHit");

    _isHit = true;
    yield return new WaitForSeconds(0.2f);
    _isHit = false;
}
IEnumerator OnDie()
{
    _animator.SetTrigger("isDie");

    yield return new WaitForSeconds(1.5f);

    // Only the first death in a match sets a flag: a layer 17 death sets team2Win and a layer 18
    // death sets team1Win. Later deaths leave the result as it is.
    if(!TogijangNpc.team2Win && !TogijangNpc.team1Win)
    {   if(team == 17)      TogijangNpc.team2Win = true;
        else if (team == 18)TogijangNpc.team1Win = true;
    }
    Destroy(gameObject);
}
#endregion
}
