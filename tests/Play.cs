// Shared by the tests: a temporary PlayerPrefs file, no parallel runs (the scene is static), and
// the example's scene built fresh for each test.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    [ModuleInitializer]
    internal static void Init()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "program-tests-" + Environment.ProcessId, "PlayerPrefs.txt"));
        Debug.Echo = false;
    }

    /// <summary>Fresh PlayerPrefs, the example's scene, and its first frame (Start runs).</summary>
    public static void Scene()
    {
        PlayerPrefs.DeleteAll();
        GameScene.Build();
        Host.Frame();
    }

    public static void Keys(int frames, params KeyCode[] keys)
    {
        Input.Press(keys);
        Host.Frames(frames);
        Input.Release(keys);
    }

    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
}
