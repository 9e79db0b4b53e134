/*
 * Drives an enemy that follows Target on the NavMesh, fires a missile when the player is ahead of
 * it, and flashes red when a trigger is touched. FixedUpdate scans for the player and clears
 * physics velocity each step, and the isAttack flag keeps Attack runs from overlapping.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class enemy : MonoBehaviour
{
    public int maxHealth;
    public int curHealth;
    public Transform Target;
    public Transform player;

    NavMeshAgent nav;
    Animator anim;

    public bool isChase;
    public bool isAttack;

    public GameObject misile;

    Rigidbody rigidbody;

    CapsuleCollider capCollider;

    Material mat;

    void Awake()
    {
        rigidbody = GetComponent<Rigidbody>();
        capCollider = GetComponent<CapsuleCollider>();

        mat = GetComponentInChildren<SkinnedMeshRenderer>().material;
        nav = GetComponent<NavMeshAgent>();
        anim = GetComponentInChildren<Animator>();
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (nav.enabled)
        {
            // The destination is set again every frame, so the agent follows a moving Target.
            nav.SetDestination(Target.position);
            
        }
        Invoke("Attack", 2);
    }

    IEnumerator Attack()
    {
        isAttack = true;

        anim.SetBool("isAttack", true);
        


        yield return new WaitForSeconds(0.5f);

        // The enemy turns toward the player after the 0.5 s wind-up, so the missile leaves aimed
        // at the player's current position.
        transform.LookAt(player);

        GameObject instantMissile = Instantiate(misile, transform.position, transform.rotation);
        Rigidbody rigidMissile = instantMissile.GetComponent<Rigidbody>();
        rigidMissile.velocity = transform.forward * 20;

        // The 2 s wait acts as the cooldown, since Targeting does not start another Attack while
        // isAttack is set.
        yield return new WaitForSeconds(2f);
        anim.SetBool("isAttack", false);
        isChase = true;
        isAttack = false;
        anim.SetBool("isAttack", false);
    }

    void Targeting()
    {
        float targetRadius = 2f;
        float targetRange = 25f;

        // Sweeps a sphere of radius 2 up to 25 units ahead, hitting only the Player layer.
        RaycastHit[] rayHits = Physics.SphereCastAll(transform.position, 
            targetRadius, 
            transform.forward, 
            targetRange, LayerMask.GetMask("Player"));

        if (rayHits.Length > 0 && !isAttack)
        {
            StartCoroutine(Attack());
        }
    }

    void FixedUpdate()
    {
        Targeting();
        FreezeVelocity();
    }

  

    void FreezeVelocity()
    {
        // Clearing velocity at each physics step keeps collisions from pushing or spinning the
        // body.
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Any collider that enters the trigger starts the flash, whatever its tag.
        StartCoroutine(OnDamage());
    }

    /// <summary>
    /// Turns the material red for 0.1 s.
    /// </summary>
    IEnumerator OnDamage()
    {
        
        mat.color = Color.red;
        yield return new WaitForSeconds(0.1f);
        mat.color = Color.white;
        
    }
}
