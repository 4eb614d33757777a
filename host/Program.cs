// The start: loads MainAssets, runs frames, and reads typed commands standing in for the touch
// screen: press NAME, hold NAME, release NAME, tap X Z, drag X1 Z1 X2 Z2, fingers X1 Z1 X2 Z2 X3 Z3 X4 Z4,
// key NAME, wait SECONDS, look, quit.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = args.Length > 1 && args[0] == "--data" ? args[1]
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "mirror-laser-puzzle");
        Directory.CreateDirectory(data);
        Application.persistentDataPath = data;
        Application.dataPath = data;
        Scenes.Register();
        Engine.LoadScene("MainAssets");
        Engine.Run(3f);
        Console.WriteLine("> ready");
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                if (!Commands.Run(words)) break;
            }
            catch (InvalidOperationException e)
            {
                Console.WriteLine(e.Message);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("usage: press NAME | hold NAME | release NAME | tap X Z | drag X1 Z1 X2 Z2 | fingers X1 Z1 X2 Z2 X3 Z3 X4 Z4 | key NAME | wait SECONDS | look | quit");
            }
        }
        return 0;
    }
}

/// <summary>The typed commands, shared by the start and the tests.</summary>
public static class Commands
{
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>Runs one command; false for quit.</summary>
    public static bool Run(string[] words)
    {
        switch (words[0])
        {
            case "press":
            case "hold":
            case "release":
                string name = string.Join(" ", words.Skip(1));
                bool done = words[0] == "press" ? Press(name) : Pointer(name, words[0] == "hold" ? EventTriggerType.PointerDown : EventTriggerType.PointerUp);
                if (!done) Console.WriteLine("nothing to " + words[0] + ": " + name);
                break;
            case "tap": Tap(F(words[1]), F(words[2])); break;
            case "drag": Drag(F(words[1]), F(words[2]), F(words[3]), F(words[4])); break;
            case "fingers": Fingers(F(words[1]), F(words[2]), F(words[3]), F(words[4]), F(words[5]), F(words[6]), F(words[7]), F(words[8])); break;
            case "key": Key(words[1]); break;
            case "wait": Engine.Run(F(words[1])); break;
            case "look": Console.Write(Look()); break;
            case "quit": return false;
            default: throw new FormatException();
        }
        return true;
    }

    /// <summary>Presses the first active UI object of that name that takes the press, then runs a frame.</summary>
    public static bool Press(string name) { return Act(name, Engine.Press); }

    /// <summary>Holds (pointer down) or releases (pointer up) a UI object of that name, then runs a frame.</summary>
    public static bool Pointer(string name, EventTriggerType type) { return Act(name, go => Engine.Pointer(go, type)); }

    static bool Act(string name, Func<GameObject, bool> act)
    {
        bool done = Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>()
            .Where(t => t.gameObject.name == name).Any(t => act(t.gameObject));
        Engine.Frame();
        return done;
    }

    static Vector2 Screen(float x, float z)
    {
        Camera camera = Camera.main;
        if (camera == null) throw new InvalidOperationException("no main camera");
        return camera.WorldToScreenPoint(new Vector3(x, 0, z));
    }

    static void Touch(Vector2 position, Vector2 delta, TouchPhase phase)
    {
        Input.SetTouches(new Touch { position = position, deltaPosition = delta, phase = phase });
        Input.mousePosition = position;
        Engine.Frame();
    }

    public static void Tap(float x, float z)
    {
        Vector2 p = Screen(x, z);
        Touch(p, Vector2.zero, TouchPhase.Began);
        Touch(p, Vector2.zero, TouchPhase.Ended);
    }

    public static void Drag(float x1, float z1, float x2, float z2)
    {
        Vector2 from = Screen(x1, z1), to = Screen(x2, z2), last = from;
        Touch(from, Vector2.zero, TouchPhase.Began);
        for (int i = 1; i <= 10; i++)
        {
            Vector2 p = from + (to - from) * (i / 10f);
            Touch(p, p - last, TouchPhase.Moved);
            last = p;
        }
        Touch(to, Vector2.zero, TouchPhase.Ended);
    }

    static Touch Finger(Vector2 position, Vector2 delta, TouchPhase phase)
    {
        return new Touch { position = position, deltaPosition = delta, phase = phase };
    }

    /// <summary>
    /// Two fingers touch at the first pair of floor points, move together to the second pair (the
    /// first finger to X3 Z3, the second to X4 Z4), and lift.
    /// </summary>
    public static void Fingers(float x1, float z1, float x2, float z2, float x3, float z3, float x4, float z4)
    {
        Vector2 a = Screen(x1, z1), b = Screen(x2, z2);
        Vector2 stepA = (Screen(x3, z3) - a) / 10f, stepB = (Screen(x4, z4) - b) / 10f;
        Input.SetTouches(Finger(a, Vector2.zero, TouchPhase.Began), Finger(b, Vector2.zero, TouchPhase.Began));
        Engine.Frame();
        for (int i = 1; i <= 10; i++)
        {
            Input.SetTouches(Finger(a + stepA * i, stepA, stepA == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved),
                Finger(b + stepB * i, stepB, stepB == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved));
            Engine.Frame();
        }
        Input.SetTouches(Finger(a + stepA * 10, Vector2.zero, TouchPhase.Ended), Finger(b + stepB * 10, Vector2.zero, TouchPhase.Ended));
        Engine.Frame();
    }

    public static void Key(string name)
    {
        Input.SetKeyDown(name);
        Engine.Frame();
        Input.SetKeyUp(name);
        Engine.Frame();
    }

    static bool Hidden(Component c) { return c.GetComponentsInParent<CanvasGroup>().Any(g => g.alpha == 0 || !g.blocksRaycasts); }

    /// <summary>The game state, the main camera, the active texts and the active buttons.</summary>
    public static string Look()
    {
        System.Text.StringBuilder s = new System.Text.StringBuilder();
        s.AppendLine("state " + GameManager.Instance.GameState + ", scene " + Application.loadedLevelName);
        Camera camera = Camera.main;
        if (camera != null)
            s.AppendLine("  camera at " + camera.transform.position + ", orthographic " + (camera.orthographic ? "yes" : "no") + ", size " + camera.orthographicSize);
        foreach (Text text in Object.FindObjectsOfType(typeof(Text)).Cast<Text>())
            if (!string.IsNullOrEmpty(text.text) && text.gameObject.name != "Text" && !Hidden(text)) s.AppendLine("  " + text.gameObject.name + ": " + text.text);
        s.Append("  buttons:");
        foreach (Button button in Object.FindObjectsOfType(typeof(Button)).Cast<Button>())
            if (!Hidden(button))
                s.Append(" " + button.gameObject.name + (button.interactable ? "" : "(off)"));
        s.AppendLine();
        return s.ToString();
    }
}
