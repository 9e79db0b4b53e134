/*
 * A money pickup that adds 100, 500 or 10000 to the player's money while E is held and a
 * GameController-tagged collider stays in its trigger, then destroys itself. The money changes in
 * DataManager's player data and is not saved here.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetMoney : MonoBehaviour
{
    public enum Type { dollar100, dollar500, dollar10000 };
    public Type dollarValue;

    private void OnTriggerStay(Collider other)
    {
        if(other.CompareTag("GameController"))
        {   if(Input.GetKey(KeyCode.E))
        {
            // Each enum value adds its own amount; for example dollar500 adds 500. Values outside
            // the enum fall through and leave the pickup in place.
            switch(dollarValue)
            {
                case Type.dollar100:
                    DataManager.instance._playerData.PlayerMoney += 100;
                    Destroy(gameObject);
                    break;
                case Type.dollar500:
                    DataManager.instance._playerData.PlayerMoney += 500;
                    Destroy(gameObject);
                    break;
                case Type.dollar10000:
                    DataManager.instance._playerData.PlayerMoney += 10000;
                    Destroy(gameObject);
                    break;
            }
        }}
    }
}
