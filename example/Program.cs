// Plays one part (argument 001 or 002, then optionally the scene to open) in the stand-in
// engine. It reads a player's actions from standard input, one a line, runs frames of 1/60 s and
// on "show" prints what a player would see.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
    /// <summary>
    /// Runs one command per input line until standard input ends; a failing command is reported and
    /// the loop goes on.
    /// </summary>
    static void Main(string[] args)
    {
        // Without arguments part 001 starts. ElementAtOrDefault gives null when no scene is named.
        Scenes.Start(args.FirstOrDefault() ?? "001", args.ElementAtOrDefault(1));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so a blank line gives no words, FirstOrDefault returns
            // null and the null case ignores it.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A missing word (index out of range), a bad number or an unknown object throws here.
            // The catch prints the line with the message.
            try
            {
                switch (words.FirstOrDefault())
                {
                    case "click": Engine.Click(Find(words[1])); break;
                    case "fire":
                        if (words.Length > 1)
                        {
                            // Given a name, the mouse is aimed at that object's screen position
                            // first; Fire1 then stays down until "release".
                            Input.mousePosition = Camera.main.WorldToScreenPoint(Find(words[1]).transform.position);
                        }

                        Input.fire1 = true;
                        break;
                    case "release": Input.fire1 = false; break;
                    case "tilt": Input.acceleration = new Vector3(Number(words[1]), 0, 0); break;
                    case "prefs": PlayerPrefs.SetInt(words[1], int.Parse(words[2])); break;
                    case "wait": Engine.Run(Number(words[1])); break;
                    case "show": Show(); break;
                    case null: break;
                    default: Console.WriteLine("actions: click NAME, fire [NAME], release, tilt X, prefs KEY VALUE, wait SECONDS, show"); break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(line + ": " + e.Message);
            }
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same whatever the machine's locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// The null from GameObject.Find becomes an exception that names the missing object.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    static void Show()
    {
        Console.WriteLine($"scene {Engine.scene}, {Time.time:0.00} s");
        foreach (var o in Engine.objects)
        {
            var line = $"  {o.name}{(o.activeInHierarchy ? "" : " (inactive)")} at {o.transform.position} scale {o.transform.localScale}";
            line += o.animation?.lastPlayed == null ? "" : " animation " + o.animation.lastPlayed;
            line += o.GetComponent<TextMesh>() is TextMesh t ? $" text \"{t.text}\"" : "";
            // Only a renderer that exists and is disabled gives "not drawn"; an object without a
            // renderer adds nothing.
            line += o.renderer?.enabled == false ? " not drawn" : "";
            line += o.audio is AudioSource a
                ? $" audio {(a.isPlaying ? "playing" : "silent")} {a.clip?.name ?? "-"} pitch {a.pitch} volume {a.volume}{(a.mute ? " muted" : "")}"
                : "";
            line += o.GetComponent<GUITexture>() is GUITexture g ? $" alpha {g.color.a:0.00}" : "";
            Console.WriteLine(line);
        }

        // Only these keys are printed, the ones the two parts read and write.
        var keys = new[] { "input", "isStart", "howToFirst", "music", "sfx", "Best" };
        Console.WriteLine("prefs " + string.Join(" ", keys.Select(k => k + "=" + PlayerPrefs.GetInt(k))));
    }
}
