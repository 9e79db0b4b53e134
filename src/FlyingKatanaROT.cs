/*
 * Drives one flying sword. SetPos snaps it to its parent and curves it out to its assigned local
 * offset. After a random delay it detaches, enables its bullet component and charges past the
 * player before it is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyingKatanaROT : MonoBehaviour
{
    public Vector3 pos;
    Vector3 _originalPos;
    public EnemyBullet enemyBullet;
    bool shoot;
    public void SetPos()
    {
        transform.position = transform.parent.position;
        _originalPos = transform.localPosition;
        StartCoroutine(PosMoveCo());
    }
    IEnumerator PosMoveCo()
    {
        float progress = 0;
        while (true)
        {
            progress += Time.deltaTime * 0.25f;
            // Vector3.Slerp blends both direction and length, so the sword arcs around the parent
            // origin, and progress reaches 1 after about 4 seconds.
            transform.localPosition = Vector3.Slerp(_originalPos, pos, progress);
            if(progress >= 1)
            {
                break;
            }
            yield return new WaitForFixedUpdate();
        }

        

        StartCoroutine(ShootRandomTime());
        yield return null;
    }
    
    
    IEnumerator ShootRandomTime()
    {
        // The 7.5 to 15 second wait is drawn separately for each sword, so a spawned set fires at
        // staggered times.
        yield return new WaitForSeconds(Random.Range(7.5f, 15f));
        transform.parent = null;
        enemyBullet.enabled = true;
        shoot = true;
        Vector3 aimPoint = StaticInfoholder.PlayerTransform.position;
        Vector3 diff = aimPoint - transform.position;
        // The target is pushed 4 units beyond the player along the line of approach, so a player
        // 10 units away gives a point 14 units away.
        aimPoint += diff.normalized * 4;
        float progress = 0;
        while (true)
        {
            progress += Time.fixedDeltaTime;
            // At 30 units per second for 3 seconds the sword can cover up to 90 units, and
            // MoveTowards stops it at the target.
            transform.position = Vector3.MoveTowards(transform.position, aimPoint, 30 * Time.fixedDeltaTime);

            if (progress >= 3)
            {
                break;
            }
            yield return new WaitForFixedUpdate();
        }
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
        yield return null;
    }
}
