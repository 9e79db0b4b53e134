/*
 * These tests cover a goal (Goaldae) that rewards a scored ball and resets it, and a goalkeeper
 * and a field NPC that react to the ball. Thing makes a tagged sphere-collider object at a given
 * z; the ball uses the tag SBall and the keeper's stop area uses GoalDae.
 */
using System.IO;
using StandIn;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class Job12SoccerTests : Scene
{
    static GameObject Thing(string name, string tag, float z)
    {
        var g = new GameObject(name) { tag = tag };
        g.AddComponent<SphereCollider>();
        g.transform.position = new Vector3(0, 0, z);
        return g;
    }

    [Fact]
    public void Job12_Soccer()
    {
        new GameObject("steam").AddComponent<SteamManager>();
        var player = Inactive("player");
        player.AddComponent<PlayerPenguin>();
        Host.Set(Inactive("s").AddComponent<StaticInfoholder>(), "playerCharacterTransform", player.transform).gameObject.SetActive(true);
        new GameObject("dm").AddComponent<DataManager>().itemManager = Inactive("im").AddComponent<ItemManager>();
        var ball = Thing("ball", "SBall", 30);
        // sbPos becomes the home spot at z 5 that the ball returns to.
        var goal = Inactive("goal").AddComponent<Goaldae>();
        (goal.goalEffect, goal.soccerBall, goal.sbPos) = (Inactive("fx"), ball, Thing("home", "", 5).transform);
        var aircon = Inactive("aircon");
        Host.Set(goal, "Aircon", aircon).gameObject.SetActive(true);
        Host.Frames(1);
        // The first goal shows the effect, the aircon and the SoccerAircon achievement.
        Host.TriggerEnter(goal.gameObject, ball);
        Assert.True(goal.goalEffect.activeSelf && aircon.activeSelf && Host.Achieved("SoccerAircon"));
        // After 155 frames the effect is hidden and the ball is back at z 5.
        Host.Frames(155);
        Assert.False(goal.goalEffect.activeSelf);
        Assert.Equal(5f, ball.transform.position.z);
        aircon.SetActive(false);
        string save = Path.Combine(dataPath, "savedData");
        File.Delete(save);
        // A later goal still plays the effect but gives no aircon and writes no save.
        Host.TriggerEnter(goal.gameObject, ball);
        Assert.True(goal.goalEffect.activeSelf);
        Assert.False(aircon.activeSelf || File.Exists(save));
    }

    [Fact]
    public void KeeperChasesAndReturnsFieldPlayersFollow()
    {
        var ball = Thing("ball", "SBall", 5);
        var keeper = Inactive("keeper");
        var rb = keeper.AddComponent<Rigidbody>();
        var gk = keeper.AddComponent<SoccerGoalKeeper>();
        (gk.backPos, gk.sbPos, gk.anim) = (Thing("back", "", -5).transform, ball.transform, keeper.AddComponent<Animation>());
        keeper.SetActive(true);
        var npc = Inactive("npc");
        npc.AddComponent<Rigidbody>();
        var agent = npc.AddComponent<NavMeshAgent>();
        npc.AddComponent<SoccerNpc>().target = ball.transform;
        npc.SetActive(true);
        // The keeper is at the origin, with the ball at z 5 and backPos at z −5; while the ball is
        // inside its trigger the keeper moves toward it (positive z), and after the exit it moves
        // back toward backPos (negative z).
        Host.TriggerEnter(keeper, ball);
        Host.Frames(10);
        Assert.True(rb.velocity.z > 0);
        // The field NPC's agent heads for its target ball.
        Assert.Equal(ball.transform.position, Host.Destination(agent));
        Host.TriggerExit(keeper, ball);
        Host.Frames(1);
        Assert.True(rb.velocity.z < 0);
        // Entering a GoalDae-tagged area stops the keeper and plays idle.
        Host.TriggerEnter(keeper, Thing("area", "GoalDae", 0));
        Host.Frames(1);
        Assert.Equal(Vector3.zero, rb.velocity);
        Assert.Equal("idle", Host.Playing(gk.anim));
    }
}
