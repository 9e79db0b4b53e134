/*
 * Purchases at heal-kit and rope shops and paid dialogue services are checked against a minimal
 * scene. Build creates the data, conversation and camera managers and an active player penguin,
 * Shop<T> adds a shop wired with a success clip and a failure clip, and Buy makes a purchase by
 * reporting a trigger stay and then an E press. Build has to run before Shop or Buy, because both
 * use the player and data fields it fills. Results are read from money, health, the shop's last
 * clip and dialogue variables.
 */
using DialogueEditor;
using StandIn;
using UnityEngine;
using Xunit;

public class Job08ShopsTests : Scene
{
    PlayerData data;
    PlayerPenguin player;
    /// <summary>
    /// Once passed to Shop, index 0 is the success clip and index 1 the failure clip, so comparing
    /// Clip with these shows which branch a purchase took.
    /// </summary>
    AudioClip ok = Host.Asset<AudioClip>("ok"), fail = Host.Asset<AudioClip>("fail");

    void Build(int money)
    {
        data = new GameObject("dm").AddComponent<DataManager>()._playerData;
        data.PlayerMoney = money;
        new GameObject("cm").AddComponent<ConversationManager>();
        new GameObject("cam") { tag = "MainCamera" }.AddComponent<Camera>();
        // The player stays inactive until its components and fields are in place, and it is
        // switched on at the end of Build.
        var p = Inactive("player", "GameController");
        p.AddComponent<Rigidbody>();
        p.AddComponent<CapsuleCollider>();
        p.AddComponent<AudioSource>();
        player = p.AddComponent<PlayerPenguin>();
        player.anim = p.AddComponent<Animation>();
        player.hitParticle = new GameObject("fx");
        player.debugMode = true;
        player.health = 80;
        player.maxHealth = 100;
        player.weapons = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            player.weapons[i] = new GameObject("w").AddComponent<PenguinWeapon>().gameObject;
        }
        p.SetActive(true);
    }

    T Shop<T>() where T : MonoBehaviour, new()
    {
        // The shop is built inactive so its AudioSource and clip array are set before the shop
        // component wakes.
        var go = Inactive("shop");
        go.AddComponent<AudioSource>();
        var shop = go.AddComponent<T>();
        Host.Set(shop, "audioClip", new[] { ok, fail });
        go.SetActive(true);
        return shop;
    }

    void Buy(MonoBehaviour shop)
    {
        // The stay must come before the press; a press with no player in the trigger buys nothing,
        // as the last test shows.
        Host.TriggerStay(shop.gameObject, player.gameObject);
        Host.Press(KeyCode.E);
    }

    static AudioClip Clip(MonoBehaviour shop) => shop.GetComponent<AudioSource>().clip;

    [Fact]
    public void Job08_ShopsAndPaidServices()
    {
        // Worked: 3900 − 500 = 3400, and health 80 rises to the 100 cap; the second buy gives 3400
        // − 500 = 2900 and health 30 + 50 = 80.
        Build(3900);
        // RopeIceCut is static and outlives a test, so it is cleared first.
        OrcaQuest.RopeIceCut = 0;
        var heal = Shop<HealKitBuy>();
        heal.player = player.gameObject;
        Buy(heal);
        Assert.Equal((3400, 100), (data.PlayerMoney, player.health));
        player.health = 30;
        Buy(heal);
        Assert.Equal((2900, 80), (data.PlayerMoney, player.health));
        Assert.Equal(ok, Clip(heal));

        var rope = Shop<RopeBuy>();
        // With 2900 left, the rope purchase fails and the flag stays at 0.
        Buy(rope);
        Assert.Equal(fail, Clip(rope));
        Assert.Equal(0, OrcaQuest.RopeIceCut);
        new GameObject("t").AddComponent<TestTestTest>().GetMoney();
        // After GetMoney, the same rope shop succeeds, sets the flag and destroys itself.
        Buy(rope);
        Assert.Equal(99900, data.PlayerMoney);
        Assert.Equal(1, OrcaQuest.RopeIceCut);
        Assert.False(Host.Alive(rope));

        var dj = new GameObject("dj").AddComponent<DJpenguin>();
        // Check exposes the dialogue variables; 99900 − 300 = 99600.
        dj.BuyHeadset();
        dj.Check();
        Assert.Equal(99600, Host.Variable("Money"));
        Assert.Equal(true, Host.Variable("Headset"));

        var gang = new GameObject("g").AddComponent<Gangster>();
        gang.GangsterWall = new GameObject("wall");
        // 99600 − 100 = 99500, and the wall is hidden.
        gang.Open();
        gang.Check();
        Assert.Equal(99500, Host.Variable("Money"));
        Assert.False(gang.GangsterWall.activeSelf);
    }

    [Fact]
    public void ShortPurseFailsAndChangesNothing()
    {
        // 299 is below both the 500 heal price and the 300 headset price seen in the first test,
        // so nothing may change.
        Build(299);
        var heal = Shop<HealKitBuy>();
        heal.player = player.gameObject;
        Buy(heal);
        Assert.Equal(fail, Clip(heal));
        var dj = new GameObject("dj").AddComponent<DJpenguin>();
        dj.BuyHeadset();
        dj.Check();
        Assert.Equal(299, Host.Variable("Money"));
        // An unset dialogue variable reads as null.
        Assert.Null(Host.Variable("Headset"));
        Assert.Equal(80, player.health);
    }

    [Fact]
    public void EBuysOnlyInsideTriggerOncePerStay()
    {
        Build(5000);
        var heal = Shop<HealKitBuy>();
        heal.player = player.gameObject;
        player.health = 10;
        // A press outside any trigger charges nothing.
        Host.Press(KeyCode.E);
        Assert.Equal(5000, data.PlayerMoney);
        Buy(heal);
        // A second press in the same stay must not charge again, so only one 500 leaves.
        Host.Press(KeyCode.E);
        Assert.Equal(4500, data.PlayerMoney);
        // After a stay and an exit, E buys nothing more; health goes from 10 to 60 from the single
        // heal.
        Host.TriggerStay(heal.gameObject, player.gameObject);
        Host.TriggerExit(heal.gameObject, player.gameObject);
        Host.Press(KeyCode.E);
        Assert.Equal(60, player.health);
    }
}
