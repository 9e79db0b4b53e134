/*
 * Tracks a cooldown in seconds for an orca's throw. The cooldown is reported to the dialogue as a
 * bool and reset when Camchi spawns the thrown object.
 */
using UnityEngine;
using DialogueEditor;

public class WaterOrca : MonoBehaviour
{
    /// <summary>
    /// Because it starts at 180, the first check passes once any frame time has been added.
    /// </summary>
    public float cooldown = 180f;
    public Transform camchiPos;
    public GameObject camchi;
    // Start is called before the first frame update

    void Start()
    {
        if(!DataManager.instance._playerData.ContentsProgression.ContainsKey("Killer whale no Friend whale"))
        {
        gameObject.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        cooldown += Time.deltaTime;
    }

    public void CoolDownCheck()
    {
        if(cooldown > 180f)
        {
            DialogueEditor.ConversationManager.Instance.SetBool("cooldown", true);
        }
    }
    public void Camchi()
    {
        GameObject instantCamchi = Instantiate(camchi, camchiPos.position, camchiPos.rotation);
        // Launched at 15 units per second against the orca's forward direction.
        instantCamchi.GetComponent<Rigidbody>().velocity = transform.forward * -15f;
        cooldown = 0;
    }
}
