/*
 * Runs a melee boss that reads the player from StaticInfoholder and chooses an action every frame.
 * While it is neither attacking nor parrying, it swings when within attackRange. Otherwise it
 * tries a special move through Pattern (a curving lunge, a charged multi-dash or flying katanas)
 * and walks if none is free. Each action is a coroutine that holds _isAttack or _isParry to pause
 * Update, and separate cooldown coroutines reset the flags. Ranged weapon hits are parried while
 * it is not attacking, other weapon hits lower curHealth, and reaching zero calls Die.
 */
using System.Collections;
using UnityEngine;

public class SMPboss : MonoBehaviour
{
    public float MaxHealth;
    public float curHealth;

    Transform player;
    public Animation animation;
    private const string IdelMotion = "SwordMasterIdle";
    private const string AttackMotion = "SwordMasterAttack";
    private const string WalkMotion = "SMPwalk";
    private const string SpecialMotion = "SwordMasterSpecialAttack";
    private const string ParryMotion = "SMPParry";

    private bool _isAttack;
    private bool _isParry;
    private bool _isDead;

    private float _parryTime;
    
    private bool _patternCooldown;
    private bool _spinCooldown;
    private bool _dashCooldown;
    private bool _flyingkatanaCooldown;
    public float spinCooldownTime = 10f;
    public float dashCooldownTime = 15f;
    public float fkCooldownTime = 30f;
    
    public float moveSpeed;
    public float turnSpeed;
    public float attackRange;

    public Collider meleeArea;
    public Collider dashAttackArea;
    public SkinnedMeshAfterImage sande;
    public TrailRenderer trailEffect;
    public GameObject fog;
    public GameObject parryEffect;
    public FlyingKatanas FlyingKatanas;
    public AudioSource AudioSource;
    public AudioClip[] AudioClips;
    public Transform returnPoint;
    public GameObject SMP;
    
    private void Start()
    {
        player = StaticInfoholder.PlayerTransform;
        // Once makes the attack clip stop after one play, so each AttackCo plays a single swing.
        animation[AttackMotion].wrapMode = WrapMode.Once;
        curHealth = MaxHealth;
    }
    void Update()
    {
        if (_isDead)
        {
            return;
        }
        // Health is checked before the busy flags, so a killing hit takes effect even mid-attack
        // or mid-parry.
        if (curHealth <= 0 && !_isDead)
        {
            Die();
            return;
        }
        if (_isAttack||_isParry)
            return;
        
        Vector3 pos = transform.position;

        Vector3 delta = player.transform.position - pos;
        // Distance is measured in 3D before the height is zeroed, while the flattened delta keeps
        // facing and movement horizontal.
        var distance = delta.magnitude;
        
        delta.y = 0f;
        if (distance >= attackRange)
        {
            // A started pattern uses up this frame; if none is available the boss walks instead.
            if (Pattern(delta))
            {
                return;
            }
            Walk(delta);
        }
        else
        {
            Attack();
        }
    }

    void Die()
    {
        _isDead = true;
        animation.Play("Die");
        StopAllCoroutines();
        // The stopped coroutines can no longer close what they opened, so it is closed here.
        meleeArea.enabled = false;
        dashAttackArea.enabled = false;
        trailEffect.enabled = false;
        sande.enabled = false;
        fog.SetActive(false);
        parryEffect.SetActive(false);
        StartCoroutine(DieCo());
    }

    /// <summary>
    /// After 5 seconds the player is moved to returnPoint. The first clear is recorded in
    /// ContentsProgression, with its achievement and a save, and the key check stops that from
    /// repeating. Then the SMP object is hidden.
    /// </summary>
    private IEnumerator DieCo()
    {
        yield return new WaitForSeconds(5f);
        player.transform.position = returnPoint.position;
        if (!DataManager.instance._playerData.ContentsProgression.ContainsKey("SMPBossBattle"))
        {
            DataManager.instance._playerData.ContentsProgression.Add("SMPBossBattle", 1);
            SteamManager.instance.UnlockAchievements("SMPBossBattle");
            DataManager.instance.DataSaving();
        }

        SMP.SetActive(false);
        yield return null;
    }
    
    
    private bool Pattern(Vector3 delta)
    {
        if (_patternCooldown)
            return false;
        // The shared 2 to 6 second cooldown restarts as soon as this check passes, even when every
        // pattern is still cooling down and false is returned.
        _patternCooldown = true;
        StartCoroutine(PatterCool());
        
        
        // The priority is fixed: spin first, then dash, then flying katanas.
        if (!_spinCooldown)
        {
            SpinSande();
            return true;
        }

        if (!_dashCooldown)
        {
            DashAttack(delta);
            return true;
        }

        if (!_flyingkatanaCooldown)
        {
            // FlyKat leaves _isAttack false, so on later frames the boss keeps walking and
            // attacking while the katanas are active.
            FlyKat();
            return true;
        }

        return false;
    }

    IEnumerator PatterCool()
    {
        yield return new WaitForSeconds(Random.Range(2f,6f));
        _patternCooldown = false;

    }
    void Walk(Vector3 delta)
    {       
        // Crossfading only when the walk is not already playing keeps the fade from restarting
        // every frame.
        if(!animation.IsPlaying(WalkMotion))
            animation.CrossFade(WalkMotion);
        //회전
        Quaternion rot = Quaternion.LookRotation(delta);
        transform.rotation = Quaternion.Slerp(transform.rotation, rot, turnSpeed * Time.deltaTime);

        //이동
        Vector3 pos = transform.position;
        delta.Normalize();
        pos += delta * (moveSpeed * Time.deltaTime);
        transform.position = pos;
    }
    void Attack()
    {
        _isAttack = true;
        StartCoroutine(AttackCo());
    }
    /// <summary>
    /// One swing takes about 1.7 seconds: a 0.1 second wind-up, 0.6 seconds with meleeArea live,
    /// then 1 second of recovery before Update resumes.
    /// </summary>
    IEnumerator AttackCo()
    {
        yield return new WaitForSeconds(0.1f);
        Vector3 look = new Vector3(player.position.x, transform.position.y, player.position.z);
        transform.LookAt(look);

        animation.Play(AttackMotion);
        trailEffect.enabled = true;
        
        // The integer Random.Range excludes its maximum, so this picks clip 0 or 1. Clips 2 to 5
        // are used by the other moves, so AudioClips needs at least six entries.
        AudioSource.clip = AudioClips[Random.Range(0,2)];
        AudioSource.Play();
        
        meleeArea.enabled = true;

        yield return new WaitForSeconds(0.6f);
        meleeArea.enabled = false;
        trailEffect.enabled = false;
        
        animation.CrossFade(IdelMotion);
        yield return new WaitForSeconds(1f);
        _isAttack = false;
    }

    void SpinSande()
    {
        _isAttack = true;
        StartCoroutine(SpinSandeCo());
    }

    IEnumerator SpinSandeCo()
    {
        var progress = 0f;
        Vector3 s = transform.position;
        Vector3 t = player.transform.position + 2f*(player.transform.position - s).normalized;

        sande.enabled = true;
        AudioSource.clip = AudioClips[Random.Range(2, 4)];
        AudioSource.Play();
        while (true)
        {
            Vector3 np = player.transform.position;
            // The target is recomputed each step as a point 1 unit past the player's current
            // position, so the lunge, which lasts about 0.5 seconds, follows a moving player.
            t = np + 1f*(np - s).normalized;

            progress += Time.deltaTime * 2f;
            Vector3 a = Vector3.Slerp(s,t,progress);
            transform.position = a;
            
            if (progress >= 1f)
            {
                break;
            }

            yield return new WaitForFixedUpdate();
        }
        sande.enabled = false;
        yield return new WaitForSeconds(0.25f);
        // Attack sets _isAttack again and only its coroutine clears it, so Update stays paused
        // from the lunge through the follow-up swing.
        Attack();
        
        StartCoroutine(SpinSandeCool());
        yield return null;
    }

    IEnumerator SpinSandeCool()
    {
        _spinCooldown = true;
        yield return new WaitForSeconds(spinCooldownTime);
        _spinCooldown = false;
    }

    void DashAttack(Vector3 delta)
    {
        _isAttack = true;
        StartCoroutine(DashAttackCo(delta));
    }

    IEnumerator DashAttackCo(Vector3 delta)
    {
        Vector3 s, t,c;
        // delta has its height zeroed, so this is horizontal distance; when closer than 5 units,
        // the boss first hops backward before charging.
        if (delta.magnitude < 5)
        {
            //다가가기 스타트
            var progress = 0f;

            s = transform.position;
            t = s - delta.normalized * 5;
            // Offsetting s and t from a centre 5 units below their midpoint makes Slerp swing
            // along an arc over that centre. For example, with the boss at the origin and delta
            // (3,0,0): t=(-5,0,0), c=(-2.5,-5,0), and the path peaks about 0.59 above the start.
            c = (s + t) * 0.5f;
            c.y -= 5;

            s -= c;
            t -= c;
            
            sande.enabled = true;
            AudioSource.clip = AudioClips[Random.Range(2, 4)];
            AudioSource.Play();
            while (true)
            {

                progress += Time.deltaTime * 1f;
                Vector3 a = Vector3.Slerp(s, t, progress);
                transform.position = a + c;

                if (progress >= 1f)
                {
                    break;
                }

                yield return new WaitForFixedUpdate();
                
            }
            sande.enabled = false;
            yield return new WaitForSeconds(0.5f);
            //다가가기 끝
        }
        
        //달리기 시작
        animation.CrossFade(SpecialMotion,0.5f);
        fog.SetActive(true);
        AudioSource.clip = AudioClips[4];
        AudioSource.Play();
        yield return new WaitForSeconds(3f);
        sande.enabled = true;
        fog.SetActive(false);
        // Gives 2, 3 or 4 dashes, since the integer maximum is excluded.
        int dashCount = Random.Range(2, 5);
        for (int i = 0; i < dashCount; i++)
        {
            // dashAttackArea stays enabled through every dash and the 0.125 second gaps between
            // them, until the series ends.
            dashAttackArea.enabled = true;

                float progress;
                
                //도착지점 끝점으로 순간이동 한다 
                c = player.position;
                t = transform.position;
                
                Vector3 te = c - t;
                
                // Each dash ends 4 units past the player along the line from the boss, and takes
                // about 0.5 seconds. A boss at (0,0,0) and a player at (6,0,0) give an end point
                // of (10,0,0).
                c += te.normalized * 4f;
                
                    progress = 0;
                    transform.LookAt(player);
                    
                    AudioSource.clip = AudioClips[5];
                    AudioSource.Play();
                    
                    
                    while (true)
                    {
                        progress += Time.deltaTime * 2f;
                        Vector3 a = Vector3.Lerp(t, c, progress);
                        transform.position = a;

                        if (progress >= 1f)
                        {
                            break;
                        }

                        yield return new WaitForFixedUpdate();
                    }
                    //순간이동
               
            yield return new WaitForSeconds(0.125f);
        }
        
        dashAttackArea.enabled = false;
        //달리기 끝
        sande.enabled = false;
        _isAttack = false;
        StartCoroutine(DashCool());
        yield return null;
    }

    IEnumerator DashCool()
    {
        _dashCooldown = true;
        yield return new WaitForSeconds(dashCooldownTime);
        _dashCooldown = false;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Only colliders tagged Weapon are handled, and their PenguinWeapon supplies the type and
        // damage.
        if (!other.CompareTag("Weapon")) return;
        PenguinWeapon pw = other.GetComponent<PenguinWeapon>();
        // A ranged hit while the boss is not attacking is parried: the projectile is destroyed and
        // no damage is taken. Melee hits, and ranged hits during an attack, subtract damage.
        if (pw.type.Equals(PenguinWeapon.Type.Range) && !_isAttack)
        {
            ParryBullet();
            Destroy(other.gameObject);
            return;
        }   //총알 반사 기능

        curHealth -= pw.damage;

    }

    void ParryBullet()
    {
       // The timestamp is refreshed on every parried hit, even during a parry already running, so
       // a stream of bullets keeps the parry going.
       _parryTime = Time.time;
       if (_isParry) return;
       _isParry = true;
       StartCoroutine(ParryBulletCo());
    }

    IEnumerator ParryBulletCo()
    {
        if(!animation.IsPlaying(ParryMotion))
            animation.CrossFade(ParryMotion);
        parryEffect.SetActive(true);
        while (true)
        {
            // The parry ends 0.5 seconds after the last parried hit. The boss then turns to the
            // player and Update resumes.
            if (Time.time - _parryTime > 0.5f)
            {
                transform.LookAt(player);
                _isParry = false;
                parryEffect.SetActive(false);
                break;
            }
            
            yield return new WaitForFixedUpdate();
        }
        
        yield return null;
    }

    void FlyKat()
    {
        FlyingKatanas.enabled = true;
        StartCoroutine(FKcooldown());
    }

    IEnumerator FKcooldown()
    {
        _flyingkatanaCooldown = true;
        // With the default 30 seconds, this waits between 24 and 36 seconds.
        yield return new WaitForSeconds(Random.Range(fkCooldownTime*0.8f, fkCooldownTime*1.2f));
        _flyingkatanaCooldown = false;
    }
}
