using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example host as a player would, with its own player prefs file and a seeded Random,
// and reads what the screen shows.
static class Play
{
    public static void Menu(int seed = 1, bool freshPrefs = true)
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "shmup-test-prefs.txt");
        if (freshPrefs) File.Delete(PlayerPrefs.path);
        UnityEngine.Random.InitState(seed);
        Host.Start();
        Host.Frames(1);
    }

    // The game, a second into it: every script has started, no enemy has come yet. Unless a
    // test is about hits, the player is invulnerable, as after a hit.
    public static void Game(int seed = 1, bool invulnerable = true)
    {
        Menu(seed);
        Host.Click("Play");
        Host.Frames(60);
        Player.damaged = invulnerable;
    }

    public static GameObject Find(string name) => GameObject.Find(name);
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static string Text(string name) => Get<TMP_Text>(name).text;
    public static int Count(string name) => Engine.Scene().Count(g => g.name == name);
    public static player_script Player => Get<player_script>("player");
    public static inventory Inventory => Get<inventory>("player");
    public static Vector3 Position(string name) => Find(name).transform.position;

    // Runs frames until the condition holds; false when it never does.
    public static bool Until(Func<bool> condition, int frames, params string[] held)
    {
        for (int i = 0; i < frames; i++)
        {
            if (condition()) return true;
            Host.Frames(1, held);
        }
        return condition();
    }

    // A prefab as the scene holds it in a serialized field (or an entry of one).
    public static GameObject Prefab(object owner, string field, int index = -1)
    {
        object value = owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
        return index < 0 ? (GameObject)value : ((GameObject[])value)[index];
    }

    public static GameObject EnemyPrefab(int index) => Prefab(Get<respawn_script>("SpawnManager"), "enemies", index);

    public static GameObject[] Items => EnemyPrefab(2).GetComponent<enemy_parameters>().items;

    // Puts a prefab in play where its spawner would.
    public static GameObject Spawn(GameObject prefab, float x, float y) => UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);

    // The enemy that respawn_script's enemies[index] holds, where respawn_script would place it.
    public static GameObject Enemy(int index, float x, float y) => Spawn(EnemyPrefab(index), x, y);

    // A bare object with a tag and a collider: something that the scripts look for or touch.
    public static GameObject Thing(string tag, float x, float y)
    {
        var thing = new GameObject(tag) { tag = tag };
        thing.transform.position = new Vector3(x, y, 0);
        thing.AddComponent<CircleCollider2D>();
        return thing;
    }
}

// Two floats equal within a tolerance.
class Near : IEqualityComparer<(float, float)>
{
    readonly float tolerance;
    public Near(float tolerance) { this.tolerance = tolerance; }
    public bool Equals((float, float) a, (float, float) b) => Mathf.Max(System.Math.Abs(a.Item1 - b.Item1), System.Math.Abs(a.Item2 - b.Item2)) <= tolerance;
    public int GetHashCode((float, float) value) => 0;
}
