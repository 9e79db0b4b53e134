/*
 * Sells a heal while a GameController-tagged collider is inside the trigger. Pressing E with at
 * least 500 money plays the first clip, takes 500, calls EatChamchi and adds 50 health capped at
 * maxHealth. With less money it plays the second clip and changes nothing.
 */
using UnityEngine;

public class HealKitBuy : MonoBehaviour
{
    public GameObject player;
    AudioSource _audioSource;
    public AudioClip[] audioClip;
    bool onLook;
    void Awake()
    {
        _audioSource = GetComponent<AudioSource>();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E) && onLook)
        {
            if (DataManager.instance._playerData.PlayerMoney >= 500)
            {
                _audioSource.clip = audioClip[0];
                _audioSource.Play();
                DataManager.instance._playerData.PlayerMoney -= 500;
                player.GetComponent<PlayerPenguin>().EatChamchi();
                // Example: 80 health with a maximum of 100 becomes 130 here and is then clamped to
                // 100.
                player.GetComponent<PlayerPenguin>().health += 50;
                if (player.GetComponent<PlayerPenguin>().health > player.GetComponent<PlayerPenguin>().maxHealth)
                {
                    player.GetComponent<PlayerPenguin>().health = player.GetComponent<PlayerPenguin>().maxHealth;
                }
                // Cleared after a purchase, but OnTriggerStay sets it again while the collider is
                // still inside, so each new E press can buy again.
                onLook = false;
            }
            else
            {
                _audioSource.clip = audioClip[1];
                _audioSource.Play();
            }
        }
    }
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("GameController"))
        {
            onLook = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("GameController"))
        {
            onLook = false;
        }
    }
}
