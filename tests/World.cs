using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh world with the example's scenes, in the scene it names.
public abstract class World
{
    protected World()
    {
        Host.Reset();
        Scenes.AddAll();
    }

    protected static void Load(string scene) => Host.LoadScene(scene);

    // Plays the example's commands, one a line.
    protected static void Play(params string[] lines)
    {
        foreach (string line in lines) Program.Play(line);
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static T Script<T>(string name) => Find(name).GetComponent<T>();

    protected static bool Logged(string text) => Host.LogLines.Any(l => l.Contains(text));
}
