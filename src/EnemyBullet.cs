/*
 * Carries an enemy attack's damage value. Non-melee instances are removed when they touch a Floor
 * or Wall object, whether by collision or by trigger. Plain bullets, neither melee nor cyberJump,
 * also expire after 10 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
    public int damage;
    public bool melee;
    public bool cyberJump;
    // Start is called before the first frame update
    void Start()
    {
        // Melee and jump-attack areas are reused objects, so they get no timer.
        if(!melee && !cyberJump){
            StartCoroutine(DeleteBullet());
        }
    }
    void OnCollisionEnter(Collision collision) {
        if(!melee){
            if(collision.gameObject.tag == "Floor" || collision.gameObject.tag =="Wall"){
                Destroy(this.gameObject);
            }
        }
        
    }
    private void OnTriggerEnter(Collider other)
    {
        if(!melee){
            if(other.gameObject.tag == "Floor" || other.gameObject.tag == "Wall"){
                Destroy(this.gameObject);
            }
        }
    }
    IEnumerator DeleteBullet(){
        yield return new WaitForSeconds(10);
        Destroy(this.gameObject);
    }
}
