using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    static GameController Gc => Play.Controller;

    static Quest[] Quests => new[] { Play.Get<QuestManager>("GameController").myQuest1, Play.Get<QuestManager>("GameController").myQuest2, Play.Get<QuestManager>("GameController").myQuest3 };

    [Fact]
    public void PlatformsAreLaidAheadFilledWithTilesAndThingsAndClearedOncePassed()
    {
        using var p = new Play();
        p.StartRun();
        p.Run("frames 150");
        GameObject[] laid = Engine.Scene.Where(o => o.GetComponent<Informations>() != null && o.name != "FirstPlatform").OrderBy(o => o.transform.position.x).ToArray();
        Assert.True(laid.Length >= 2 && laid[0].transform.position.x >= 30);
        for (int i = 1; i < laid.Length; i++)
            Assert.True(laid[i].transform.position.x >= laid[i - 1].transform.position.x + laid[i - 1].GetComponent<Informations>().size);
        Assert.Equal(new[] { 2.5f, 7.5f, 12.5f, 17.5f, 22.5f, 27.5f }, Play.Children(Engine.Find("FirstPlatform")).Where(o => o.tag == "Ground").Select(o => o.transform.position.x));
        Assert.Contains(Engine.Scene, o => o.tag is "Bomb" or "Car" or "Coin" or "CloneSpown" or "Auto" && o.transform.position.x > 10);

        float x = Gc.transform.position.x;
        GameObject passed = Object.Instantiate(Resources.Load("CloneSpown"), new Vector3(x - 30.1f, 1, 0), new Quaternion()) as GameObject;
        GameObject near = Object.Instantiate(Resources.Load("CloneSpown"), new Vector3(x - 29.5f, 1, 0), new Quaternion()) as GameObject;
        p.Run("frames 2");
        Assert.True(passed == null && near != null);
    }

    [Fact]
    public void EachCoinShapeStaysWithinTheRoomItsPlatformGivesIt()
    {
        using var p = new Play();
        CoinGenerator generator = Engine.Find("FirstPlatform").GetComponent<CoinGenerator>();
        foreach (var (shape, room) in new[] { ("CreaL", 5), ("CreaLinea", 5), ("CreaRettangolo", 5), ("CreateInCrescitaCoins", 5), ("CreateL_Ribaltata_Doppia", 2), ("CreateL_RovesciataDoppia", 2), ("CreateSRovesciataCoins", 5), ("CreateTrisCoins", 2), ("CreateVerticalLine", 1) })
        {
            Play.Clear();
            typeof(CoinGenerator).GetMethod(shape).Invoke(generator, new object[] { 20 });
            GameObject[] coins = Engine.Scene.Where(o => o.tag == "Coin").ToArray();
            Assert.True(coins.Length >= 3, shape);
            Assert.All(coins, c => Assert.InRange(c.transform.position.x, 20, 20 + room));
            Assert.All(coins, c => Assert.Same(generator.transform, c.transform.parent));
            Assert.Equal(1, coins.Min(c => c.transform.position.y));
        }
    }

    [Fact]
    public void ACloneTakesACoinForTheHudTheSoundAndTheCoinMissions()
    {
        using var p = new Play();
        p.StartRun();
        GameObject coin = Play.Lay("Coin", 1.5f, 1f);
        string screen = p.Run("frames 30", "show");
        Assert.True(coin == null);
        Assert.Contains("CoinText: x 1", screen);
        Assert.Contains("sounds: coin", screen);
        Assert.Equal(new[] { 1, 0, 1 }, Quests.Select(q => q.GetStatoAttuale()));
    }

    [Fact]
    public void ACloneTakesAPickupForANewCloneAtTheFirstClone()
    {
        using var p = new Play();
        PlayerPrefs.SetInt("questNum1", 8);
        p.Restart();
        p.StartRun();
        Play.Lay("CloneSpown", 1.5f, 1f);
        p.Run("frames 30");
        Assert.Equal(2, Gc.conta);
        Assert.Equal("x 2", Play.Text("CloneWave"));
        Assert.Equal("x 2", Play.Text("BrainText"));
        Assert.Equal("KeyTotalBabyScore", Quests[0].GetKeyQuest());
        Assert.Equal(1, Quests[0].GetStatoAttuale());
    }

    [Fact]
    public void ClonesPushACarTillItCrashesIntoANewClone()
    {
        using var p = new Play();
        p.StartRun();
        p.Run("press GameController NewClone");
        p.Calm(4);
        p.Run("show");
        GameObject car = Play.Lay("Car", 3f, 1.6f);
        Text needs = new Text(car);
        for (int i = 0; i < 100 && needs.Value != "1 / 2"; i++) p.Run("frames 1");
        Assert.Equal("1 / 2", needs.Value);
        for (int i = 0; i < 100 && needs.Value != "2 / 2"; i++) p.Run("frames 1");
        Assert.Equal("2 / 2", needs.Value);
        string screen = p.Run("frames 12", "show");
        Assert.True(car == null);
        Assert.Equal(3, Gc.conta);
        Assert.Contains("sounds: hit, hit, bubble, crash", screen);
    }

    [Fact]
    public void ACarTiltsAtHalfItsCountAndCountsDownWhenACloneLeavesIt()
    {
        using var p = new Play();
        p.StartRun();
        GameObject bus = Play.Lay("Bus", 2f, 1.6f);
        Text needs = new Text(bus);
        for (int i = 0; i < 100 && needs.Value != "1 / 3"; i++) p.Run("frames 1");
        p.Run("frames 20");
        Assert.Equal("1 / 3", needs.Value);
        Assert.InRange(Play.Child(bus, "Sprite").transform.localEulerAngles.z, 15, 30);
        Assert.False(Gc.cloni[0].GetComponent<CloneBehaviour>().movePermition);

        p.Run("touch down", "frames 30", "touch up");
        Assert.Equal("0 / 3", needs.Value);
    }

    [Fact]
    public void ABombKillsTheCloneThatHitsItWithABlast()
    {
        using var p = new Play();
        p.StartRun();
        p.Run("press GameController NewClone");
        p.Calm(4);
        p.Run("show");
        GameObject first = Gc.cloni[0], bomb = Play.Lay("Bomb", 1.5f, 0.7f);
        string screen = p.Run("frames 30", "show");
        Assert.True(first == null && bomb == null);
        Assert.Equal(1, Gc.conta);
        Assert.Contains("sounds: bomb", screen);
        Assert.Contains(Engine.Scene, o => o.name == "Boom(Clone)");
    }

    [Fact]
    public void AnAutoKillsEachCloneThatHitsItAndStays()
    {
        using var p = new Play();
        p.StartRun();
        GameObject auto = Play.Lay("Auto", 1.5f, 1.36f);
        p.Run("frames 30");
        Assert.Equal(0, Gc.conta);
        Assert.True(auto != null);
    }

    [Fact]
    public void MissionsAreNumberedProgressByKeyAndKeepTheCoinTotalBetweenRuns()
    {
        using var p = new Play();
        Assert.Equal(new[] { 1, 2, 3 }, new[] { "questNum1", "questNum2", "questNum3" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal(new[] { "KeyCoinSumAll", "KeyTransformIntoCoinsAll", "KeyCoinSum" }, Quests.Select(q => q.GetKeyQuest()));
        p.StartRun();
        QuestManager quests = Play.Get<QuestManager>("GameController");
        quests.AumentaStatoAttuale("KeyCoinSum", 9);
        quests.AumentaStatoAttuale("KeyCoinSumAll", 4);
        p.Run("frames 1");
        Assert.False(quests.quest3Completato);
        quests.AumentaStatoAttuale("KeyCoinSum", 1);
        p.Run("frames 1");
        Assert.True(quests.quest3Completato);
        quests.AumentaStatoAttuale("KeyCoinSum", 5);
        Assert.Equal(new[] { 4, 0, 10 }, Quests.Select(q => q.GetStatoAttuale()));

        Gc.cloni[0].GetComponent<CloneBehaviour>().DestroyClone();
        p.Run("frames 200");
        Assert.Equal(4, PlayerPrefs.GetInt("KeyCoinSumAll"));
        Assert.Equal(0, PlayerPrefs.GetInt("questNum3"));
        p.Restart();
        Assert.Equal(4, Quests[0].GetStatoAttuale());
        Assert.Equal(1, PlayerPrefs.GetInt("questNum3"));
    }

    [Fact]
    public void AnUnknownMissionNumberGivesTheNullKeyAndFreesItsSlot()
    {
        using var p = new Play();
        PlayerPrefs.SetInt("questNum2", 9);
        p.Restart();
        Assert.Equal("null", Quests[1].GetKeyQuest());
        Assert.Null(Play.Get<PauseMenu>("GameController").mission2.text);
        Assert.Equal(0, PlayerPrefs.GetInt("questNum2"));
        Assert.True(Quests[1].Completato() == false);
    }

    /// <summary>The "n / max" label of a car.</summary>
    sealed class Text
    {
        readonly UnityEngine.UI.Text text;
        public Text(GameObject car) { text = Play.Child(car, "Needs").GetComponent<UnityEngine.UI.Text>(); }
        public string Value => text.text;
    }
}
