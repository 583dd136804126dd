using System;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs frames on one command line and prints what the screen shows. A line is key names that go
/// down together for one frame, "hold KEY... SECONDS" or "wait SECONDS".
/// </summary>
public static class Play
{
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "wait" || words[0] == "hold")
        {
            var keys = Keys(words.Skip(1).Take(words.Length - 2));
            Frames(double.Parse(words[^1], System.Globalization.CultureInfo.InvariantCulture), words[0] == "wait" ? new KeyCode[0] : keys);
        }
        else
        {
            Host.Frame(Keys(words));
            Host.Frame();
        }
    }

    static KeyCode[] Keys(System.Collections.Generic.IEnumerable<string> words) => words.Select(w => Enum.Parse<KeyCode>(w, true)).ToArray();

    static void Frames(double seconds, KeyCode[] keys)
    {
        for (int i = 0; i < Math.Round(seconds * 60) && !Host.quit; i++) Host.Frame(keys);
    }

    /// <summary>
    /// The scene and its time, each text and image on an active object (with the triggers of an
    /// image's animator and the angle of a turned image), where each active shape and each image away
    /// from the centre lies (its angle and distance from the centre) and each GUI label.
    /// </summary>
    public static string Screen()
    {
        var screen = new StringBuilder($"== {Host.scene} {Host.now - Host.loadedAt:0.00} s ==\n");
        foreach (var o in Host.Objects.Where(o => o.active))
        {
            foreach (var t in o.GetComponents<TMP_Text>().Where(t => t.text != "")) screen.Append($"{o.name}: {t.text}\n");
            foreach (var r in o.GetComponents<RawImage>().Where(r => r.texture != null))
            {
                var angle = Turn(o.transform.rotation.z);
                screen.Append($"{o.name}: [{r.texture.name}]{string.Concat(o.GetComponents<Animator>().SelectMany(a => a.triggers).Select(t => " (" + t + ")"))}");
                screen.Append(Math.Round(angle) == 0 ? "\n" : $" {angle:0}°\n");
            }
        }
        var shapes = Host.Objects.Where(o => o.active && (o.GetComponent<Collider2D>() != null || Marker(o))).Select(Where).ToList();
        if (shapes.Any()) screen.Append("where: " + string.Join(", ", shapes) + "\n");
        foreach (var label in Host.labels) screen.Append(label + "\n");
        return screen.ToString();
    }

    /// <summary>An image away from the centre, such as a warning of where an attack will strike.</summary>
    static bool Marker(GameObject o) => o.GetComponent<RawImage>()?.texture != null && (o.transform.position.x != 0 || o.transform.position.y != 0);

    static double Turn(float angle) => (angle % 360 + 540) % 360 - 180;

    static string Where(GameObject o)
    {
        var p = o.transform.position;
        return $"{o.name} {Math.Atan2(p.y, p.x) * 180 / Math.PI:0}°/{Math.Sqrt(p.x * p.x + p.y * p.y):0.0}";
    }
}
