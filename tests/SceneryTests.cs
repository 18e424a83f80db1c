/*
 * Checks the shop and its purchase processing, the day and night cycle, the road sprite, the
 * scrolling background and decor, the sound table, the language lookup and a text benchmark scene.
 * Almost every test runs with no run started. Build1 reads a color from the Build1 renderer's
 * material. Phase uses reflection to pull a named material from one of DayNight's private material
 * arrays, so renaming mySunDay, mySunSet or mySunNight breaks these tests.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class SceneryTests
{
    [Fact]
    public void ShopButtonsShowTheirCoinsAndTheStorePriceAndTheStoreAnswersUnpaid()
    {
        using var p = new Play();
        string screen = p.Run("show");
        Assert.Contains("Image1400: fill 1.00 sprite coins1400\n  Coins1400: 1,400\n  Price1400: n/a (stand-in store)", screen);
        Assert.Contains("Coins65000: 65,000", screen);

        // All four store presses play only taps and credit no coins, both on disk and in memory.
        p.Run("press Buy1400 Buy1400Button", "press Buy65000 Buy65000Button", "press IapManager BuyNoAds", "press IapManager RestorePurchases", "frames 2");
        Assert.Contains("sounds: tic, tic", p.Run("show"));
        Assert.Equal("0", SaveLoadManager.LoadPlayer()["coins"]);
        Assert.Equal("0", Play.Get<DataSave>("GameController").myDictionary["coins"]);
    }

    [Fact]
    public void AProcessedPurchaseCreditsItsCoinsAndSaves()
    {
        using var p = new Play();
        IapManager iap = Play.Get<IapManager>("IapManager");
        // A coins25000 product credits 25000 and saves at once.
        Assert.Equal(PurchaseProcessingResult.Complete, iap.ProcessPurchase(new PurchaseEventArgs(new Product("coins25000"))));
        Assert.Equal("25000", SaveLoadManager.LoadPlayer()["coins"]);
        iap.ProcessPurchase(new PurchaseEventArgs(new Product("adsblock")));
        // An adsblock product leaves the coins unchanged.
        Assert.Equal("25000", Play.Get<DataSave>("GameController").myDictionary["coins"]);
    }

    static Color Build1(string channel) => Play.Find("Build1").GetComponent<Renderer>().material.GetColor(channel);

    static Material Phase(string field, string name) =>
        ((Material[])typeof(DayNight).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Play.Find("DayNight").GetComponent<DayNight>())).First(m => m.name == name);

    /// <summary>
    /// Only red and blue are compared, within 0.02. Green and alpha are ignored.
    /// </summary>
    static void Near(Color expected, Color actual)
    {
        Assert.Equal(expected.r, actual.r, 0.02f);
        Assert.Equal(expected.b, actual.b, 0.02f);
    }

    [Fact]
    public void TheSunMovesOnItsEllipseAndTheSceneryBlendsFromDayToSunsetToNight()
    {
        using var p = new Play();
        p.Run("frames 99");
        // 99 frames after the first one give 100 updates of 0.02 s. The angle starts at 0.5 rad
        // and gains 0.2 rad per second, so 0.5 + 100 × 0.02 × 0.2 = 0.9 rad.
        float t = 0.5f + 100 * 0.02f * 0.2f;
        Vector3 sun = Play.Find("Sun").transform.localPosition;
        // The sun moves on an ellipse 10 wide and 1 high. At 0.9 rad that gives x ≈ 6.22 and y ≈
        // 0.78.
        Assert.Equal(MathF.Cos(t) * 10, sun.x, 0.001f);
        Assert.Equal(MathF.Sin(t), sun.y, 0.001f);
        Assert.InRange(sun.y, 0, 1);
        Assert.Equal(sun.y, Play.Find("Stelle").transform.localPosition.y, 0.01f);
        // By day the day color blends toward the sunset color by 1 − y, about 0.22 here.
        Near(Color.Lerp(Phase("mySunDay", "Build1").GetColor("_ColorA"), Phase("mySunSet", "Build1").GetColor("_ColorA"), 1 - sun.y), Build1("_ColorA"));
        Assert.NotNull(Play.Find("SunDownFlow"));

        // After 700 updates the angle is 3.3 rad and sin is about −0.16. With the sun below the
        // horizon, the sunset color blends toward the night color by −y.
        p.Run("frames 600");
        sun = Play.Find("Sun").transform.localPosition;
        Assert.InRange(sun.y, -1, 0);
        Near(Color.Lerp(Phase("mySunSet", "Build1").GetColor("_ColorB"), Phase("mySunNight", "Build1").GetColor("_ColorB"), -sun.y), Build1("_ColorB"));
        Assert.Null(Play.Find("SunBackFlow"));

        // After 1500 updates the angle is 6.5 rad and sin is about 0.22, so it is day again and
        // the back flow object exists.
        p.Run("frames 800");
        Assert.InRange(Play.Find("Sun").transform.localPosition.y, 0, 1);
        Assert.NotNull(Play.Find("SunBackFlow"));
    }

    [Fact]
    public void TheRoadTakesTheSpriteOfTheControllersDay()
    {
        using var p = new Play();
        Assert.Equal("RoadDay", Play.Find("Road").GetComponent<SpriteRenderer>().sprite.name);
        // A road made after day becomes "sera" takes the evening sprite on its first frame.
        Play.Controller.day = "sera";
        GameObject road = UnityEngine.Object.Instantiate(Play.Find("Road"), new Vector3(), new Quaternion());
        p.Run("frames 1");
        Assert.Equal("RoadEvening", road.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void TheBackgroundScrollsAndGrowsAtItsEndWhileTheDecorMovesAndTurns()
    {
        using var p = new Play();
        // Orders the background pieces by x, so index 0 is the leftmost.
        GameObject[] Pieces() => Engine.Scene.Where(o => o.GetComponent<Galleria>() != null).OrderBy(o => o.transform.position.x).ToArray();
        Assert.Equal(2, Pieces().Length);
        Assert.Equal(-0.02f, Pieces()[0].transform.localPosition.x, 0.001f);
        // The two starting pieces lie 20 units apart.
        Assert.Equal(19.98f, Pieces()[1].transform.localPosition.x, 0.001f);
        float cloud = Play.Find("Cloud").transform.position.x, windmill = Play.Find("Windmill").transform.localEulerAngles.z;
        Transform tear = Play.Find("Tear").transform;
        // Each frame the tear adds 30 degrees plus the z of its rotation quaternion, wrapped to
        // 360.
        float turn = tear.localEulerAngles.z + 30 + tear.rotation.z;
        p.Run("frames 1");
        Assert.Equal(turn % 360, tear.localEulerAngles.z, 0.01f);
        p.Run("frames 999");
        Assert.Equal(3, Pieces().Length);
        // After 1000 frames a third piece has been added 20 units past the second.
        Assert.Equal(Pieces()[1].transform.localPosition.x + 20, Pieces()[2].transform.localPosition.x, 0.01f);
        // The cloud stays still until a run starts.
        Assert.Equal(cloud, Play.Find("Cloud").transform.position.x);
        // The windmill turns 45 degrees per second: 1000 × 0.02 × 45 = 900, which adds 180 after
        // the wrap.
        Assert.Equal((windmill + 1000 * 0.02f * 45) % 360, Play.Find("Windmill").transform.localEulerAngles.z, 0.1f);

        p.StartRun(50);
        Assert.True(Play.Find("Cloud").transform.position.x < cloud - 0.4f);
    }

    [Fact]
    public void SoundsPlayTheBackgroundClipAndEachEffectByItsKey()
    {
        using var p = new Play();
        Assert.Contains("sounds: backAudio\n", p.Run("show"));
        SoundBehaviour sound = Play.Get<SoundBehaviour>("AudioManager");
        // Of the ten keys, only the first eight produce a sound. "Coin" differs from "coin" only
        // in case, and "boom" plays nothing.
        foreach (string key in new[] { "coin", "bubble", "bomb", "spawn", "jump", "hit", "crash", "tic", "Coin", "boom" }) sound.PlaySound(key);
        Assert.Contains("sounds: coin, bubble, bomb, spawn, jump, hit, crash, tic\n", p.Run("show"));
    }

    [Fact]
    public void TheLanguageFileGivesEachLanguagesTextByKey()
    {
        using var p = new Play();
        XmlReader reader = Play.Get<XmlReader>("GameController");
        Assert.Equal("Collect 10 coins in one run", reader.GetLanguageString("English", "KeyCoinSum"));
        // An unknown language or an unknown key returns null rather than throwing.
        Assert.Null(reader.GetLanguageString("Deutsch", "KeyCoinSum"));
        Assert.Null(reader.GetLanguageString("English", "KeyMissing"));
        reader.currentLanguage = 1;
        Assert.Equal("Raccogli 10 monete in una corsa", reader.GetLanguageString("Italiano", "KeyCoinSum"));
    }

    [Fact]
    public void Benchmark03SpawnsItsLabelsWithTextMeshProOrTextMesh()
    {
        // With 0 the scene spawns 12 TextMeshPro labels, each "@" at size 96 with a blue channel
        // of 0.
        using var p = new Play("Benchmark03", 0);
        TextMeshPro[] pro = Engine.Scene.Select(o => o.GetComponent<TextMeshPro>()).Where(t => t != null).ToArray();
        Assert.Equal(12, pro.Length);
        Assert.All(pro, t => Assert.True(t.text == "@" && t.fontSize == 96 && t.color.b == 0));

        // With 1 the same 12 labels use TextMesh with FontMaterial, and no TextMeshPro remains.
        p.Restart("Benchmark03", 1);
        TextMesh[] mesh = Engine.Scene.Select(o => o.GetComponent<TextMesh>()).Where(t => t != null).ToArray();
        Assert.Equal(12, mesh.Length);
        Assert.All(mesh, t => Assert.True(t.text == "@" && t.GetComponent<Renderer>().sharedMaterial.name == "FontMaterial"));
        Assert.DoesNotContain(Engine.Scene, o => o.GetComponent<TextMeshPro>() != null);
    }
}
