/*
 * Runs a full game through the Play harness to check three powers (tornado, UFO and monster), each
 * created with the CreaPower press on GameController. Each test builds a crowd, triggers the power
 * and advances frames, then checks the clones, the hazards laid ahead and the controller's power
 * string while the power lasts and after it ends. Crowd is evaluated on every access and takes
 * only the first conta entries of cloni, so it always reflects the crowd of that moment.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PowerTests
{
    static GameController Gc => Play.Controller;

    static CloneBehaviour[] Crowd => Gc.cloni.Take(Gc.conta).Select(c => c.GetComponent<CloneBehaviour>()).ToArray();

    [Fact]
    public void TheTornadoCarriesTheCrowdClearsTheWayAndEndsAfterTenSeconds()
    {
        using var p = new Play();
        p.StartRun();
        // The 20 frames let the new clone join, so two clones exist before the tornado appears.
        p.Run("press GameController NewClone", "frames 20", "press GameController CreaPower PowerTornado", "frames 2");
        GameObject tornado = Play.Find("Tornado(Clone)");
        // Every live clone is attached to this one tornado object, not merely flagged.
        Assert.All(Crowd, c => Assert.True(c.tornado && c.tornadoPosition == tornado));
        // A clone reads the tornado's height before the tornado's own step of the frame.
        Assert.All(Crowd, c => Assert.Equal(tornado.transform.position.y, c.transform.position.y, 0.05f));

        // Holding the touch raises the tornado, and the clones ride at its height.
        p.Run("touch down", "frames 50");
        float high = tornado.transform.position.y;
        Assert.True(high > 2.5f);
        Assert.All(Crowd, c => Assert.Equal(high, c.transform.position.y, 0.05f));
        // Releasing lets it sink at least 0.5 within 25 frames.
        p.Run("touch up", "frames 25");
        Assert.True(tornado.transform.position.y < high - 0.5f);

        // Clear removes what is already placed, so only the hazards laid here meet the crowd.
        Play.Clear();
        GameObject[] things = { Play.Lay("Car", 4, 1.6f), Play.Lay("Auto", 6, 1.36f), Play.Lay("Bomb", 8, 0.7f) };
        Play.Lay("CloneSpown", 10, 1f);
        p.Run("frames 100");
        Assert.All(things, t => Assert.True(t == null));
        // Every hazard is destroyed, while the spawn pickup still adds a clone, taking the crowd
        // from two to three.
        Assert.Equal(3, Gc.conta);

        // The tornado has now run 2 + 50 + 25 + 100 + 330 = 507 frames, about 10.1 s at the 0.02 s
        // step SceneryTests uses.
        p.Run("frames 330");
        Assert.True(tornado == null);
        Assert.Equal("Clone", Gc.power);
        Assert.All(Crowd, c => Assert.False(c.tornado));
        // Once released, every clone falls and lands within 60 frames.
        p.Run("frames 60");
        Assert.All(Crowd, c => Assert.True(c.grounded));
    }

    [Fact]
    public void TheUfoAddsACloneEveryFourSecondsTillThePowerEnds()
    {
        using var p = new Play();
        p.StartRun();
        p.Run("press GameController CreaPower PowerTornado");
        // A tornado is active when the UFO starts, so the test can check that the UFO cancels it.
        p.Calm(2);
        p.Run("press GameController CreaPower PowerUfo");
        GameObject ufo = Play.Find("Ufo(Clone)");
        p.Run("frames 1");
        Assert.Null(Play.Find("Tornado(Clone)"));
        Assert.All(Crowd, c => Assert.False(c.tornado));
        Assert.Equal(3, ufo.transform.position.y);
        // Sampling conta once per second for ten seconds gives the expected series. It rises from
        // 1 to 2 after the fourth second and to 3 after the eighth.
        int[] counts = new int[10];
        for (int i = 0; i < 10; i++)
        {
            p.Calm(1);
            counts[i] = Gc.conta;
        }
        Assert.Equal(new[] { 1, 1, 1, 2, 2, 2, 2, 3, 3, 3 }, counts);
        // Two frames past ten seconds the UFO is gone, and every clone's powerString is back to
        // Clone.
        p.Run("frames 2");
        Assert.True(ufo == null);
        Assert.All(Gc.cloni.Take(Gc.conta), c => Assert.Equal("Clone", c.GetComponent<PlayerFrontCheck>().powerString));

        p.Run("press GameController CreaPower PowerUfo");
        // With the whole crowd destroyed, the second UFO must be gone within 250 frames, which is
        // well short of ten seconds.
        foreach (CloneBehaviour c in Crowd) c.DestroyClone();
        p.Run("frames 250");
        Assert.Null(Play.Find("Ufo(Clone)"));
    }

    [Fact]
    public void TheMonsterReplacesTheCrowdAndTurnsCarsAndBombsIntoCoins()
    {
        using var p = new Play();
        p.StartRun();
        // Three clones exist when the monster starts.
        p.Run("press GameController NewClone", "press GameController NewClone", "frames 10", "press GameController CreaPower Monster", "frames 3");
        // The whole crowd collapses to one object, and it is also the cloneManager.
        Assert.Equal(1, Gc.conta);
        Assert.Equal("Monster(Clone)", Gc.cloni[0].name);
        Assert.Same(Gc.cloni[0], Gc.cloneManager);
        Assert.Equal("Monster", Gc.cloni[0].GetComponent<PlayerFrontCheck>().powerString);

        p.Run("frames 40");
        Play.Clear();
        // One car, one bomb and one auto are laid ahead, and passing them yields a coin count of 6
        // and moves quest 2 to state 1.
        GameObject[] things = { Play.Lay("Car", 2, 1.6f), Play.Lay("Bomb", 5, 0.7f), Play.Lay("Auto", 8, 1.36f) };
        p.Run("frames 100");
        Assert.All(things, t => Assert.True(t == null));
        Assert.Equal(1, Gc.conta);
        Assert.Equal(1, Play.Get<QuestManager>("GameController").myQuest2.GetStatoAttuale());
        Assert.Equal("x 6", Play.Text("CoinText"));

        // 3 + 40 + 100 + 360 = 503 frames, about ten seconds. By then the power is back to Clone
        // and the remaining object's powerString has reset.
        p.Run("frames 360");
        Assert.Equal("Clone", Gc.power);
        Assert.Equal("Clone", Gc.cloni[0].GetComponent<PlayerFrontCheck>().powerString);
    }
}
