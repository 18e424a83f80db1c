using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>Unity's part: starts the player on a scene and turns command lines into frames and taps.</summary>
public static class Game
{
    /// <summary>Loads the scene and runs its first frame, as the player does before any tap.</summary>
    public static void Start(string scene, int seed, int spawnType = 0)
    {
        Engine.Reset(seed);
        Scenes.Register(spawnType);
        Engine.Load(scene);
        Engine.Frame();
    }

    public static string Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case null:
                return "";
            case "frames":
                Engine.Frames(int.Parse(w[1]));
                return "";
            case "press" when w.Length >= 3:
                return Engine.Press(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null) ? "" : "no button " + w[1] + " " + w[2] + "\n";
            case "touch" when w.Length == 2 && (w[1] == "down" || w[1] == "up"):
                PadController pad = GameObject.FindGameObjectWithTag("PadController").GetComponent<PadController>();
                if (w[1] == "down") pad.DownTouch(); else pad.DownTouchUp();
                return "";
            case "show":
                return Show();
            default:
                return "unknown command: " + line + "\n";
        }
    }

    /// <summary>What the screen shows now, and the clips played since the last show.</summary>
    static string Show()
    {
        var s = new StringBuilder();
        List<GameObject> shown = Engine.Scene.Where(o => o.activeInHierarchy).ToList();
        s.AppendLine("panels: " + string.Join(", ", shown.Where(o => Scenes.Panels.Contains(o.name)).Select(o => o.name)));
        foreach (GameObject o in shown)
        {
            string text = o.GetComponent<Text>()?.text ?? o.GetComponent<TextMeshProUGUI>()?.text ?? o.GetComponent<TextMeshPro>()?.text ?? o.GetComponent<TextMesh>()?.text;
            if (text != null) s.AppendLine($"  {o.name}: {text}");
            Image image = o.GetComponent<Image>();
            if (image != null) s.AppendLine($"  {o.name}: fill {image.fillAmount:0.00}{(image.sprite != null ? " sprite " + image.sprite.name : "")}");
        }
        AudioSource audio = shown.Select(o => o.GetComponent<AudioSource>()).FirstOrDefault(a => a != null);
        if (audio != null)
        {
            s.AppendLine("sounds: " + string.Join(", ", audio.played.Select(c => c.name)));
            audio.played.Clear();
        }
        GameObject sun = Engine.Find("Sun");
        if (sun != null)
        {
            GameObject Named(string name) => Engine.Scene.First(o => o.name == name);
            Color a = Named("Build1").GetComponent<Renderer>().material.GetColor("_ColorA");
            Transform background = Named("Background").transform;
            s.AppendLine($"sky: sun ({sun.transform.localPosition.x:0.00}, {sun.transform.localPosition.y:0.00}), stars y {Named("Stelle").transform.localPosition.y:0.00}, "
                + $"Build1 colour A ({a.r:0.00}, {a.g:0.00}, {a.b:0.00}), glows SunDownFlow {(Named("SunDownFlow").activeSelf ? "on" : "off")} SunBackFlow {(Named("SunBackFlow").activeSelf ? "on" : "off")}, "
                + $"road {Named("Road").GetComponent<SpriteRenderer>().sprite?.name ?? "none"}, background pieces {Engine.Scene.Count(o => o.transform.parent == background && o.GetComponent<Galleria>() != null)}, "
                + $"cloud x {Named("Cloud").transform.localPosition.x:0.0}, windmill {Named("Windmill").transform.localEulerAngles.z:0}");
        }
        GameObject controller = GameObject.FindGameObjectWithTag("GameController");
        if (controller != null)
        {
            float x = controller.transform.position.x;
            var near = shown.Where(o => o.transform.parent == null && o != controller && o.GetComponent<Collider2D>() != null
                && o.transform.position.x > x - 15 && o.transform.position.x < x + 20);
            s.AppendLine($"world at x {x:0.0}: " + string.Join("; ", near.GroupBy(o => o.name).Select(g =>
                $"{g.Key} x{g.Count()} y {g.Min(o => o.transform.position.y):0.0}..{g.Max(o => o.transform.position.y):0.0}")));
        }
        return s.ToString();
    }
}
