/*
 * Removes this door when an object named "Key(Clone)" touches it, either by a solid collision or
 * by a trigger overlap, so both collider setups work.
 */
using UnityEngine;

public class OpenTheDoor : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.name == "Key(Clone)")
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.name == "Key(Clone)")
        {
            Destroy(gameObject);
        }
    }
}
