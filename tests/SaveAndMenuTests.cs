/*
 * Covers the player save that SaveLoadManager reads and writes, how DataSave on GameController
 * loads it at startup, and the main menu that shows those values and navigates from them. Tests
 * write a save and call Restart so that startup reads it again. They then compare the loaded
 * dictionary, the on-screen texts, PlayerPrefs and the save itself.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveAndMenuTests
{
    [Fact]
    public void FirstStartCreatesTheSaveAndLaterStartsKeepItsKeys()
    {
        using var p = new Play();
        Dictionary<string, string> saved = SaveLoadManager.LoadPlayer();
        // The first start produces a save with exactly these four keys in this order, each with
        // the value "0".
        Assert.Equal(new[] { "versione", "gems", "coins", "xp" }, saved.Keys);
        Assert.All(saved.Values, v => Assert.Equal("0", v));

        saved["coins"] = "12";
        // An extra key survives the save and the restart alongside the default keys.
        saved["caps"] = "3";
        SaveLoadManager.SavePlayer(saved);
        p.Restart();
        Dictionary<string, string> loaded = Play.Get<DataSave>("GameController").myDictionary;
        Assert.Equal("12", loaded["coins"]);
        Assert.Equal("3", loaded["caps"]);
        Assert.Equal("0", loaded["gems"]);
    }

    [Fact]
    public void AnUnreadableSaveGivesTheDefaultsNotAPartOfIt()
    {
        using var p = new Play();
        using (var w = new BinaryWriter(File.Create(Path.Combine(p.Folder, "player1.sav"))))
        {
            // The writer declares two entries but writes only one pair, so reading runs past the
            // end.
            w.Write(2);
            w.Write("coins");
            w.Write("5");
        }
        // LoadPlayer then returns nothing, not the one pair it did read.
        Assert.Empty(SaveLoadManager.LoadPlayer());
        p.Restart();
        // After the restart the defaults are in place, both in memory and on disk.
        Assert.Equal("0", Play.Get<DataSave>("GameController").myDictionary["coins"]);
        Assert.Equal("0", SaveLoadManager.LoadPlayer()["coins"]);
    }

    [Fact]
    public void MainMenuShowsTheSaveAndItsButtonsWork()
    {
        using var p = new Play();
        SaveLoadManager.SavePlayer(new Dictionary<string, string> { ["coins"] = "1234567", ["gems"] = "4", ["xp"] = "9" });
        p.Restart();
        // Coins are shown with thousands separators.
        Assert.Equal("1,234,567", Play.Text("Coins"));
        Assert.Equal("4", Play.Text("Gems"));
        Assert.Equal("9", Play.Text("Xp"));
        Assert.Equal(9, Play.Find("MainMenu").GetComponent<MainMenu>().xpNum);

        p.Run("press MainMenu CardBox");
        // Each box button slides BoxContainer to a fixed x: CardBox 800, ShopBox 1600, PlayBox 0.
        Assert.Equal(800, Play.Find("BoxContainer").transform.localPosition.x);
        p.Run("press MainMenu CapsButton");
        Assert.Contains("panels: MainMenu, Caps", p.Run("show"));
        p.Run("press MainMenu ShopBox");
        Assert.Equal(1600, Play.Find("BoxContainer").transform.localPosition.x);
        p.Run("press MainMenu PlayBox");
        Assert.Equal(0, Play.Find("BoxContainer").transform.localPosition.x);
        // Only the two presses made since the previous show are listed, each as a tic.
        Assert.Contains("sounds: tic, tic\n", p.Run("show"));

        p.Run("press MainMenu AdButton");
        Assert.Equal(1, PlayerPrefs.GetInt("ad", 0));

        // UpdateDictionary takes its values from the DataSave on GameController2, not from the
        // file.
        Play.Get<DataSave>("GameController2").myDictionary = new Dictionary<string, string> { ["coins"] = "5", ["gems"] = "1", ["xp"] = "2" };
        p.Run("press MainMenu UpdateDictionary", "frames 1");
        Assert.Equal("5", Play.Text("Coins"));

        // Inizia shows Loading. One frame later the old menu is destroyed, and one frame after
        // that a new menu reads the unchanged save again.
        p.Run("press MainMenu Inizia");
        Assert.Contains("Loading", p.Run("show"));
        GameObject oldMenu = Play.Find("MainMenu");
        p.Run("frames 1");
        Assert.True(oldMenu == null);
        p.Run("frames 1");
        Assert.Equal("1,234,567", Play.Find("MainMenu").GetComponent<MainMenu>().coins.text);
        Assert.DoesNotContain("Loading", p.Run("show"));
    }

    [Fact]
    public void NegativeCoinsAreResetToZeroAndSaved()
    {
        using var p = new Play();
        // A negative coin value is shown as 0 and written back to the save as 0.
        SaveLoadManager.SavePlayer(new Dictionary<string, string> { ["coins"] = "-40" });
        p.Restart();
        Assert.Equal("0", Play.Text("Coins"));
        Assert.Equal("0", SaveLoadManager.LoadPlayer()["coins"]);
    }
}
