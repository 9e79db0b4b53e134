/*
 * Adds 100000 to the stored player money on each GetMoney call.
 */
using UnityEngine;

public class TestTestTest : MonoBehaviour
{ 
    public void GetMoney()
    { 
        DataManager.instance._playerData.PlayerMoney += 100000;
    }
}
