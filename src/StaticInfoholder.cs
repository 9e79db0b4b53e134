/*
 * Publishes scene references set in the inspector as static fields, so other scripts can reach
 * them without holding a reference; SMPboss, for example, reads PlayerTransform in its Start. Each
 * serialized field is copied into its static counterpart, and nothing else writes them here.
 */
using UnityEngine;

public class StaticInfoholder : MonoBehaviour
{
    public static GameObject TooltipText;
    [SerializeField] private GameObject tTextGameObject;
    
    public static Transform PlayerTransform;
    [SerializeField] private Transform playerCharacterTransform;
    
    public static CameraMovement PlayerCM;
    [SerializeField] private CameraMovement PlayerCameraMovement;
    
    public static Transform chongu;
    [SerializeField] private Transform chonguSerialize;
    
    public static Transform chongu2;
    [SerializeField] private Transform chongu2Serialize;
    
    public static AudioSource shopSFX;
    [SerializeField] private AudioSource shopSFXSerialize;
    
    public static AudioClip[] shopSFXclips;
    [SerializeField] private AudioClip[] shopSFXclipsSerialize;
    
    public static GameObject GameObjectManeger;
    [SerializeField] private GameObject GameObjectManegerSerialize;

    /// <summary>
    /// Awake runs before Start for objects loaded together, so readers in Start see these values;
    /// with more than one instance, the last to wake overwrites the others.
    /// </summary>
    void Awake()
    {
        TooltipText = tTextGameObject;
        PlayerTransform = playerCharacterTransform;
        PlayerCM = PlayerCameraMovement;
        
        chongu = chonguSerialize;
        chongu2 = chongu2Serialize;
        
        shopSFX = shopSFXSerialize;
        shopSFXclips = shopSFXclipsSerialize;
        
        GameObjectManeger = GameObjectManegerSerialize;
    }
}
