/*
 * Crossfades the assigned animation to its Idle clip once at start.
 */
using UnityEngine;

public class TitlePenguin : MonoBehaviour
{
    public Animation anim;

    void Start()
    {
        anim.CrossFade("Idle");
    }
}
