// The host: does Unity's part for the game's scripts. It registers the scenes, steps frames of
// 1/60 s holding the player's input, presses buttons, sets controls, moves the pointer and prints
// what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    // A launch, then scene 0. Scene 0 is the main menu
    // and scene 1 the game, as mainmenu_logic's build order says.
    public static void Start()
    {
        Engine.Launch();
        Engine.RegisterScene(0, Scenes.MainMenu);
        Engine.RegisterScene(1, Scenes.Game);
        Engine.LoadScene(0);
    }

    // Reads lines until their end or Application.Quit; closing the input closes the game.
    public static void Run(TextReader input, TextWriter output)
    {
        Start();
        output.WriteLine(Status());
        string line;
        while (!Engine.quit && (line = input.ReadLine()) != null)
        {
            if (line.Trim() == "show") Show().ForEach(output.WriteLine);
            else Command(line);
            output.WriteLine(Status());
        }
        if (!Engine.quit) Application.Quit();
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string name = string.Join(' ', words.Skip(1));
        switch (words[0])
        {
            case "click": Click(name); break;
            case "point": Point(name, true); break;
            case "leave": Point(name, false); break;
            case "set": Set(string.Join(' ', words.Skip(1).SkipLast(1)), words[^1]); break;
            default:
                if (int.TryParse(words[0], out int frames)) Frames(frames, words.Skip(1).ToArray());
                else Console.Error.WriteLine("unknown input: " + line);
                break;
        }
    }

    // Held inputs: buttons (Fire1, Fire2, Fire3, Cancel), the key x, axes as Name=value (Wheel is
    // the mouse wheel) and mouse=X,Y.
    public static void Frames(int count, params string[] held)
    {
        var state = new Dictionary<string, float>();
        foreach (string input in held)
        {
            string[] parts = input.Split('=');
            if (parts[0] == "mouse")
            {
                float[] xy = parts[1].Split(',').Select(Number).ToArray();
                Input.mousePosition = new Vector3(xy[0], xy[1], 0);
            }
            else state[parts[0] == "Wheel" ? "Mouse ScrollWheel" : parts[0]] = parts.Length > 1 ? Number(parts[1]) : 1;
        }
        Input.Hold(state);
        for (int i = 0; i < count && !Engine.quit; i++) Engine.Step(1 / 60f);
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static GameObject Named(string name) =>
        GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);

    public static void Click(string name) => Safely(() => Named(name).GetComponent<Button>().onClick.Invoke());

    public static void Set(string name, string value) => Safely(() =>
    {
        GameObject control = Named(name);
        if (control.GetComponent<Slider>() is Slider slider) slider.value = Number(value);
        else if (control.GetComponent<Toggle>() is Toggle toggle) toggle.isOn = value == "1" || value == "on" || value == "true";
        else control.GetComponent<TMP_Dropdown>().value = int.Parse(value);
    });

    public static void Point(string name, bool enter) => Safely(() =>
    {
        foreach (Component handler in Named(name).GetComponents<Component>())
        {
            if (enter && handler is IPointerEnterHandler over) over.OnPointerEnter(new PointerEventData());
            if (!enter && handler is IPointerExitHandler exit) exit.OnPointerExit(new PointerEventData());
        }
    });

    // As in Unity, an event reaches only objects that have had Awake and Start, and an exception from
    // a script's event is logged and the game goes on.
    static void Safely(Action action)
    {
        Engine.Prepare();
        try { action(); }
        catch (Exception e) { Debug.LogException(e); }
    }

    public static List<string> Show() => Engine.Scene().Select(g =>
    {
        Vector3 p = g.transform.position;
        string value = g.GetComponent<TMP_Text>()?.text ?? g.GetComponent<Slider>()?.value.ToString(CultureInfo.InvariantCulture)
            ?? g.GetComponent<Toggle>()?.isOn.ToString() ?? g.GetComponent<TMP_Dropdown>()?.value.ToString();
        return string.Format(CultureInfo.InvariantCulture, "{0} [{1}] ({2:0.00}, {3:0.00}){4}", g.name, g.tag, p.x, p.y,
            value == null ? "" : " \"" + value + "\"");
    }).ToList();

    // One line of what the screen shows.
    public static string Status()
    {
        var parts = new List<string> { "scene " + Engine.sceneIndex, string.Format(CultureInfo.InvariantCulture, "t={0:0.00}", Time.time) };
        if (GameObject.Find("UI Manager")?.GetComponent<UI_logic>() is UI_logic ui)
        {
            parts.Add("score " + GameObject.Find("Score").GetComponent<TMP_Text>().text);
            parts.Add("hearts " + ui.hearts.Count(h => h.sprite == ui.heartFull));
            parts.Add("bombs " + ui.bombsImage.Count(b => b.sprite == ui.bombFull));
        }
        if (GameObject.Find("player") is GameObject player)
            parts.Add(string.Format(CultureInfo.InvariantCulture, "player ({0:0.00}, {1:0.00})", player.transform.position.x, player.transform.position.y));
        foreach (var (name, label) in new[] { ("PauseMenu", "pause menu"), ("QuitWarning", "quit warning"), ("GameOver", "game over"), ("WinScreen", "win"), ("OptionsMenu", "options") })
            if (GameObject.Find(name) != null) parts.Add("[" + label + "]");
        if (Engine.Scene().Any(g => g.GetComponent<upgradeButton>() != null)) parts.Add("[shop]");
        return string.Join("  ", parts);
    }
}
