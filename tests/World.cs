// The stand-in world is one static world: tests run one at a time, each on a fresh world and
// data folder.
using System;
using System.IO;
using Stubs;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class WorldTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    // What the game and the stand-ins print.
    protected readonly StringWriter Out = new StringWriter();

    protected WorldTest()
    {
        Console.SetOut(Out);
        Engine.DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Engine.Reset();
        UnityEngine.Random.InitState(1);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        if (Directory.Exists(Engine.DataPath)) Directory.Delete(Engine.DataPath, true);
    }

    protected static void Play(params string[] commands)
    {
        foreach (string c in commands) Host.Run(c);
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    // An object with that component, built while inactive as a scene would build it.
    protected static T Make<T>(string name, Transform parent = null) where T : Component, new()
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent) go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }
}
