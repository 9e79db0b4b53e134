/*
 * Runs a repairable sniper-rifle station. Once five gears are spent through dialogue, holding E
 * inside its trigger arms the rifle, and the next E press in Update moves the main camera to
 * aimPos, hides the player and shows the scope UI. While scoped, left click fires a bullet on a
 * one-second cooldown, and pressing E again restores the third-person camera settings. The flags
 * _repair, _targetRifle and _useRifle gate these steps in that order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sniper : MonoBehaviour
{
    private bool _repair = false;
    private bool _targetRifle = false;
    private bool _useRifle = false;
    private bool _aimMode = false;
    private bool _fireCoolDown = false;
    private AudioSource _audioSource;
    public AudioClip[] _audioClips;
    public Camera farSettingCamera;
    public GameObject mainCamera;
    public GameObject aimPos;
    public GameObject backPos;
    public GameObject followCam;
    public GameObject player;
    public GameObject aimUI;
    public GameObject bulletPrefab;
    public GameObject whiteSpot;
    public GameObject jumpArea;

    void Awake()
    {
        _audioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            // Exit is checked before entry and clears _targetRifle, so the entry block below
            // cannot run again on the same key press.
            if (_useRifle)
            {
                mainCamera.transform.position = backPos.transform.position;
                mainCamera.GetComponent<CameraMovement>().snipeMode = false;
                mainCamera.GetComponent<CameraMovement>().clampAngle = 80.0f;
                mainCamera.GetComponent<CameraMovement>().minDistance = 3.0f;
                mainCamera.GetComponent<CameraMovement>().maxDistance = 3.0f;
                mainCamera.GetComponent<CameraMovement>().objectTofollow = followCam.transform;
                farSettingCamera.farClipPlane = 180.0f; // 하드 코딩...............
                player.SetActive(true);
                whiteSpot.SetActive(true);
                aimUI.SetActive(false);
                _targetRifle = false;
                _useRifle = false;
                jumpArea.GetComponent<JumpArea>().fuckyou = false;
                StaticInfoholder.PlayerTransform.gameObject.GetComponent<PlayerPenguin>().isJump = false;
            }

            // Entry needs _targetRifle from OnTriggerStay, and that flag is cleared here so one
            // press consumes it.
            if (_targetRifle && !_useRifle)
            {
                mainCamera.transform.rotation = Quaternion.Euler(0, 0, 0);
                mainCamera.transform.position = aimPos.transform.position;
                mainCamera.GetComponent<CameraMovement>().snipeMode = true;
                mainCamera.GetComponent<CameraMovement>().clampAngle = 50.0f;
                mainCamera.GetComponent<CameraMovement>().minDistance = 1.0f;
                mainCamera.GetComponent<CameraMovement>().maxDistance = 1.0f;
                mainCamera.GetComponent<CameraMovement>().objectTofollow = aimPos.transform;
                farSettingCamera.farClipPlane = 500.0f;
                player.SetActive(false);
                whiteSpot.SetActive(false);
                _targetRifle = false;
                _useRifle = true;
                aimUI.SetActive(true);
                StartCoroutine(UsedRifle());
            }
        }

        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            // FireRifle raises _fireCoolDown for one second, so clicks during that window are
            // dropped.
            if (_useRifle && !_fireCoolDown)
            {
                StartCoroutine(FireRifle());
            }
        }
    }

    public void GearCheck()
    {
        // The key is checked first so a missing Gear entry is not read. Five or more gears sets
        // the dialogue flag.
        if (DataManager.instance.itemManager.PlayerItemStacks.ContainsKey("Gear") && DataManager.instance.itemManager.PlayerItemStacks["Gear"] >= 5)
        {
            DialogueEditor.ConversationManager.Instance.SetBool("gearCheck", true);
        }
    }

    public void GearUse()
    {
        // Spends five gears and removes the PressEtoTalk component, then sets _repair, which lets
        // OnTriggerStay arm the rifle.
        DataManager.instance.itemManager.ItemStackChange("Gear", -5);
        Destroy(gameObject.GetComponent<PressEtoTalk>());
        _repair = true;
    }

    void OnTriggerStay(Collider other)
    {
        // Needs E held while inside a GameController-tagged trigger. The flag stays set until
        // Update uses it or the trigger is left.
        if (other.CompareTag("GameController") && Input.GetKey(KeyCode.E))
        {
            if (_repair)
                _targetRifle = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Leaving the rifle drops a pending E, so a later press elsewhere does not scope in.
        if (other.CompareTag("GameController"))
            _targetRifle = false;
    }

    IEnumerator UsedRifle()
    {
        // Plays the first clip for one second and then stops it, so _audioClips needs at least one
        // entry.
        _audioSource.clip = _audioClips[0];
        _audioSource.Play();
        yield return new WaitForSeconds(1.0f);
        _audioSource.Stop();
    }

    IEnumerator FireRifle()
    {
        _fireCoolDown = true;
        // Uses the second clip, so _audioClips needs two entries.
        _audioSource.clip = _audioClips[1];
        _audioSource.Play();
        // The bullet travels along the main camera's forward but spawns at aimPos.
        var cameraTransform = Camera.main.transform;
        var dir = cameraTransform.forward;
        var firePos = aimPos.transform.position;
        var create = Instantiate(bulletPrefab, firePos, Quaternion.identity);
        // The bullet moves at 100 units per second along the camera's forward. For example,
        // looking straight along z gives a velocity of (0, 0, 100).
        create.GetComponent<Rigidbody>().velocity = dir * 100.0f;
        yield return new WaitForSeconds(1.0f);
        _fireCoolDown = false;
    }
}
