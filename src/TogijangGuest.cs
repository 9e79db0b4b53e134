/*
 * While TogijangNpc.resetTriger is true, each guest fires one of three animator triggers at
 * random: dance one, dance two or sad. It then waits three seconds before picking again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TogijangGuest : MonoBehaviour
{
    private Animator _animator;
    private bool act = false;

    void Awake()
    {
        _animator = GetComponent<Animator>();
    }

    void Update()
    {
        if (!act && TogijangNpc.resetTriger)
        {
            StartCoroutine(Action());
        }
    }

    IEnumerator Action()
    {
        // act stops Update from starting another coroutine every frame during the wait.
        act = true;
        switch (Random.Range(0, 3))
        {
            case 0:
                _animator.SetTrigger("isDance1");
                break;
            case 1:
                _animator.SetTrigger("isDance2");
                break;
            case 2:
                _animator.SetTrigger("isSad");
                break;
        }

        yield return new WaitForSeconds(3.0f);
        act = false;
    }
}
