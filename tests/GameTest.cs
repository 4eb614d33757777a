using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset engine and reset game statics, with saves in a fresh folder, and
/// the host's scenes registered, as the program starts.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        foreach (Assembly a in new[] { typeof(GameController).Assembly, typeof(LeanTween).Assembly }) ResetStatics(a);
        Engine.Reset();
        Engine.echo = false;
        Directory.CreateDirectory(dataDir);
        Application.persistentDataPath = dataDir;
        Scenes.Register();
    }

    static readonly Dictionary<FieldInfo, object> initialStatics = new Dictionary<FieldInfo, object>();

    /// <summary>
    /// Puts every static field back to the value it had before the first test ran: plain values
    /// as they were, collections as new empty ones.
    /// </summary>
    static void ResetStatics(Assembly assembly)
    {
        foreach (Type type in assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition && !t.Name.Contains("<")))
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsLiteral || f.IsInitOnly) continue;
                object initial;
                if (!initialStatics.TryGetValue(f, out initial)) initialStatics[f] = initial = f.GetValue(null);
                bool plain = initial == null || initial is string || initial.GetType().IsValueType;
                f.SetValue(null, plain ? initial : Activator.CreateInstance(initial.GetType()));
            }
    }

    public void Dispose()
    {
        try { Directory.Delete(dataDir, true); } catch (IOException) { }
    }

    /// <summary>Loads MainAssets and runs until the main menu stands.</summary>
    protected void Boot(float seconds = 3f)
    {
        Engine.LoadScene("MainAssets");
        Engine.Run(seconds);
    }

    protected static void Wait(float seconds) { Engine.Run(seconds); }
    protected static void Press(string name) { Assert.True(Commands.Press(name), "press " + name); }
    protected static void Tap(float x, float z) { Commands.Tap(x, z); }

    protected static GameObject Find(string name)
    {
        return Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
    }
    protected static bool Shown(string name) { return Find(name) != null; }
    protected static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }
    protected static GameState State { get { return GameManager.Instance.GameState; } }
    protected static GameController.GameData Save { get { return GameController.Instance.SaveData; } }
    protected string Errors { get { return string.Join("\n", Engine.errors); } }
    /// <summary>The one save file the game wrote in the data folder.</summary>
    protected string SaveFile { get { return Directory.GetFiles(dataDir, "*.dat").Single(); } }

    /// <summary>From the menu into the first level, past its introduction and test shot.</summary>
    protected void StartFirstLevel()
    {
        Boot();
        Press("NewButton");
        Wait(5f);
        Assert.Equal(GameState.LEVEL, State);
    }

    /// <summary>Places the level's MirrorA on the centre tile, turns it onto the gem and fires.</summary>
    protected void SolveLevel()
    {
        Press("ButtonMirrorTypeA");
        Tap(0, 0);
        Wait(0.5f);
        Press("ButtonRotateRight");
        Wait(0.5f);
        Press("ButtonFireA");
    }
}
