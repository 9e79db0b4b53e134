/*
 * Runs the orca rescue puzzle. Static counters are raised by other code and read here. Once both
 * water counters equal 2 and OrcaSavingOn has been called, Update lowers the water and collider
 * blocks. A floor contact then schedules DeleteWater five seconds later, which swaps the glass
 * wall for its broken version. CheckCut reports finished steps to the dialogue as bools, and
 * OrcaEnd hands over to the ice-stage objects.
 */
using System;
using DialogueEditor;
using UnityEngine;
using Random = UnityEngine.Random;

public class OrcaQuest : MonoBehaviour
{
    public GameObject waterBlock;
    public GameObject colliderBlock;
    /// <summary>
    /// Static, so the counter is shared by every instance and keeps its value across scene loads in
    /// the same session.
    /// </summary>
    public static int WaterCut1;
    public static int WaterCut2;
    public bool WaterEnd;

    public static int GlassCut;
    public bool GlassCut2;
    
    public static int RopeIceCut;
   
    public GameObject glassWall;
    public GameObject breakGlassWall;
    
    private bool orcaSavingOn;
    private Animation _animation;

    public GameObject orcaIce;
    public GameObject iceBed;
    public GameObject penguinRopeHand;
   void Start()
    {
        _animation = GetComponent<Animation>();
        // With the progression key the orca is already rescued, so it stays inactive.
        if (DataManager.instance._playerData.ContentsProgression.ContainsKey("Killer whale no Friend whale"))
        {
            gameObject.SetActive(false);
        }
    }


    void Update()
    {
        // Both counters must be exactly 2; any other value, including a higher one, keeps the
        // water still.
        if (WaterCut1 == 2 && WaterCut2 == 2)
        {
            if (orcaSavingOn && !WaterEnd) // 물 끊고 무력화 
            {
                // The water sinks about three times faster than the collider block, e.g. after one
                // second 1.48 units against 0.5.
                waterBlock.transform.position -= new Vector3(0, 1.48f * Time.deltaTime, 0);
                colliderBlock.transform.position -= new Vector3(0, 0.5f * Time.deltaTime, 0);
            }
        }
       
        // GlassCut2 latches true once any glass cut is counted; from then on the idleOrca clip is
        // replayed every frame.
        if (GlassCut >= 1 && !GlassCut2)
        {
            GlassCut2 = true;
        }

        if (GlassCut2)
        {
            _animation.Play("idleOrca");
        }
        
    }

    private void OnCollisionStay(Collision collisionInfo)
    {
        if (collisionInfo.gameObject.CompareTag("Floor")) // 물이 멈추면 삭제
        {
            if (!WaterEnd)
            {
                // WaterEnd is set in the same step, so the repeated stay callbacks schedule
                // DeleteWater only once, and the sinking in Update also stops.
                Invoke("DeleteWater", 5f);
                WaterEnd = true;
            }
        }
    }

    private void DeleteWater()
    {
        Destroy(waterBlock);
        Destroy(colliderBlock);
        glassWall.SetActive(false);
        breakGlassWall.SetActive(true);
    }

    public void OrcaSavingOn()
    {
        orcaSavingOn = true;
    }

    public void CheckCut()
    {
        if(WaterEnd) ConversationManager.Instance.SetBool("WaterCut",true);
        
        if(GlassCut2) ConversationManager.Instance.SetBool("GlassCut",true);

        // RopeBuy adds one per rope bought, so two purchases set the IceCut flag.
        if (RopeIceCut >= 2)
        {
            ConversationManager.Instance.SetBool("IceCut",true);
        }
        
    }



    public void OrcaEnd()
    {
        iceBed.SetActive(true);
        orcaIce.SetActive(true);
        penguinRopeHand.SetActive(true);
        
       gameObject.SetActive(false);
    }
}
