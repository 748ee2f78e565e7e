using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>Each test starts from a fresh game state, empty saved preferences and English; what the game says is kept in Said.</summary>
public abstract class Play : IDisposable
{
    protected readonly List<string> Said = new List<string>();
    protected GameScene Scene;
    readonly string file = Path.GetTempFileName();

    protected Play()
    {
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        typeof(GameManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Engine.Output = Said.Add;
        UnityEngine.Random.InitState(1);
        Engine.Reset();
    }

    /// <summary>Saves these key=value preferences, as an earlier run would have left them.</summary>
    protected void Prefs(params string[] lines)
    {
        File.WriteAllLines(file, lines);
        Engine.Reset(file);
    }

    /// <summary>Starts the game on the saved preferences.</summary>
    protected void Load()
    {
        Scene = GameScene.Load(file);
    }

    /// <summary>Starts the game and a round on the saved preferences; gives the ship.</summary>
    protected Ship StartRound()
    {
        Load();
        Do("click start", "wait 1.1");
        return All<Ship>().Single();
    }

    /// <summary>Runs the commands and gives what was said and shown meanwhile.</summary>
    protected string Do(params string[] commands)
    {
        Said.Clear();
        foreach (string command in commands)
            Scene.Execute(command);
        return string.Join("\n", Said);
    }

    protected static T[] All<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>();

    protected static GameObject Put(GameObject prefab, float x, float y) => UnityEngine.Object.Instantiate(prefab, new Vector3(x, y), Quaternion.identity);

    /// <summary>Takes every asteroid out of play, so that no stray one hits the ship.</summary>
    protected static void ClearAsteroids()
    {
        foreach (Asteroid a in All<Asteroid>())
            UnityEngine.Object.Destroy(a.gameObject);
    }

    public void Dispose() => File.Delete(file);
}
