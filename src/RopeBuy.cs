/*
 * Sells a rope for 3000 money. While a GameController-tagged collider is inside the trigger,
 * pressing E with enough money plays the first clip, charges the player, adds one to
 * OrcaQuest.RopeIceCut and destroys this object. With less than 3000, E plays the second clip
 * instead.
 */
using UnityEngine;

public class RopeBuy : MonoBehaviour
{
    private AudioSource _audioSource;
    public AudioClip[] audioClip;
    
    private bool onLook;

    private void Awake()
    {
        _audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (onLook)
        {
            if (Input.GetKeyDown(KeyCode.E))
            {
                // For an integer balance, > 2999 means at least 3000.
                if (DataManager.instance._playerData.PlayerMoney > 2999)
                {
                    _audioSource.clip = audioClip[0];
                    _audioSource.Play();
                    DataManager.instance._playerData.PlayerMoney -= 3000;
                    // Two purchases are needed before OrcaQuest.CheckCut sets the IceCut flag.
                    OrcaQuest.RopeIceCut += 1;
                    Destroy(gameObject); 
                }
                else
                {
                    _audioSource.clip = audioClip[1];
                    _audioSource.Play();
                }
            }
        }
        
        
    }

    private void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("GameController"))
        {
            onLook = true;
        }
    }
    
    private void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("GameController"))
        {
            onLook = false;
        }
    }
}
