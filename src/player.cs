/*
 * Swings the equipped weapon when F is pressed and enough time has passed since the last swing.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    bool isFireReady;
    bool fDown;

    public float fireDelay;

    Animator anim;

    public Weapon equipWeapon;

    void Start()
    {
        
    }

    void Awake()
    {
        anim = GetComponentInChildren<Animator>();
    }

    void GetInput()
    {
        fDown = Input.GetKeyDown(KeyCode.F);
    }

    void Attack()
    {
        if (equipWeapon == null)
            return;

        fireDelay += Time.deltaTime;

        // Example: with rate 0.5, a press works only after more than 0.5 s has built up, and the
        // count restarts at 0 after each swing; it grows only while a weapon is equipped.
        isFireReady = equipWeapon.rate < fireDelay;

        if (fDown && isFireReady)
        {  
            equipWeapon.use();
            anim.SetTrigger("doSwing");
            fireDelay = 0;
        }

    }



    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "enemyBullet")
        {
            
        }
    }

    void Update()
    {
        GetInput();
        Attack();
    }
}
