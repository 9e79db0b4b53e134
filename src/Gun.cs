/*
 * Fires a bullet prefab while the left mouse button is held, at most once every fireRate seconds,
 * drawing ammo from the shared player data.
 */
using UnityEngine;

public class Gun : MonoBehaviour
{

    public float maxBullets;
    public float presentBullets;
    public float fireRate;
    private float _previousFire;
    public Transform BulletPrefab;
    public bool isPistol;
    public AudioClip gunSound;
    public AudioSource audioSource;

    private void Update()
    {
        // For example, a fireRate of 0.25 allows up to four shots a second.
        if (Input.GetKey(KeyCode.Mouse0) && _previousFire + fireRate < Time.time)
        {
            // Ammo lives in PlayerAmmo; presentBullets only mirrors it.
            presentBullets = DataManager.instance._playerData.PlayerAmmo;
            if (presentBullets <= 0) return;
            Spawn();
            audioSource.PlayOneShot(gunSound);
            DataManager.instance._playerData.PlayerAmmo -= 1;
            _previousFire = Time.time;
            
        }
    }

    private void Spawn()
    {
        Instantiate(BulletPrefab);
    }
}
