/*
 * Drives an NPC's Animator. Start turns on one looping idle-dance bool chosen in the Inspector.
 * IsHi and IsDance2 fire one-shot triggers, and IdleReset clears all three dance bools so the NPC
 * leaves its dance loop.
 */
using UnityEngine;

public class NpcTalkMotion : MonoBehaviour
{
   public enum Type {idle, dance1, dance2, dance3}
   
   public Type IdleMotion;
  
   private Animator _animation;
  void Awake()
  {
     _animation = GetComponent<Animator>();
  }

  private void Start()
  {
     // Type.idle matches no case, so no bool is set and the Animator stays in its default state.
     switch (IdleMotion)
     {
        case Type.dance1:
           _animation.SetBool("IdleDance1", true);
           break;
        case Type.dance2:
           _animation.SetBool("IdleDance2", true);
           break;
        case Type.dance3:
           _animation.SetBool("IdleDance3", true);
           break;
      
     }
  }

  public void IsHi()
  {
      _animation.SetTrigger("isHi");
  }

  public void IsDance2()
  {
     _animation.SetTrigger("isDance2");
  }

  public void IdleReset()
  {
     _animation.SetBool("IdleDance1", false);
     _animation.SetBool("IdleDance2", false);
     _animation.SetBool("IdleDance3", false);
  }
}
