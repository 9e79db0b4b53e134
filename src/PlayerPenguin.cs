/*
 * Controls the player penguin. Update reads input, sets the run, jump, slide and attack flags,
 * plays footsteps and picks walk, idle or slide animations. FixedUpdate turns the axis input into
 * a camera-relative velocity at walk or run speed with extra gravity, and LateUpdate turns the
 * body toward the camera's flat forward direction. Enemy bullets entering the trigger cost health
 * and flash the meshes red. At zero health Update stops taking input and plays the death animation
 * each frame, and all input handling is skipped while inCar is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = System.Object;
using Random = UnityEngine.Random;

public class PlayerPenguin : MonoBehaviour
{

    private Rigidbody rigid;
    private AudioSource audio;
    private CapsuleCollider capsuleCollider;
    private SkinnedMeshRenderer[] meshs;
    private MeshRenderer[] _Rmeshs;

    private Camera _camera;

    public GameObject[] weapons;
    
    public bool hasWeapons;
    private PenguinWeapon equipWeapon;
    /// <summary>
    /// Holds -1 until the first ChageWeapon call in Start.
    /// </summary>
    private int equipWeaponIndex = -1;
    
    /// <summary>
    /// Seconds since the last attack; Attack compares it with the equipped weapon's attackSpeed.
    /// </summary>
    private float attackDelay;
    private bool isAttackReady = true;
    public float maxFallDistance = 10f;
    public float damagePerMeter = 10f;

    public int health;
    public int maxHealth;
    public int money;
    public int ammo;

    public float moveSpeed;
    public float runSpeed;
    public float finalSpeed;

    public bool isRun;
    public bool playerDead;
    private bool isWalk;
    public bool isJump;
    private bool isSliding;
    private bool _isAttack;
    
    public Animation anim;

    public GameObject hitParticle;
    public AudioClip audioHit;

    private float hAxis;
    private float vAxis;
    private bool jumpDown;
     private bool slideDown;
    private bool attackDown;
    private bool _runDown;
    private bool _runState;

    public bool inCar;

    public AudioClip[] anyAudio;

    public GameObject mainCamera;

    public float gravityScale;
    public PhysicMaterial frictionMaterial; // 마찰력 Physic Material
    private Vector3 startingPosition;

    [Header("저장된 장소로 플레이어 위치 초기화 안 하는 모드")]
    public bool debugMode;
    
    void Start()
    {
        // Outside debug mode, both the player and the StaticInfoholder transform are moved to the
        // saved position.
        if (!debugMode)
        {
            transform.position = DataManager.instance._playerData.PlayerPosition;
            StaticInfoholder.PlayerTransform.transform.position = DataManager.instance._playerData.PlayerPosition;
        }
        
        // Index 2 is equipped at start, so weapons needs at least three entries, and that entry
        // must carry a PenguinWeapon.
        ChageWeapon(2);
        money = DataManager.instance._playerData.PlayerMoney;
        
        GetComponent<Collider>().material = frictionMaterial;
        
        
        
        startingPosition = transform.position;
        // Putting Attack on layer 1 lets it play over the walk and idle clips on layer 0 instead
        // of replacing them.
        anim["Attack"].layer = 1;
    }

    public void UnEquipWeapon()
    {
        foreach (var weapon in weapons)
        {
            weapon.SetActive(false);
        }

        hasWeapons = false;
    }

    public void ChageWeapon(int weaponIndex)
    {
        // Every weapon is deactivated first, so only the chosen one stays active.
        UnEquipWeapon();
        equipWeaponIndex = weaponIndex;
        equipWeapon = weapons[weaponIndex].GetComponent<PenguinWeapon>();
        equipWeapon.gameObject.SetActive(true);
        hasWeapons = true;

    }

    /// <summary>
    /// Awake runs before Start, so the cached components exist when Start equips a weapon.
    /// </summary>
    private void Awake()
    {
        _camera = Camera.main;
        rigid = GetComponent<Rigidbody>();
        audio = GetComponent<AudioSource>();
        capsuleCollider = GetComponent<CapsuleCollider>();
        meshs = GetComponentsInChildren<SkinnedMeshRenderer>();
        _Rmeshs = GetComponentsInChildren<MeshRenderer>();
    }

    private void FixedUpdate()
    {
        finalSpeed = isRun ? runSpeed : moveSpeed;

        Vector3 forward = transform.TransformDirection(Vector3.forward);
        Vector3 right = transform.TransformDirection(Vector3.right);
        
        Vector3 movement = forward * vAxis + right * hAxis;
        // Normalizing keeps diagonals from being faster: hAxis=1 and vAxis=1 give length √2,
        // scaled back to finalSpeed. Zero input gives zero horizontal speed.
        movement = movement.normalized * finalSpeed;

        // Only x and z are replaced, so jumps, falls and the extra gravity keep the vertical
        // velocity.
        rigid.velocity = new Vector3(movement.x, rigid.velocity.y, movement.z);
        
        // Acceleration mode ignores mass; gravityScale times Physics.gravity is added on top of
        // any gravity the Rigidbody already applies.
        rigid.AddForce(Physics.gravity * gravityScale, ForceMode.Acceleration); // 향상된 중력 적용
    }

    void Update()
    {
        // Once health is 0 or below, playerDead is set, and nothing in this class clears it.
        if (health <= 0)
        {
            playerDead = true;
        }

        if (playerDead)
        {
            PlayerDie();
        }

        else
        {
        if (!inCar)
        {
            GetInput();
            Move();
            Run();
            Jump();
            Sliding();
            Attack();
            Dance();
            
            
            // Footsteps play at most once per footstepInterval, e.g. every 0.3 seconds, while a
            // WASD key is held and the player is neither jumping nor sliding.
            if (isJump == false && isSliding == false)
            {
                if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.D))
                {
                    if (Time.time > nextFootstepTime)
                    {
                        PlayFootstepSound();
                        nextFootstepTime = Time.time + footstepInterval;
                    }
                }
            }
            

            // While a shift run is active, the rest of Update is skipped until the key is
            // released, so the walk/idle animation choice below is not made while running.
            if (_runState)
            {
                if (Input.GetKeyUp(KeyCode.LeftShift)) // 매번 주구장창 달릴 순 없다
                {
                    _runState = false;
                }
                else
                {
                    return;
                }
            }

            // The return ends this frame right after switching to walk, so the animation choice
            // below waits a frame.
            if (Input.GetKeyDown(KeyCode.LeftShift) && !_runState && !isSliding) // 슬라이딩을 하고 있다면 통과
            {
                anim.CrossFade("walk");
                _runState = true;
                return;
            }


            if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.D))
            {
                // If walk is already playing, nothing changes, even after a slide starts;
                // otherwise Sliding is chosen while sliding.
                if (!anim.IsPlaying("walk"))
                {
                    if (isSliding)
                    {
                        anim.CrossFade("Sliding");
                    }
                    else
                    {
                        anim.CrossFade("walk");
                    }
                }
            }

            else
            {
                // With no movement key held, the slide idle or plain idle clip is chosen unless
                // idle is already playing.
                if (!anim.IsPlaying("idle"))
                {
                    if (isSliding)
                    {
                        anim.CrossFade("StaySliding");
                    }
                    else
                    {
                        anim.CrossFade("idle");
                    }
                    
                }
            }
        }
        }
    }


    private void LateUpdate()
    {
        if (!playerDead)
        {
            // Scaling by (1,0,1) drops the camera's pitch so the body only yaws; Slerp with
            // deltaTime*10 closes part of the turn each frame.
            Vector3 lookDir =
                Vector3.Scale(_camera.transform.forward, new Vector3(1, 0, 1)); // Dictates look direction of player
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(lookDir),
                Time.deltaTime * 10); // Changes rotation based on camera
        }
    }

    private void GetInput()
    {
        hAxis = Input.GetAxisRaw("Horizontal");
        vAxis = Input.GetAxisRaw("Vertical");
        // Run and attack follow held inputs, so holding Fire1 attacks as often as the delay
        // allows, while slide and jump use key-down and fire once per press.
        _runDown = Input.GetKey(KeyCode.LeftShift);
        slideDown = Input.GetKeyDown(KeyCode.LeftAlt);
        jumpDown = Input.GetButtonDown("Jump");
        attackDown = Input.GetButton("Fire1");
    }

    void Move()
    {
    }

    void Run()
    {
        if (_runDown)
        {
            isRun = true;
        }
        else
        {
            isRun = false;
        }
    }

    void Jump()
    {
        // The 25-unit upward impulse is applied once; isJump then blocks further jumps and
        // starting a slide.
        if (jumpDown && !playerDead && !isSliding && !isJump)
        {
            rigid.AddForce(new Vector3(0, 25, 0), ForceMode.Impulse);
            isJump = true;
        }
    }

    void Sliding() // 마찰력을 낮춤으로 이전 속도를 유지한 채 이동 불가로 변경
    {
        // LeftAlt toggles sliding on and off; the toggle is ignored during an attack or a jump.
        if (slideDown && !playerDead && !_isAttack && !isJump)
        {
            if (isSliding)
            {
                isSliding = false;
            }
            else
            {
                isSliding = true;
                anim.CrossFade("StaySliding");
            }
        }
        
    }

    void Attack()
    {
        attackDelay += Time.deltaTime;
        // equipWeapon keeps its last reference after UnEquipWeapon, so this line reads it even
        // without a weapon. With attackSpeed 0.5, an attack is ready once more than 0.5 seconds
        // have passed since the last reset.
        isAttackReady = equipWeapon.attackSpeed < attackDelay;

        if (!hasWeapons)
        {
            return;
        }

        if (attackDown && isAttackReady && !playerDead && !isSliding)
        {
            equipWeapon.Use();
            anim.Play("Attack");
            attackDelay = 0;
            _isAttack = true;
            StartCoroutine(IsAttack()); // 미끄러지는 도중 공격하는 관계로 만들어낸 코루틴
        }
    }

    /// <summary>
    /// _isAttack stays true for attackSpeed plus 0.7 seconds, e.g. 1.2 seconds for attackSpeed 0.5,
    /// which blocks starting a slide for that time.
    /// </summary>
    IEnumerator IsAttack()
    {
        yield return new WaitForSeconds(equipWeapon.attackSpeed);
        yield return new WaitForSeconds(0.7f);
        _isAttack = false;
    }

    void Dance()
    {
        if (Input.GetKeyDown(KeyCode.V))
        {
            anim.CrossFade("Dance");
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("EnemyBullet"))
        {
            EnemyBullet enemyBullet =other.GetComponent<EnemyBullet>();

            // Three cases: plain melee hits only lose their collider; cyberJump hits are
            // deactivated and launch the player upward; any other bullet is destroyed.
            if (enemyBullet.melee && !enemyBullet.cyberJump)
            {
                other.GetComponent<Collider>().enabled = false; 
                // 적 근접 공격인 경우 터치하면 터지는 거 방지하기 위해(close가 true라면 부딪혀도 파괴되지 않게)
            }
            
            else if(enemyBullet.cyberJump)
            {
                other.gameObject.SetActive(false);
                rigid.AddForce(Vector3.up * 30,ForceMode.Impulse);
                // 사이버 몸 치면 공중 가기 부딪혀도 파괴되지 않게
            }

            else
            {
                Destroy(other.gameObject);
            }
            // Damage is applied in all three cases, and the red flash lasts 0.2 seconds in total.
            health -= enemyBullet.damage;
            StartCoroutine(Damage());
        }
    }

    IEnumerator Damage()
    {
        hitParticle.SetActive(true);
        // The hit sound shares the AudioSource with footsteps, so it replaces any playing footstep
        // clip and changes the volume.
        audio.volume = 0.2f;
        audio.clip = audioHit;
        audio.Play();
        


        foreach (var mesh in meshs)
        {
            // Reading .material gives each renderer its own material instance, so the tint does
            // not reach other objects that share the material.
            mesh.material.color = Color.red;
        }
        yield return new WaitForSeconds(0.1f);

        hitParticle.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        foreach (var mesh in meshs)
        {
            mesh.material.color = Color.white;
        }
    }

    void PlayerDie()
    {
        // Called every frame while dead; the cursor is unlocked and shown.
        anim.CrossFade("Die");
        Cursor.lockState = CursorLockMode.None; // 마우스가 해방됨
        Cursor.visible = true;
    }

    /// <summary>
    /// Plays the Reloading clip and tints the meshes green for 0.2 seconds; no health is changed
    /// here.
    /// </summary>
    public void EatChamchi()
    {
        anim.CrossFade("Reloading");

        StartCoroutine(HealEffect());


    }

    IEnumerator HealEffect()
    {
       
        
        foreach (var mesh in meshs)
        {
            mesh.material.color = Color.green;
        }
        yield return new WaitForSeconds(0.1f);
        hitParticle.SetActive(false);
        yield return new WaitForSeconds(0.1f);
        foreach (var mesh in meshs)
        {
            mesh.material.color = Color.white;
        }
    }

    #region FootStep

    /// <summary>
    /// Minimum seconds between two footstep sounds.
    /// </summary>
    public float footstepInterval = 0.3f; // 발소리 간격
    private float nextFootstepTime;

    private void PlayFootstepSound()
    {
        // The integer overload of Random.Range excludes the upper bound, so any index of footSteps
        // can be picked.
        int randomIndex = UnityEngine.Random.Range(0, footSteps.Length);
           audio.volume = 0.075f;
           audio.clip = footSteps[randomIndex];
             audio.Play();
           
    }
    public AudioClip[] footSteps;

    #endregion
   
}
