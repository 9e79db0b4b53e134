/*
 * Drives a boss enemy through a self-repeating action loop. Awake schedules FightStart, and Fight
 * picks one random action coroutine; each action ends by starting Fight again, so only one action
 * runs at a time. Update reads the shared flags isLook, isWalk and isJump, which the actions set,
 * to face or move toward target each frame. Player weapons lower curHealth through triggers unless
 * the tekkai guard is up. Once health reaches zero, the next Fight call plays the death sequence,
 * records the unlock once and disables the boss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CyberWarrior : MonoBehaviour
{
    public int curHealth;
    public int maxHealth;
    public Transform target;
    public Transform bulletPos;
    Animator anim;
    Rigidbody rigid;
    SkinnedMeshRenderer[] meshs;
    AudioSource audio;
    CapsuleCollider capsuleCollider;
    Vector3 lookVec;
    Vector3 tauntVec;
    public GameObject bullet;
    public GameObject bullet2;
    public GameObject boomParticle;
    public GameObject boomParticle2;
    public GameObject tekkaiParticle;
    public GameObject jumpAttackArea;
    public AudioSource speechAudio;


    public AudioClip audioCyber1;
    public AudioClip audioCyber2;
    public AudioClip audioCyber3;
    public AudioClip audioJump;
    public AudioClip audioShot;
    public AudioClip audioAutoShot;
    public AudioClip audioRun;
    public AudioClip audioTekkai;
    public AudioClip audioDie;
    public AudioClip audioReload;

    public GameObject UICyberText;
    public GameObject UICyberHp;

    public bool isLook;
    public bool isWalk;
    public bool isJump;
    public bool isRun;
    public bool isDie;

    public bool _tekkaiOn;

    public float walkSpeed;

    public bool fuckEnabled;

    int burstShotStack;

    public GameObject[] airCon;
    void Awake(){
        anim = GetComponent<Animator>();
        meshs = GetComponentsInChildren<SkinnedMeshRenderer>();
        rigid = GetComponent<Rigidbody>();
        audio = GetComponent<AudioSource>();
        capsuleCollider = GetComponent<CapsuleCollider>();
        Invoke("FightStart",0.5f);
    }
    void Update(){
        // Death is only flagged here. The running action finishes first and the next Fight call
        // starts the death sequence, so the boss can keep acting briefly at zero health.
        if(curHealth<=0){
            isDie = true;
        }
        
        if(!isDie){
            if(isLook){
                // Using the target's x and z with the boss's own y keeps LookAt to a turn around
                // the vertical axis.
                lookVec = new Vector3(target.position.x, transform.position.y,target.position.z);
                transform.LookAt(lookVec);
            }
            if(isWalk){
                // The direction is not flattened, so a target above or below adds a vertical part
                // to the walk; speed is walkSpeed units per second.
                Vector3 imsi = target.position - transform.position;
                imsi.Normalize();
                transform.position += imsi * walkSpeed * Time.deltaTime;
            }
            if(isJump){
                // During the 1 second leap the boss closes in at a fixed 15 units per second,
                // about 15 units in all. isLook is off meanwhile, so its facing stays fixed.
                Vector3 imsi = target.position - transform.position;
                imsi.Normalize();
                transform.position += imsi * 15f * Time.deltaTime;
            }
        }

    }
    public void FightStart(){

        StartCoroutine(Fight());
    }
    IEnumerator Fight(){
        yield return new WaitForSeconds(0.1f);

        if(isDie){
            anim.SetTrigger("doDie");
            speechAudio.clip = audioCyber3;
            speechAudio.Play();
            StartCoroutine(Die());
        }
        else if(!fuckEnabled){
            // Random.Range with ints excludes the upper bound, giving 0 to 7. Shooting takes four
            // of the eight values, half the picks, while walk, jump, tekkai and grenade take one
            // eighth each.
            int ranAction = Random.Range(0,8);
            switch(ranAction){
                case 0 :
                    //걷기
                    StartCoroutine(Walk());
                    break;
                case 1 :
                case 2 :
                case 3 :
                case 4 :
                    //연사
                    StartCoroutine(Shot());
                    break;
                case 5 :
                    //게-옷
                    StartCoroutine(Jump());
                    break;
                case 6 :
                    //텟카이
                    StartCoroutine(Takkai());
                    break;
                case 7 :
                    //원샷
                    StartCoroutine(Grenade());
                    break;
            }
        }
    }
    IEnumerator Walk(){
        anim.SetBool("doWalk",true);
        isWalk = true;
        yield return new WaitForSeconds(2f);
        anim.SetBool("doWalk",false);
        isWalk = false;
        StartCoroutine(Fight());
    }

    IEnumerator Shot(){
        anim.SetTrigger("doShot");
        yield return new WaitForSeconds(0.1f);
        
        GameObject instantBullet = Instantiate(bullet, bulletPos.position, bulletPos.rotation);
        Rigidbody bulletRigid = instantBullet.GetComponent<Rigidbody>();
        bulletRigid.velocity = transform.forward * 50;
        burstShotStack++;
        audio.clip = audioShot;
        audio.Play();

        // burstShotStack counts single shots across Fight cycles. On the seventh shot (stack above
        // 6) a 30-round burst fires at 0.1 second spacing, about 3 seconds. A 2.5 second reload
        // follows with facing frozen, then the count resets.
        if(burstShotStack>6){
            yield return new WaitForSeconds(1f);
            anim.SetBool("doBurst",true);
            for(int i = 0; i < 30; i++){
                GameObject instantBullet2 = Instantiate(bullet2, bulletPos.position, bulletPos.rotation);
                Rigidbody bulletRigid2 = instantBullet2.GetComponent<Rigidbody>();
                bulletRigid2.velocity = transform.forward * 70;
                audio.clip = audioAutoShot;
                audio.Play();
                yield return new WaitForSeconds(0.1f);
            }
            anim.SetBool("doBurst",false);
            
            anim.SetTrigger("doReload");
            isLook = false;
            speechAudio.clip = audioReload;
            speechAudio.Play();
            yield return new WaitForSeconds(2.5f);
            isLook = true;
            burstShotStack = 0;
        }
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(Fight());
    }
    IEnumerator Jump(){
        isLook = false;
        isJump = true;
        speechAudio.clip = audioCyber2;
        speechAudio.Play();
        anim.SetTrigger("doJump");
        yield return new WaitForSeconds(1f);
        audio.clip = audioJump;
        audio.Play();
        boomParticle.SetActive(true);
        // Landing zeroes physics motion, then jumpAttackArea stays active for 0.5 seconds as the
        // hit zone.
        rigid.velocity = Vector3.zero;
        rigid.angularVelocity = Vector3.zero;
        isLook = true;
        isJump = false;
        jumpAttackArea.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        jumpAttackArea.SetActive(false);
        boomParticle.SetActive(false);
        StartCoroutine(Fight());
    }

    IEnumerator Takkai(){
        isLook = false;
        anim.SetTrigger("doTatkai");
        audio.clip = audioTekkai;
        audio.Play();
        rigid.velocity = Vector3.zero;
        rigid.angularVelocity = Vector3.zero;
        tekkaiParticle.SetActive(true);
        // For these 1.5 seconds _tekkaiOn makes OnTriggerEnter ignore weapon hits, and the gray
        // tint shows it.
        _tekkaiOn = true;
        foreach (SkinnedMeshRenderer mesh in meshs){
            mesh.material.color = Color.gray;
        }
        yield return new WaitForSeconds(1.5f);
        tekkaiParticle.SetActive(false);
        foreach (SkinnedMeshRenderer mesh in meshs){
            mesh.material.color = Color.white;
        }
        isLook = true;
        _tekkaiOn = false;
        StartCoroutine(Fight());
    }

    IEnumerator Grenade(){
        yield return new WaitForSeconds(0.1f);
        isRun = true;
        isLook = false;
        anim.SetBool("doRun",true);
        speechAudio.clip = audioCyber1;
        speechAudio.Play();
        // This action is a charge: an impulse of 250 along the facing, with isRun on for 1 second
        // so that OnCollisionEnter can hit the player.
        rigid.AddForce(transform.forward * 250, ForceMode.Impulse);
        yield return new WaitForSeconds(1f);
        rigid.velocity = Vector3.zero;
        rigid.angularVelocity = Vector3.zero;
        anim.SetBool("doRun",false);
        isLook = true;
        isRun = false;
        yield return new WaitForSeconds(1f);
        StartCoroutine(Fight());
    }
    void OnCollisionEnter(Collision other){
        // Only contact during the charge hurts. It takes 50 health, knocks the player away
        // horizontally with an upward y of 50 and spins them.
        if(other.gameObject.CompareTag("Player") && isRun){
            other.gameObject.GetComponent<PlayerPenguin>().health-=50;
            boomParticle2.SetActive(true);
            audio.clip = audioRun;
            audio.Play();
            StartCoroutine(RunBoom());
            Vector3 reactVec = other.gameObject.transform.position - transform.position;
            reactVec.y = 50;
            Rigidbody imsi = other.gameObject.GetComponent<Rigidbody>();
            imsi.AddForce(reactVec, ForceMode.Impulse);

            imsi.AddTorque(Vector3.back*10, ForceMode.Impulse);
        }
    }
    void OnTriggerEnter(Collider other) 
    {
		// Hits are ignored once dead, during tekkai, and while fuckEnabled is set.
		if(other.CompareTag("Weapon") && !isDie && !_tekkaiOn && !fuckEnabled)
        {
            PenguinWeapon imsiWeapon = other.GetComponent<PenguinWeapon>();
            curHealth -= imsiWeapon.damage;
            StartCoroutine(OnDamage());

            //불렛 없애기
            if(imsiWeapon.type.Equals(PenguinWeapon.Type.Range)){
                Destroy(other.gameObject);
            }
        }	
    }
    IEnumerator OnDamage(){
        yield return new WaitForSeconds(0.2f);
    }
    IEnumerator RunBoom(){
        yield return new WaitForSeconds(0.5f);
        boomParticle2.SetActive(false);
    }
    IEnumerator Die(){
        gameObject.layer = 15;
        audio.clip = audioDie;
        audio.Play();
        boomParticle.SetActive(true);
        yield return new WaitForSeconds(1f);
        UICyberText.SetActive(false);
        UICyberHp.SetActive(false);
        boomParticle.SetActive(false);
        yield return new WaitForSeconds(1.2f);
        // The airCon objects are switched on one after another, 0.01 seconds apart.
        foreach(GameObject aircon in airCon){
            aircon.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.01f);
        }
        //캐릭터 해금
        if(!DataManager.instance._playerData.ContentsProgression.ContainsKey("Destroy CyberWarrior")){
            DataManager.instance._playerData.ContentsProgression.Add("Destroy CyberWarrior", 1);
            SteamManager.instance.UnlockAchievements("Destroy CyberWarrior");
            DataManager.instance.DataSaving();
        }
        gameObject.SetActive(false);
    }
}
