using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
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
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ClosedPort);
    }

    // A loopback port nothing listens on: the app server's fetches fail at once unless a test points them elsewhere.
    protected static readonly int ClosedPort = FreePort();

    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        listener.Stop();
        return ((IPEndPoint)listener.LocalEndpoint).Port;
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
