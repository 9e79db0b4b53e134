/*
 * Checks that the Steam manager starts with "Ending" known and lists it as not achieved. It must
 * unlock IceShelf alone, stop running when disabled, and log no exception.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class Job28AchievementsTests : Scene
{
    [Fact]
    public void Job28_Achievements()
    {
        Host.KnowAchievement("Ending");
        var steam = new GameObject("steam").AddComponent<SteamManager>();
        Host.Frames(2);
        Assert.True(Host.SteamRunning && SteamManager.instance == steam);
        Assert.Contains("Ending (False)", Host.Log);
        steam.UnlockAchievements("IceShelf");
        Assert.True(Host.Achieved("IceShelf"));
        Assert.False(Host.Achieved("Ending"));
        steam.enabled = false;
        Assert.False(Host.SteamRunning);
        Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
    }
}
