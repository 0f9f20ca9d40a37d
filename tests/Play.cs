using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's world and the scripts' statics are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world, with the example's scenes registered.</summary>
public abstract class Play
{
    protected Play()
    {
        Engine.Reset();
        Scenes.Register();
    }

    protected static GameObject Player => GameObject.Find("Player");

    /// <summary>Loads the scene and runs its first frame; returns what was written.</summary>
    protected static string Load(string scene) => Output(() =>
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    });

    protected static string Frames(int count, params KeyCode[] keys) => Output(() =>
    {
        for (int i = 0; i < count; i++) Engine.Frame(keys);
    });

    protected static string Output(Action action)
    {
        var was = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(was); }
        return output.ToString();
    }

    protected static int Count(string text, string part) => text.Split(part).Length - 1;
    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static int Copies(string name) => Engine.Active().Count(o => o.name == name);
    protected static bool Gone(UnityEngine.Object o) => o == null;
}
