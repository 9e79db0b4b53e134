/*
 * Handles an item pickup. Pressing E while a GameController-tagged collider is inside the trigger
 * hides or destroys the object. With unSpawnPermanently set, the pickup also records uSPkeycode in
 * the saved progression, and Start removes the object on later loads.
 */
using UnityEngine;

public class ShopObject : MonoBehaviour
{
    public string itemName;
    public Sprite iconImage;
    private const string showboxTag = "GameController";
    bool _itemGet;
    [SerializeField] bool DontDestroy;
    [SerializeField] bool unSpawnPermanently;
    [SerializeField] string uSPkeycode;

    private void Start()
    {
        if(unSpawnPermanently)
        {
            if(DataManager.instance._playerData.ContentsProgression.ContainsKey(uSPkeycode))
            {
                Destroy(gameObject);
            }
        }
    }
    private void OnEnable()
    {
        // Clears the taken flag on each enable, so an object hidden with DontDestroy can be picked
        // up again once re-enabled.
        _itemGet = false;
    }

    private void OnTriggerStay(Collider other)
    {
        if (Input.GetKey(KeyCode.E) && other.gameObject.CompareTag(showboxTag))
        {
            // Blocks a repeat pickup until OnEnable clears the flag.
            if (_itemGet)
            {
                return;
            }
            if(unSpawnPermanently)
            {
                if(!DataManager.instance._playerData.ContentsProgression.ContainsKey(uSPkeycode))
                {
                    DataManager.instance._playerData.ContentsProgression.Add(uSPkeycode, 1);
                }
                
            }
            if(DontDestroy)
            {
                gameObject.SetActive(false);
            }
            else
            {
                Destroy(gameObject);
            }
            _itemGet = true;
        }
    }
}
