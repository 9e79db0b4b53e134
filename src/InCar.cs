/*
 * Lets the player get into and out of a car with the E key. The collision callbacks set inCar2
 * while a Player-tagged body touches this object. When E is pressed, Update reads that flag to
 * seat the player: it turns on the car controller and parents the player to the seat. It also
 * turns off the player's physics, colliders, renderers, movement script and the item manager, and
 * puts the camera in car mode. Pressing E again while inCar is set undoes each of these at the
 * exit point and clears the jump state.
 */
using UnityEngine;

public class InCar : MonoBehaviour
{
    public GameObject player;
    public GameObject mainCamera;
    public GameObject gameManager;

    public bool inCar;
    public bool inCar2;
    public AudioSource audio;
    /// <summary>
    /// Index 0 plays on entering and index 1 plays on leaving, so the array needs at least two
    /// clips.
    /// </summary>
    public AudioClip[] anyAudio;


    Rigidbody rigid;
    private CapsuleCollider capsuleCollider;
    private SphereCollider _sphereCollider;
    /// <summary>
    /// Renderers are gathered only once, in Start, so renderers added to the player later are not
    /// hidden or shown.
    /// </summary>
    private SkinnedMeshRenderer[] meshs;
    MeshRenderer[] Rmeshs;


    PoliceCar car;

    public GameObject jumpArea;
    // Start is called before the first frame update
    private void Start()
    {
        // This replaces whatever was assigned in the inspector with this object's own AudioSource.
        audio = GetComponent<AudioSource>();
        rigid = player.GetComponent<Rigidbody>();
        capsuleCollider = player.GetComponent<CapsuleCollider>();
        _sphereCollider = player.GetComponent<SphereCollider>();
     
        
        meshs = player.GetComponentsInChildren<SkinnedMeshRenderer>();
        Rmeshs = player.GetComponentsInChildren<MeshRenderer>();

        car = GetComponent<PoliceCar>();
    }

    // Update is called once per frame
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            // Only the collision callbacks set inCar2, so entry needs the player to be touching
            // the car on the frame E is pressed. The flag is cleared at once so a single press
            // cannot run entry twice.
            if (inCar2 == true)
            {
                inCar2 = false;
                audio.clip = anyAudio[0];
                audio.Play();
                car.enabled = true;
                // With gravity off and the body kinematic, the rigidbody follows the seat through
                // its parent instead of being moved by physics. The player's colliders are also
                // turned off so they stop hitting the car.
                rigid.useGravity = false;
                rigid.isKinematic = true;

                capsuleCollider.enabled = false;
                _sphereCollider.enabled = false;

                // The player is moved before SetParent, which keeps the world position, so the
                // player ends up with a zero local offset on the seat.
                player.transform.position = car.carSheet.position;
                mainCamera.transform.position = car.carSheet.position;
                player.transform.SetParent(car.carSheet);
                // The weapon is unequipped while PlayerPenguin is still enabled, just before that
                // script is turned off.
                player.GetComponent<PlayerPenguin>().UnEquipWeapon();

                gameManager.GetComponent<ItemManager>().enabled = false;
          
                player.GetComponent<PlayerPenguin>().enabled = false;

                foreach (SkinnedMeshRenderer mesh in meshs)
                {
                    mesh.enabled = false;
                }
                foreach (MeshRenderer mesh in Rmeshs)
                {
                    mesh.enabled = false;
                }

                // Car mode uses a fast follow (500) at a fixed distance of 6. The exit branch puts
                // back 50 and 3.
                var cameraMovement = mainCamera.GetComponent<CameraMovement>();
                cameraMovement.carMode = true;
                cameraMovement.followSpeed = 500;
                cameraMovement.minDistance = 6;
                cameraMovement.maxDistance = 6;
                audio.loop = false;

                inCar = true;
            }
            else
            {
                // This branch runs only when the player is not touching the car, so exit happens
                // at car.outCar no matter where the player is.
                if (inCar)
                {
                    audio.clip = anyAudio[1];
                    audio.Play();
                    car.enabled = false;
                player.transform.position = car.outCar.position;
                    mainCamera.transform.position = car.outCar.position;

                // The player is unparented after the move, so it stays at the exit point in world
                // space.
                player.transform.SetParent(null);
                    
                    gameManager.GetComponent<ItemManager>().enabled = true;

                player.GetComponent<PlayerPenguin>().enabled = true;


                    capsuleCollider.enabled = true;
                    _sphereCollider.enabled = true;
                    
                    rigid.useGravity = true;
                    rigid.isKinematic = false;



                foreach (SkinnedMeshRenderer mesh in meshs)
                {
                    mesh.enabled = true;
                }
                foreach (MeshRenderer mesh in Rmeshs)
                {
                    mesh.enabled = true;
                }


                    var cameraMovement = mainCamera.GetComponent<CameraMovement>();
                    cameraMovement.carMode = false;
                    cameraMovement.followSpeed = 50;
                    cameraMovement.minDistance = 3;
                    cameraMovement.maxDistance = 3;

                    inCar = false;
                    audio.loop = false;
                    // Clears the JumpArea cooldown flag and the isJump of the player found through
                    // StaticInfoholder, so jump state left over from before driving is reset.
                    jumpArea.GetComponent<JumpArea>().fuckyou = false;
                    StaticInfoholder.PlayerTransform.gameObject.GetComponent<PlayerPenguin>().isJump = false;
                }
            }
        }
    }

    private void OnCollisionStay(Collision other)
    {
            // OnCollisionStay fires on every physics step during contact, which keeps inCar2 true
            // until OnCollisionExit clears it.
            if (other.gameObject.CompareTag("Player"))
            {
                inCar2 = true;
            }
    }
    private void OnCollisionExit(Collision other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            inCar2 = false;
        }
    }

}
