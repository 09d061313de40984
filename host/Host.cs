// The start: does Unity's part for the game's scripts. It registers the prefabs, builds the scenes in
// code (Scenes.cs), loads scene 0 (scene 2 with `practice`) and plays frames from the commands read on
// standard input, one a line, until the input ends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>What a click on each name reaches: the UI element and its action.</summary>
    internal static readonly Dictionary<string, (GameObject element, Action act)> Clicks = new Dictionary<string, (GameObject, Action)>();
    internal static bool DelayStart;

    public static void Main(string[] args)
    {
        Boot(args.Contains("practice") ? 2 : 0, args.Contains("--delay-start"));
        for (string line; (line = Console.ReadLine()) != null;) Run(line);
    }

    public static void Boot(int scene, bool delayStart)
    {
        Engine.Reset();
        Clicks.Clear();
        DelayStart = delayStart;
        Engine.Build(Scenes.Prefabs);
        Engine.Scenes[0] = Scenes.Menu;
        Engine.Scenes[1] = Scenes.Arena;
        Engine.Scenes[2] = Scenes.Practice;
        SceneManager.LoadScene(scene);
        Engine.EndFrame();
    }

    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : "";
        switch (words.FirstOrDefault())
        {
            case "wait":
                Play(new KeyCode[0], 0, 0, (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Engine.Step));
                break;
            case "click":
                Click(arg);
                break;
            case "joins":
                if (!StandInServer.Join(arg)) Console.WriteLine($"{arg} can't join: no open room with space");
                break;
            case "leaves":
                if (!StandInServer.Leave(arg)) Console.WriteLine($"{arg} is not in the room");
                break;
            case "show":
                foreach (var go in Engine.Objects)
                {
                    var text = go.GetComponent<Text>();
                    if (text != null && text.enabled) Console.WriteLine($"{go.name}: {text.text.Replace("\n", "\\n")}");
                    var mesh = go.GetComponent<TextMesh>();
                    if (mesh != null) Console.WriteLine($"{go.name}: {mesh.text.Replace("\n", "\\n")}");
                }
                break;
            case "where":
                var found = Engine.Objects.FirstOrDefault(g => g.name == arg);
                Console.WriteLine(found == null ? $"no {arg}" : $"{arg} at {found.transform.position} facing {found.transform.eulerAngles}");
                break;
            default:
                Frames(words);
                break;
        }
    }

    // `W A Space Mouse0 MouseX=3 x20`: one frame holding those keys, played as often as the last word says.
    static void Frames(string[] words)
    {
        var keys = new List<KeyCode>();
        float mouseX = 0, mouseY = 0;
        int times = 1;
        foreach (var w in words)
        {
            var value = w.Split('=');
            if (value.Length == 2 && value[0] == "MouseX") mouseX = float.Parse(value[1], CultureInfo.InvariantCulture);
            else if (value.Length == 2 && value[0] == "MouseY") mouseY = float.Parse(value[1], CultureInfo.InvariantCulture);
            else if (w.Length > 1 && w[0] == 'x' && int.TryParse(w.Substring(1), out int n)) times = n;
            else if (Enum.TryParse(w, true, out KeyCode key)) keys.Add(key);
            else Console.WriteLine($"unknown key {w}");
        }
        Play(keys, mouseX, mouseY, times);
    }

    static void Play(IEnumerable<KeyCode> keys, float mouseX, float mouseY, int times)
    {
        for (int i = 0; i < times; i++)
        {
            Input.Set(keys, mouseX, mouseY);
            Engine.Frame();
        }
    }

    // A click reaches its target only where the element's raycast filter lets it.
    static void Click(string name)
    {
        if (Clicks.TryGetValue(name, out var c) && c.element != null
            && (c.element.GetComponent<ICanvasRaycastFilter>()?.IsRaycastLocationValid(new Vector2(0, 0), null) ?? true))
            try { c.act(); }
            catch (Exception e) { Console.WriteLine($"{e.GetType().Name}: {e.Message}"); }
        else
            Console.WriteLine($"click {name}: nothing took it");
    }
}
