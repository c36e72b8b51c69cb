/*
 * Plays the engine's part in this program. Start registers layer 8 and every build index with its
 * scene builder, then loads index 0. Execute takes one text command, strips any '#' comment,
 * echoes the command and dispatches it to Engine or to a helper. Helpers report bad input by
 * throwing HostException, which Execute catches and prints, so a bad command does not end the run.
 * Any other exception, such as from int.Parse or a missing second word, passes out of Execute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: registers the scene table (the build settings) and the project's
/// layers, loads build index 0 as the engine does at start, and carries out a player's commands.
/// </summary>
public static class Host
{
    /// <summary>
    /// Layer 8 is registered before any scene is loaded, because the Act 1 tiles are put on it.
    /// </summary>
    public static void Start()
    {
        Engine.AddLayer(8, "Lintasan");
        Engine.AddScene(0, "Main Menu", MainMenuScene.Build);
        // All 24 Act 1 levels share one builder, which reads the build index to tell them apart.
        for (int level = 1; level <= 24; level++)
        {
            Engine.AddScene(level, "Level " + level, Act1Scene.Build);
        }
        // Each lambda fixes its cutscene's destination: index 25 leads to 26, and index 50 leads
        // to 1.
        Engine.AddScene(25, "Cutscene Act 2", () => CutScene.Build(26));
        Engine.AddScene(50, "Cutscene Act 1", () => CutScene.Build(1));
        Engine.AddScene(26, "Act 2 Level 1", Act2Scene.Build);
        Engine.AddScene(27, "Act 2 Level 2", Act2Scene.Build);
        // Loading happens last, once every scene the menu can reach has been registered.
        Engine.LoadScene(0);
    }

    /// <summary>Echoes and carries out one command line; '#' starts a comment.</summary>
    public static void Execute(string line)
    {
        int hash = line.IndexOf('#');
        // Everything after '#' is dropped. A line that is empty or only a comment returns without
        // being echoed.
        string command = (hash >= 0 ? line.Substring(0, hash) : line).Trim();
        if (command.Length == 0)
        {
            return;
        }
        Console.WriteLine("> " + command);
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Keeps everything after the first word, inner spaces included, so multi-word object names
        // survive.
        string rest = command.Substring(words[0].Length).Trim();
        try
        {
            switch (words[0])
            {
                case "frames":
                    // Stops early if a frame requests quit, even when the requested count is not
                    // used up.
                    for (int i = int.Parse(words[1]); i > 0 && !Engine.quitRequested; i--)
                    {
                        Engine.RunFrame();
                    }
                    break;
                case "tap":
                    Tap(words, rest);
                    break;
                case "slide":
                    // For example, "slide Waves 0.5" gives the name "Waves" and the value "0.5".
                    Slide(LastSplit(rest)[0], LastSplit(rest)[1]);
                    break;
                case "escape":
                    Engine.Press(KeyCode.Escape);
                    break;
                case "click":
                    Click(rest);
                    break;
                case "send":
                    Find(LastSplit(rest)[0]).SendMessage(LastSplit(rest)[1]);
                    break;
                case "set":
                    // Any last word other than "on" deactivates the object.
                    Find(LastSplit(rest)[0]).SetActive(LastSplit(rest)[1] == "on");
                    break;
                case "show":
                    Show(Find(rest));
                    break;
                case "prefs":
                    Engine.Prefs().ForEach(p => Console.WriteLine(p));
                    break;
                case "load":
                    Engine.LoadScene(int.Parse(words[1]));
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (HostException e)
        {
            Console.WriteLine(e.Message);
        }
    }

    /// <summary>
    /// Splits at the last space, so "Answer Left 3" becomes "Answer Left" and "3". Text with no
    /// space throws a HostException.
    /// </summary>
    static string[] LastSplit(string text)
    {
        int space = text.LastIndexOf(' ');
        if (space < 0)
        {
            throw new HostException("expected: NAME and one more word");
        }
        return new[] { text.Substring(0, space).Trim(), text.Substring(space + 1) };
    }

    static void Tap(string[] words, string rest)
    {
        float x, y;
        // Exactly two words after "tap" that both parse as floats are read as screen coordinates.
        // "tap Play Button" fails to parse "Play", so it is treated as an object name.
        if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
        {
            TapOnScreen(x, y, words[1] + " " + words[2]);
            return;
        }
        // Looks the object up by name and converts its world position to screen pixels with the
        // main camera.
        Vector3 screen = Camera.main.WorldToScreenPoint(Find(rest).transform.position);
        TapOnScreen(screen.x, screen.y, rest);
    }

    /// <summary>No finger can touch off the screen.</summary>
    static void TapOnScreen(float x, float y, string what)
    {
        // The screen edges themselves count as on screen. Only points strictly outside 0..width or
        // 0..height are refused.
        if (x < 0 || x > Screen.width || y < 0 || y > Screen.height)
        {
            throw new HostException(what + " is off the screen");
        }
        Engine.Tap(x, y);
    }

    static void Slide(string name, string value)
    {
        // GameObject.Find only returns active objects, so hidden sliders cannot be set, unlike
        // with Host.Find.
        GameObject target = GameObject.Find(name);
        Slider slider = target == null ? null : target.GetComponent<Slider>();
        if (slider == null)
        {
            throw new HostException("no active slider named " + name);
        }
        slider.value = float.Parse(value, CultureInfo.InvariantCulture);
    }

    static void Click(string name)
    {
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            throw new HostException("no active button or toggle named " + name);
        }
        // A toggle is checked first: it is flipped even if the object also has a Button. A button
        // that is not interactable is reported and does not throw.
        Toggle toggle = target.GetComponent<Toggle>();
        Button button = target.GetComponent<Button>();
        if (toggle != null)
        {
            toggle.isOn = !toggle.isOn;
        }
        else if (button != null && button.IsInteractable())
        {
            button.onClick.Invoke();
        }
        else
        {
            Console.WriteLine(name + " is not interactable");
        }
    }

    /// <summary>Any scene object by name, hidden ones too (an animation reaches those).</summary>
    public static GameObject Find(string name)
    {
        GameObject found = Engine.Find(name);
        if (found == null)
        {
            throw new HostException("no object named " + name);
        }
        return found;
    }

    static void Show(GameObject go)
    {
        Console.WriteLine(go.name + " active=" + go.activeInHierarchy + " position=" + go.transform.position);
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Transform)
            {
                continue;
            }
            List<string> values = new List<string>();
            // Walks from the component's own type up through its base classes, stopping before
            // Component. Each class's public instance fields and properties are read once.
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    values.Add(f.Name + "=" + Format(f.GetValue(c)));
                }
                foreach (PropertyInfo p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    // Indexers are skipped because they need arguments, and Material properties
                    // are left out of the listing.
                    if (p.GetIndexParameters().Length == 0 && p.PropertyType != typeof(Material))
                    {
                        values.Add(p.Name + "=" + Format(p.GetValue(c)));
                    }
                }
            }
            // For an Animator, its string form is appended after the field list.
            string parameters = c is Animator ? " " + c : "";
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", values) + parameters);
        }
    }

    static string Format(object value)
    {
        // Unity objects are tested first, since a destroyed one compares equal to null through
        // Unity's overloaded operator and prints "null" rather than a name.
        if (value is UnityEngine.Object)
        {
            UnityEngine.Object o = (UnityEngine.Object)value;
            return o == null ? "null" : o.name;
        }
        // Strings are quoted here, before the IEnumerable branch below would list them one
        // character at a time.
        if (value is string || value == null)
        {
            return value == null ? "null" : "\"" + value + "\"";
        }
        if (value is float)
        {
            // For example, 1.41421 prints as "1.414" and 2 prints as "2", with invariant culture.
            return ((float)value).ToString("0.###", CultureInfo.InvariantCulture);
        }
        IEnumerable items = value as IEnumerable;
        if (items != null)
        {
            List<string> parts = new List<string>();
            foreach (object item in items)
            {
                // Recurses, so nested arrays and lists print as nested brackets.
                parts.Add(Format(item));
            }
            return "[" + string.Join(", ", parts) + "]";
        }
        return value.ToString();
    }

    /// <summary>
    /// Execute catches only this type, so helpers throw it to print a message and keep the run
    /// going.
    /// </summary>
    class HostException : Exception
    {
        public HostException(string message) : base(message)
        {
        }
    }
}
