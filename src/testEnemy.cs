/*
 * A test enemy that chases a target with a NavMeshAgent and attacks using the same two sphere
 * casts as EnemyFox, run in FixedUpdate. Awake schedules chaseStart for 2 s later. Until then, and
 * during any attack, isChase is false, which stops the agent. A weapon hit subtracts health,
 * knocks the body back and flashes its material. Once health is gone, that same coroutine plays
 * DoDie and destroys the object after 1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class testEnemy : MonoBehaviour
{
    public int maxHealth;
    public int curHealth;
    public Transform Target;
    public GameObject bullet;

    Rigidbody rigid;
    BoxCollider boxCollider;
    Material mat;
    NavMeshAgent nav;
    Animator anim;

    public bool isChase;
    public bool isAttack;
    public bool isAttack2;

    private void Awake()
    {
        rigid = GetComponent<Rigidbody> ();
        boxCollider = GetComponent<BoxCollider> ();
        // Reading .material gives this renderer its own material instance, so the color flashes
        // affect only this enemy.
        mat = GetComponentInChildren<SkinnedMeshRenderer> ().material;
        nav = GetComponent<NavMeshAgent> ();
        anim = GetComponentInChildren<Animator> ();

		Invoke("chaseStart", 2);
    }

    void Update()
	{
        if (nav.enabled)
        {
            nav.SetDestination(Target.position);
            // isStopped follows isChase every frame, so an attack halts the agent and the end of
            // the attack resumes the chase.
            nav.isStopped = !isChase;
        }
    }

    private void FixedUpdate()
    {
        FreezeRotation();
   
        Targeting();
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

        if(rayHits.Length == 0)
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
        else if(rayHits.Length != 0 && !isAttack2)
        {
            StartCoroutine(Attack2());
        }

    }

    IEnumerator Attack()
    {
        isChase = false;
        isAttack = true;

        anim.SetBool("isAttack", true);


        yield return new WaitForSeconds(0.5f);
        GameObject instantBullet = Instantiate(bullet, transform.position, transform.rotation);
        Rigidbody bulletRigid = instantBullet.GetComponent<Rigidbody>();
        bulletRigid.velocity = transform.forward * 10;

        yield return new WaitForSeconds(2f);
        // The bullet lives 2 s and is destroyed as the cooldown ends.
        Destroy(instantBullet);

        isChase = true;
        isAttack = false;

        anim.SetBool("isAttack", false);
    }

    IEnumerator Attack2()
    {
        isChase = false;
        isAttack2 = true;

        anim.SetBool("isAttack2", true);

        // This Attack2 only plays the animation for 2 s. It enables no hit area.
        yield return new WaitForSeconds(2f);

        isChase = true;
        isAttack2 = false;

        anim.SetBool("isAttack2", false);
    }


    void chaseStart()
    {
        isChase = true;
        anim.SetBool("isWalk", true);

    }

    void FreezeRotation()
    {
        // While chasing, every physics step clears the rigidbody's velocity, knockback included,
        // so only the agent moves the body.
        if (isChase)
        {
            rigid.angularVelocity = Vector3.zero;
            rigid.velocity = Vector3.zero;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Weapon")
        {
            // Hits after health reaches 0 are ignored.
            if(curHealth>0)
            {
                PenguinWeapon weapon = other.GetComponent<PenguinWeapon>();
                curHealth -= weapon.damage;
                rigid.useGravity = false;
                // The knockback points away from the weapon and up: an enemy at (0,0,0) and a
                // weapon at (1,0,0) give (-1,1,0), an impulse of (-15,15,0).
                Vector3 reactVec = transform.position - other.transform.position;
                reactVec += Vector3.up;
                StartCoroutine(OnDamage(reactVec));

                if(weapon.type == PenguinWeapon.Type.Range)
                    Destroy(other.gameObject);
            }
        }
    }

    IEnumerator OnDamage(Vector3 vec)
    {
        yield return null;

        mat.color = Color.red;
        // The agent is off while the impulse is applied and back on in the same frame.
        nav.enabled = false;
        rigid.AddForce(vec * 15, ForceMode.Impulse);
        rigid.useGravity = true; 
        nav.enabled = true;

        yield return new WaitForSeconds(0.1f);

        // Checked again after 0.1 s: if still alive the material turns white again, otherwise the
        // death path runs.
        if(curHealth>0)
        {
            mat.color = Color.white;
        }
        else
        {
            anim.SetTrigger("DoDie");

            yield return new WaitForSeconds(0.1f);
            mat.color = Color.gray;

   

            isChase = false;
            nav.enabled = false;

            Destroy(gameObject, 1);
        }
    }


}
