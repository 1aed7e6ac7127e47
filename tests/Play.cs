using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example host as a player would, with its own player prefs file and a seeded Random.
static class Play
{
    public static void Menu(int seed = 1)
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "shmup-test-prefs.txt");
        File.Delete(PlayerPrefs.path);
        Random.InitState(seed);
        Host.Start();
        Host.Frames(1);
    }

    // The game, a second into it: every script has started.
    public static void Game(int seed = 1)
    {
        Menu(seed);
        Host.Click("Play");
        Host.Frames(60);
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static string Text(string name) => Get<TMP_Text>(name).text;
    public static int Count(string name) => Engine.Scene().Count(g => g.name == name);
}
