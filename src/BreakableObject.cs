/*
 * Takes weapon damage until its health runs out, then breaks: optionally spawns a drop item, hides
 * itself and, if set to regenerate, comes back at its starting position after regenTime seconds.
 */
using UnityEngine;

public class BreakableObject : MonoBehaviour
{
    public int Health;
    int curHealth;
    bool _isBreak;
    public bool isRegen;
    public float regenTime;
    Vector3 origin;
    [Header("AudioSource 이 스크립트 붙은 오브젝트가 아닌데 붙어있어야함")]
    public AudioSource audioSource;
    [Header("부서지는 소리 (랜덤으로 재생됨)")]
    public AudioClip[] audioClips;
    [Header("부서졌을때아이템드랍여부/드랍아이템프리팹")]
    public bool dropItemWhenBreak;
    public Transform dropItem;

    private void Start() 
    {
        origin = transform.position;    
    }

    private void OnEnable() {
        // Runs again when Regen reactivates the object, so a regenerated object starts with full
        // health.
        curHealth = Health;
        _isBreak = false;
    }

    private void OnTriggerEnter(Collider other) {

        if (other.CompareTag("Weapon") && !_isBreak)
        {
            PenguinWeapon pw = other.GetComponent<PenguinWeapon>();
            // With Health 3 and weapon damage 1, the third hit breaks it.
            curHealth -= pw.damage;

            if (audioSource != null)
            {
                audioSource.clip = audioClips[Random.Range(0, audioClips.Length)];
                audioSource.PlayOneShot(audioSource.clip);
            }

            if (curHealth <= 0)
            {
                Break();
                // Blocks further hits from counting until OnEnable clears it.
                _isBreak = true;
            }
        }
    }

    void Break()
    {
        if (dropItemWhenBreak)
        {
            Instantiate(dropItem, transform.position, transform.rotation); 
        }
        if (isRegen)
            Invoke("Regen", regenTime);
        gameObject.SetActive(false);
    }

    void Regen()
    {
        transform.position = origin;
        gameObject.SetActive(true);
    }


}
