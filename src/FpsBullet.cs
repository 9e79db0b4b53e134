/*
 * Each time the bullet is enabled, it moves to the muzzle transform held in StaticInfoholder
 * (chongu2 for pistols, chongu otherwise) and is pushed along that transform's forward axis.
 */
using UnityEngine;

public class FpsBullet : MonoBehaviour
{
    public float bulletSpeed;
    public Rigidbody rigid;

    private Transform _chongu;
    public bool isPistol;
    
    
    private void OnEnable()
    {
        if (isPistol)
        {
            _chongu = StaticInfoholder.chongu2;
        }
        else
        {
            _chongu = StaticInfoholder.chongu;
        }
        transform.position = _chongu.position;
        rigid.AddForce(_chongu.forward * bulletSpeed, ForceMode.Impulse);
    }
}
