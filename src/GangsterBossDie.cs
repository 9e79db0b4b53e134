/*
 * Watches the EnemyHuman on the same object. Once its health reaches zero or below, it records the
 * gangster boss progression key, unlocks the Steam achievement and saves. The key check stops this
 * repeating on later frames.
 */
using UnityEngine;

public class GangsterBossDie : MonoBehaviour
{
    EnemyHuman _enemyHuman;

    void Start()
    {
        _enemyHuman = GetComponent<EnemyHuman>();
    }

    // Update is called once per frame
    void Update()
    {
        if (_enemyHuman.curHealth <= 0 && !(DataManager.instance._playerData.ContentsProgression.ContainsKey("Now you're the gangster boss")))
        {
                DataManager.instance._playerData.ContentsProgression.Add("Now you're the gangster boss", 1);
                SteamManager.instance.UnlockAchievements("Now you're the gangster boss");
                DataManager.instance.DataSaving();
        }
    }
}
