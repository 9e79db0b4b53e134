/*
 * Plays four animation clips in turn, crossfading to Attack, Shot, Reloading and Die at 2, 4, 6
 * and 8 seconds after start.
 */
using UnityEngine;

public class TestScene : MonoBehaviour
{
    public Animation anim;

    void Start()
    {
        Invoke("Ani1", 2.0f);
        Invoke("Ani2", 4.0f);
        Invoke("Ani3", 6.0f);
        Invoke("Ani4", 8.0f);
    }

    void Ani1()
    {
        anim.CrossFade("Attack");
    }

    void Ani2()
    {
        anim.CrossFade("Shot");
    }

    void Ani3()
    {
        anim.CrossFade("Reloading");
    }

    void Ani4()
    {
        anim.CrossFade("Die");
    }
}
