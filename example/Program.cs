// Starts the game: plays the engine's part on typed commands, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Scenes must be registered before Load can build one by name; the loop then runs one command
    /// per input line until input ends or the game sets Engine.quit.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        Engine.Load("MainMenu");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
    }

    public static void Run(string line)
    {
        // Empty words are dropped, so extra spaces do no harm; a blank line gives no words,
        // matches no case and is echoed back as unreadable.
        if (!Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries))) Console.WriteLine("Cannot read: " + line);
    }

    static bool Do(string[] w)
    {
        float n = 0;
        // Each call parses word i into the shared n in the invariant culture, so "0.5" means a
        // half on any machine, and it overwrites whatever an earlier call left there.
        bool Num(int i) => float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n);
        switch (w.FirstOrDefault())
        {
            case "wait" when w.Length == 2 && Num(1):
                // Sixty frames of 1/60 s are run per second asked: "wait 0.5" runs 30 frames,
                // while "wait 0.001" rounds to none and a negative time also runs none.
                for (int f = (int)Math.Round(n * 60); f > 0 && !Engine.quit; f--) Engine.Frame(1 / 60f);
                return true;
            case "click" when w.Length == 2:
                return Click(w[1]);
            // The integer becomes the single argument, so only a method with exactly one parameter
            // can match.
            case "click" when w.Length == 3 && int.TryParse(w[2], out var k):
                return Click(w[1], k);
            case "key" when w.Length == 2:
                Input.buttons.Add(w[1]);
                return true;
            case "key" when w.Length == 3 && w[2] == "up":
                Input.buttons.Remove(w[1]);
                return true;
            case "axis" when w.Length == 3 && Num(2):
                Input.axes[w[1]] = n;
                return true;
            case "touch" when w.Length == 2 && w[1] == "up":
                Input.touching = false;
                return true;
            // The guard parses y from the third word first, so n holds y here and must be saved
            // before Num(1) replaces it with x.
            case "touch" when (w.Length == 3 || w.Length == 4 && w[3] == "ui") && Num(2):
                var y = n;
                if (!Num(1)) return false;
                Input.mousePosition = new Vector3(n, y, 0);
                Input.touching = true;
                // Only the four-word form, whose last word the guard checked is "ui", makes
                // IsPointerOverGameObject answer true.
                EventSystem.current.overUI = w.Length == 4;
                return true;
            case "show" when w.Length == 1:
                Show();
                return true;
        }
        return false;
    }

    /// <summary>A UI button press: the public method of that name on the first active behaviour that has it.</summary>
    static bool Click(string method, params object[] args)
    {
        // Active objects are searched in the order they were made, and disabled behaviours are
        // skipped; the method must be declared on the script's own type, so if two scripts declare
        // it, only the earlier object's runs.
        foreach (var b in Engine.Objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.enabled))
        {
            var m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (m == null || m.GetParameters().Length != args.Length) continue;
            try
            {
                m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
            return true;
        }
        Console.WriteLine("No button calls " + method + " here");
        // This is true even when nothing matched, so Run does not add a second, unreadable-line
        // message.
        return true;
    }

    static void Show()
    {
        Console.WriteLine($"Scene {Engine.scene}, time {Time.time:F2} s, timeScale {Time.timeScale}");
        foreach (var g in Engine.Objects)
        {
            var text = g.GetComponent<Text>();
            var anim = g.GetComponent<Animator>();
            var image = g.GetComponent<Image>();
            var renderer = g.GetComponent<Renderer>();
            // One line per active object: its name, its tag unless Untagged, its world position,
            // then any text, animator state and override sprite, and "hidden" for a disabled
            // renderer.
            Console.WriteLine($"  {g.name}" + (g.tag == "Untagged" ? "" : $" [{g.tag}]") + $" {g.transform.position}"
                + (text != null ? $" \"{text.text}\"" : "") + (anim != null ? " playing " + anim.state : "")
                + (image?.overrideSprite != null ? " sprite " + image.overrideSprite.name : "")
                + (renderer != null && !renderer.enabled ? " hidden" : ""));
        }
    }
}
