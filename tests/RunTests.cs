/*
 * Plays runs from start to end through Play. It covers boost use at start, crowd spacing and
 * compaction, jumping, falling into a gap, the end countdown, the record screen, the ad continue
 * and pause. Tests feed touch and press commands, advance frames, and then read GameController
 * fields, PlayerPrefs, the save file and the text dump returned by "show". Clone(i) reads slot i
 * of cloni, so it is only valid while that slot is filled. After DestroyClone and a frame, later
 * clones shift down into the freed slot.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
    static CloneBehaviour Clone(int i) => Play.Controller.cloni[i].GetComponent<CloneBehaviour>();

    [Fact]
    public void StartingARunUsesUpOneOfEachBoostAndShowsTheHud()
    {
        using var p = new Play();
        // Both boosts are preset so the test can see each one reduced by exactly one: CivilGroup
        // goes from 2 to 1 and BombCoin from 1 to 0. The BombCoin taken is moved into the
        // controller's field.
        PlayerPrefs.SetInt("CivilGroup", 2);
        PlayerPrefs.SetInt("BombCoin", 1);
        p.Run("show", "press GameController Inizia");
        Assert.Equal(1, PlayerPrefs.GetInt("CivilGroup"));
        Assert.Equal(0, PlayerPrefs.GetInt("BombCoin"));
        Assert.Equal(0, PlayerPrefs.GetInt("Bonus"));
        Assert.Equal(1, Play.Controller.BombCoin);
        string screen = p.Run("show");
        // The show dump lists the active panels, and only the bubble sound has played since the
        // start.
        Assert.Contains("panels: RunMenu, PlatformGenerator\n", screen);
        Assert.Contains("CloneWave: x 1\n", screen);
        Assert.Contains("sounds: bubble\n", screen);
    }

    [Fact]
    public void TheCrowdKeepsItsSpacingBehindAFasterControllerAndCompactsItsDead()
    {
        using var p = new Play();
        p.StartRun();
        p.Run("press GameController NewClone", "press GameController NewClone", "press GameController NewClone");
        p.Calm(10);
        GameController gc = Play.Controller;
        // Ten seconds of running pushes the controller's speed above 4.1.
        Assert.True(gc.speed > 4.1f);
        Assert.Equal(4, gc.conta);
        float[] xs = gc.cloni.Take(4).Select(c => c.transform.position.x).ToArray();
        // Measured after the clones' own step of speed x deltaTime.
        Assert.InRange(gc.transform.position.x - xs[0], 0.85f, 1.05f);
        // Each following clone keeps about one unit behind the one before it.
        for (int i = 1; i < 4; i++) Assert.InRange(xs[i - 1] - xs[i], 0.95f, 1.05f);
        Assert.True(gc.cloneManager.GetComponent<CloneBehaviour>().grounded);

        GameObject second = gc.cloni[1], third = gc.cloni[2];
        // Destroying slot 1 compacts the array. The third clone moves into slot 1, slot 3 empties
        // and conta drops from 4 to 3.
        Clone(1).DestroyClone();
        p.Run("frames 2");
        Assert.Equal(3, gc.conta);
        Assert.Same(third, gc.cloni[1]);
        Assert.Null(gc.cloni[3]);
        Assert.Equal("x 3", Play.Text("CloneWave"));
        // BrainText keeps 4 after the loss while CloneWave shows the live count.
        Assert.Equal("x 4", Play.Text("BrainText"));

        while (gc.conta < 100) gc.NewClone();
        p.Run("frames 2");
        Assert.Empty(Engine.Errors);
    }

    /// <summary>
    /// Counts frames until the clone is grounded, returning 0 if it already is. The count is capped
    /// at 500, so a clone that never lands cannot loop the test forever.
    /// </summary>
    static int AirFrames(Play p, CloneBehaviour c)
    {
        int n = 0;
        for (; !c.grounded && n < 500; n++) p.Run("frames 1");
        return n;
    }

    [Fact]
    public void EachCloneJumpsWhereTheLeaderJumpedGlidesWhileHeldAndLandsAgain()
    {
        using var p = new Play();
        p.StartRun();
        p.Run("press GameController NewClone");
        p.Calm(4);
        CloneBehaviour leader = Clone(0), follower = Clone(1);
        float jumpX = leader.transform.position.x, followerX = 0;
        p.Run("touch down", "frames 1", "touch up");
        Assert.False(leader.grounded);
        // Records the follower's x on its last grounded frame, which is where it took off.
        for (int n = 0; follower.grounded && n < 100; n++)
        {
            followerX = follower.transform.position.x;
            p.Run("frames 1");
        }
        // The follower leaves the ground within 0.1 of the x where the leader jumped.
        Assert.InRange(followerX - jumpX, -0.1f, 0.1f);
        // A one-frame tap sets the baseline airtime.
        int tap = AirFrames(p, leader);
        Assert.InRange(AirFrames(p, follower), 1, 100);

        Play.Clear();
        // With the hazards cleared and the touch still held, the leader's airtime must exceed the
        // tap's airtime by more than ten frames.
        p.Run("touch down", "frames 1");
        int held = AirFrames(p, leader);
        p.Run("touch up");
        Assert.True(held > tap + 10, $"held {held}, tap {tap}");
    }

    [Fact]
    public void ACrowdThatNeverJumpsFallsIntoAGapAndTheRunEnds()
    {
        using var p = new Play();
        p.StartRun();
        GameObject clone = Play.Controller.cloni[0];
        float lowest = 1;
        // A destroyed clone tests false, which ends the loop. Clearing every 50 frames removes
        // hazards, so only a gap can end the run within 3000 frames (60 s).
        for (int i = 0; i < 3000 && clone; i++)
        {
            if (i % 50 == 0) Play.Clear();
            lowest = System.Math.Min(lowest, clone.transform.position.y);
            p.Run("frames 1");
        }
        // A y below 0 shows the clone fell rather than being hit.
        Assert.True(lowest < 0, "the clone fell");
        p.Run("frames 2");
        Assert.Contains("panels: EndMenu, PlatformGenerator", p.Run("show"));
    }

    [Fact]
    public void LosingEveryCloneShowsTheCountdownThenTheLastMenuWithANewRecord()
    {
        using var p = new Play();
        p.StartRun();
        p.Run("press GameController NewClone");
        Play.Lay("Coin", 1.5f, 1f);
        p.Run("frames 30");
        Assert.Equal("x 1", Play.Text("CoinText"));
        Clone(0).DestroyClone();
        Clone(1).DestroyClone();
        p.Run("frames 30");
        // Thirty frames after the last clone is lost, the end countdown is showing with its
        // background at fill 0.81.
        Assert.Contains("panels: EndMenu, PlatformGenerator\n  RestartBackground: fill 0.81", p.Run("show"));

        p.Run("frames 130");
        string screen = p.Run("show");
        // A further 130 frames move on to the last menu. Since the old record was 0, a score of 2
        // is shown and saved as the new record.
        Assert.Contains("panels: LastMenu, PlatformGenerator", screen);
        Assert.Contains("Record: Last Record : 0", screen);
        Assert.Contains("Score: New Record : 2", screen);
        Assert.Equal(2, PlayerPrefs.GetInt("record"));
        // The one coin collected is added to the save file.
        Assert.Equal("1", SaveLoadManager.LoadPlayer()["coins"]);
        // The controller is reset to x 5 for the next run.
        Assert.Equal(5, Play.Controller.transform.position.x);

        p.Run("press GameController Home");
        Assert.Contains("panels: MainMenu, Categories\n", p.Run("show"));

        p.StartRun();
        // A new run resets the coin and brain counters.
        Assert.Equal("x 0", Play.Text("CoinText"));
        Assert.Equal("x 1", Play.Text("BrainText"));
        Play.Lay("Coin", 1.5f, 1f);
        p.Run("frames 30");
        Clone(0).DestroyClone();
        p.Run("frames 160");
        Assert.Contains("Score: Score : 1", p.Run("show"));
        // A score of 1 does not beat the stored record of 2, so the plain label is shown. Coins
        // accumulate across runs in the save, 1 + 1 = 2.
        Assert.Equal("2", SaveLoadManager.LoadPlayer()["coins"]);
    }

    [Fact]
    public void ARunThatDoesNotBeatTheRecordShowsAPlainScore()
    {
        using var p = new Play();
        // A preset record of 5 exceeds the score of 1, so the plain label is shown and the record
        // is unchanged.
        PlayerPrefs.SetInt("record", 5);
        p.StartRun();
        Clone(0).DestroyClone();
        p.Run("frames 200");
        Assert.Equal("Score : 1", Play.Text("Score"));
        Assert.Equal(5, PlayerPrefs.GetInt("record"));
    }

    [Fact]
    public void AWatchedAdContinuesTheRunOnceAndTheNextLossEndsAtOnce()
    {
        using var p = new Play();
        p.StartRun();
        Clone(0).DestroyClone();
        // Watching the ad during the countdown restores the run with one clone.
        p.Run("frames 10", "press GameController ShowAd", "frames 2");
        Assert.Contains("panels: RunMenu, PlatformGenerator", p.Run("show"));
        Assert.Equal(1, Play.Controller.conta);
        Clone(0).DestroyClone();
        p.Run("frames 3");
        // The second loss skips the countdown and goes straight to the last menu.
        Assert.Contains("panels: LastMenu, PlatformGenerator", p.Run("show"));

        p.Restart();
        p.StartRun();
        Clone(0).DestroyClone();
        // A skipped ad gives no continue.
        UnityEngine.Advertisements.Advertisement.Result = UnityEngine.Advertisements.ShowResult.Skipped;
        p.Run("frames 10", "press GameController ShowAd", "frames 2");
        Assert.Contains("panels: LastMenu, PlatformGenerator", p.Run("show"));
    }

    [Fact]
    public void PauseStopsTimeAndShowsTheMissionsWithTheirBars()
    {
        using var p = new Play();
        p.StartRun();
        Play.Lay("Coin", 1.5f, 1f);
        p.Run("frames 30", "press GameController PauseButton", "frames 1");
        // Pausing sets timeScale to 0, so the clone's x stays unchanged over 10 frames.
        Assert.Equal(0, Time.timeScale);
        float x = Play.Controller.cloni[0].transform.position.x;
        string screen = p.Run("frames 10", "show");
        Assert.Equal(x, Play.Controller.cloni[0].transform.position.x);
        Assert.Contains("panels: PauseMenu, PlatformGenerator", screen);
        // Each bar fill is progress over target: 1 / 20 = 0.05, 0 / 20 = 0.00 and 1 / 10 = 0.10.
        Assert.Contains("Mission1: Collect 20 coins over your runs\n  Bar1: 1 / 20\n  BarImage1: fill 0.05", screen);
        Assert.Contains("Mission2: Turn 20 cars into coins\n  Bar2: 0 / 20\n  BarImage2: fill 0.00", screen);
        Assert.Contains("Mission3: Collect 10 coins in one run\n  Bar3: 1 / 10\n  BarImage3: fill 0.10", screen);

        p.Run("press GameController PauseButton");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("panels: RunMenu, PlatformGenerator", p.Run("show"));
    }
}
