/*
 * Throws a copy of HandObj from this object's position each time H is pressed.
 */
using UnityEngine;

public class Hand : MonoBehaviour
{

    public GameObject HandObj;

    public Transform handpos;

    bool hDown;
    bool jDown;

    private void Start()
    {
        GetInput();
    }

    void GetInput()
    {
        
    }

    void Update()
    {
        // GetKeyDown is true only on the frame the key goes down, so holding H throws only once.
        if (Input.GetKeyDown(KeyCode.H))
        {
            hand();
        }

    }

    void hand()
    {
        // The prefab needs a Rigidbody, since the component returned below is used without a
        // check.
        GameObject instantHandwMissile = Instantiate(HandObj, transform.position, transform.rotation);
        Rigidbody rigidhand = instantHandwMissile.GetComponent<Rigidbody>();
        // Sets velocity along handpos, then adds a small impulse along this object's forward.
        rigidhand.velocity = handpos.forward * 50;
        rigidhand.AddForce(transform.forward, ForceMode.Impulse);
    }
}
