/*
 * Turns a valve handle when E is pressed near it and tracks water counters held in OrcaQuest. A
 * press while a GameController-tagged collider is in the trigger starts a one-second turn. A
 * locked valve turns left and unlocks; an unlocked one turns right and locks. When unlocked, Red
 * and Green valves add one to WaterCut2, and Blue and Black subtract one from WaterCut1. Locking
 * reverses each change, so toggling a valve twice restores the counters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ValveOnOff : MonoBehaviour
{
    public bool ValveLock;
    public bool RedValveLock;
    public bool GreenValveLock;
    public bool BlueValveLock;
    public bool BlackValveLock;
    public enum Type
    {
        Red, Green, Blue, Black
    }
    public Type HandleColor;

    public GameObject valveHandle;
    bool handleLeft;
    bool handleRight;
    public float rotationSpeed;

    bool onLook;

    AudioSource _audioSource;
    private void Awake() => _audioSource = GetComponent<AudioSource>();

    void Update()
    {
        // Both handle flags are false only when no turn is running, so a second press during the
        // turn is ignored. Clearing onLook means OnTriggerStay must report the collider again
        // before the next press counts.
        if (onLook && Input.GetKeyDown(KeyCode.E) && !handleLeft && !handleRight)
        {
            StartCoroutine(HandleRotate(ValveLock));
            onLook = false;
        }
        if (handleLeft)
        {
            // At 100 degrees per second around local y, the one-second turn covers about 100
            // degrees in either direction.
            rotationSpeed = 100f;
            valveHandle.transform.Rotate(0, rotationSpeed * Time.deltaTime, 0);
        }
        if (handleRight)
        {
            rotationSpeed = -100f;
            valveHandle.transform.Rotate(0, rotationSpeed * Time.deltaTime, 0);
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("GameController"))
        {
            onLook = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("GameController"))
        {
            onLook = false;
        }
    }
    /// <summary>
    /// Locks is the lock state when the turn began; the lock fields and counters change only after
    /// the wait.
    /// </summary>
    IEnumerator HandleRotate(bool Locks)
    {
        if (Locks)
        {
            _audioSource.Play();
            handleLeft = true;
            yield return new WaitForSeconds(1f);
            _audioSource.Stop();
            handleLeft = false;
            switch (HandleColor)
            {
                case Type.Red:
                    RedValveLock = false;
                    OrcaQuest.WaterCut2 += 1;
                    break;
                case Type.Green:
                    GreenValveLock = false;
                    OrcaQuest.WaterCut2 += 1;
                    break;
                case Type.Blue:
                    BlueValveLock = false;
                    OrcaQuest.WaterCut1 -= 1;
                    break;
                case Type.Black:
                    BlackValveLock = false;
                    OrcaQuest.WaterCut1 -= 1;
                    break;
            }
            // ValveLock is flipped last, so the next press turns the handle the other way.
            ValveLock = false;
        }
        else
        {
            _audioSource.Play();
            handleRight = true;
            yield return new WaitForSeconds(1f);
            _audioSource.Stop();
            handleRight = false;
            switch (HandleColor)
            {
                case Type.Red:
                    RedValveLock = true;
                    OrcaQuest.WaterCut2 -= 1;
                    break;
                case Type.Green:
                    GreenValveLock = true;
                    OrcaQuest.WaterCut2 -= 1;
                    break;
                case Type.Blue:
                    BlueValveLock = true;
                    OrcaQuest.WaterCut1 += 1;
                    break;
                case Type.Black:
                    BlackValveLock = true;
                    OrcaQuest.WaterCut1 += 1;
                    break;
            }
            ValveLock = true;
        }
        
    }
}
