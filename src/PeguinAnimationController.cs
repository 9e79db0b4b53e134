/*
 * Chooses which animation clip the penguin shows each frame from the Shift, Control and WASD keys.
 * The checks run in priority order and each branch returns, so at most one crossfade happens per
 * frame.
 */
using UnityEngine;

public class PeguinAnimationController : MonoBehaviour
{
    public Animation anim;
    bool _runState;
    public bool slidingOn = false;

    void Update()
    {
        // While Shift stays held after a run started, the frame ends here and the animation is
        // left untouched until Shift is released.
        if (_runState){
            if (Input.GetKeyUp(KeyCode.LeftShift)){
                _runState = false;
            } else {
                return;
            }
        }

        if (Input.GetKeyDown(KeyCode.LeftShift) && !_runState && !slidingOn){
            anim.CrossFade("walk");
            _runState = true;
            return;
        }

        bool moving = Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.D);
        if (moving) {
            // A walk that is already playing is kept and not restarted; while sliding, movement
            // shows "Sliding" instead.
            if (!anim.IsPlaying("walk")) {
                if (slidingOn) {
                    anim.CrossFade("Sliding");
                    return;
                }
                anim.CrossFade("walk");
                return;
            }
        }

        if (Input.GetKeyDown(KeyCode.LeftControl)){
            // Turning sliding off only clears the flag; the idle branch picks "idle" on a later
            // frame.
            if (slidingOn){
                slidingOn = false;
                return;
            }
            anim.CrossFade("StaySliding");
            slidingOn = true;
            return;
        }

        // Idle only while no movement key is held, so a playing walk is not replaced.
        if (!anim.IsPlaying("idle") && !moving) {
            if (slidingOn) {
                anim.CrossFade("StaySliding");
            } else {
                anim.CrossFade("idle");
            }
        }
    }
}
