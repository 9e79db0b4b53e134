/*
 * Keeps one Steam client running for the whole game: the first instance initialises Steam, lists
 * the achievements, survives scene loads, pumps callbacks every frame and shuts the client down
 * when disabled. UnlockAchievements sets an achievement by its ID.
 */
using UnityEngine;
using Steamworks;
using Steamworks.Data;

public class SteamManager : MonoBehaviour
{
    public static SteamManager instance;

    const uint SteamAppId = 0; // placeholder

    void Start()
    {
        // A later duplicate removes itself, so the running client and its instance are kept.
        if (instance == null) {
            instance = this;
        }
        else if (instance != this) {
            // Destroy(this) removes only this component, not its GameObject.
            Destroy(this);
            return;
        }

        try {
            SteamClient.Init(SteamAppId);
        }
        catch (System.Exception e) {
            print(e);
            // The exception is printed then rethrown, so the rest of Start does not run after a
            // failed init.
            throw;
        }

        int achievementCount = 0;
        foreach (var achievement in SteamUserStats.Achievements) {
            print($"{achievement.Name} ({achievement.State})");
            achievementCount++;
            print(achievementCount);
        }

        DontDestroyOnLoad(this);
    }

    void Update()
    {
        SteamClient.RunCallbacks();
    }

    private void OnDisable() {
        // Only the kept instance shuts the client down, so removing a duplicate leaves Steam
        // running.
        if (instance == this) SteamClient.Shutdown();
    }

    public void UnlockAchievements(string ID) {
        print(ID);
        Achievement ID_achievement = new Achievement(ID);
        ID_achievement.Trigger();
    }
}
