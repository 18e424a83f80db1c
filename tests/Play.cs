using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One start of the game, as the example runs it, with PlayerPrefs and the save file in a folder of
/// its own. A script's exception fails the test.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());

    public Play(string scene = "first", int spawnType = 0)
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Folder);
        Restart(scene, spawnType);
    }

    /// <summary>A new start of the program on the same folder: the store is not set up yet.</summary>
    public void Restart(string scene = "first", int spawnType = 0)
    {
        foreach (string f in new[] { "m_StoreController", "m_StoreExtensionProvider" })
            typeof(IapManager).GetField(f, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        UnityEngine.Advertisements.Advertisement.Result = UnityEngine.Advertisements.ShowResult.Finished;
        Game.Start(scene, 7, spawnType);
    }

    public string Run(params string[] lines) => string.Concat(lines.Select(Game.Run));

    public static T Get<T>(string tag) => GameObject.FindGameObjectWithTag(tag).GetComponent<T>();

    public static GameController Controller => Get<GameController>("GameController");

    public static GameObject Find(string name) => Engine.Find(name);

    public static GameObject[] Children(GameObject go) => Engine.Scene.Where(o => o.transform.parent == go.transform).ToArray();

    public static GameObject Child(GameObject go, string name) => Children(go).Single(o => o.name == name);

    public static string Text(string name) => Find(name).GetComponent<UnityEngine.UI.Text>()?.text ?? Find(name).GetComponent<TMPro.TextMeshProUGUI>().text;

    /// <summary>
    /// Starts a run after clearing what the first platform laid in the menu, so what a test lays is
    /// all there is for the next 10 units. The clips played so far are shown.
    /// </summary>
    public void StartRun(int frames = 5)
    {
        Run("frames 10");
        Clear();
        Run("press GameController Inizia", "frames " + frames, "show");
    }

    public static void Clear()
    {
        foreach (GameObject o in Engine.Scene.Where(o => o.tag is "Bomb" or "Auto" or "Car" or "CloneSpown" or "Coin"))
            UnityEngine.Object.Destroy(o);
        Engine.Frame();
    }

    /// <summary>Runs whole seconds, clearing the hazards laid ahead before each.</summary>
    public void Calm(int seconds)
    {
        for (int i = 0; i < seconds; i++)
        {
            Clear();
            Run("frames 50");
        }
    }

    /// <summary>Lays a prefab by its Resources name, at a distance in front of the first clone.</summary>
    public static GameObject Lay(string prefab, float ahead, float y)
    {
        float x = Controller.cloni[0].transform.position.x + ahead;
        return (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefab), new Vector3(x, y, 0), new Quaternion());
    }

    public void Dispose()
    {
        if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
        Assert.Empty(Engine.Errors);
    }
}
