/*
 * Bounces objects tagged Player. On contact it plays its sound and adds an impulse of force along
 * its own up axis, so a force of 10 on a 2 kg body adds 5 m/s.
 */
using UnityEngine;

public class Trampoline : MonoBehaviour
{
    AudioSource _audioSource;
    public float force;

    private void Awake() => _audioSource = GetComponent<AudioSource>();
    private void OnCollisionEnter(Collision collision)
    {
        if (!collision.transform.CompareTag("Player") ) return;
        
        Rigidbody rb = collision.gameObject.GetComponent<Rigidbody>();
        if(rb != null)
        {
            _audioSource.Play();
            rb.AddForce(transform.up * force, ForceMode.Impulse);
        }
    }
}
