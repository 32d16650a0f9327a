// The host's part: registers the prefabs and scenes, loads the first scene, then runs the typed commands on
// standard input, one a line, until the input ends or the game quits. Every command runs at least one frame;
// click and show run theirs first, so that a scene loaded by the command before has started.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static void Main(string[] args)
    {
        // With no argument the host starts in the scene named "Menu"; the name must match a scene
        // that Scenes.Register adds, case included, since "menu" is a different scene.
        Start(args.Length > 0 ? args[0] : "Menu");
        string line;
        // The quit flag is tested before reading, so once a command has made the game quit, the
        // loop ends without waiting for another input line.
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start(string scene)
    {
        Scenes.Register();
        Engine.LoadFirstScene(scene);
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // Runs of spaces count as one separator, so "wait   2" still parses; a blank or all-space
        // line returns here with no output.
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string argument = words.Length > 1 ? words[1] : "";
        float seconds;
        int number = 0;
        switch (words[0])
        {
            case "wait":
                // Parsing uses the invariant culture, so "3.1" means three and a tenth on any
                // machine; text that is not a number breaks out to the "unknown command" message.
                if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) break;
                Engine.Run(seconds);
                return;
            case "click":
                // The number is optional and stays 0 when absent; only a present but non-integer
                // third word is rejected. For example "click Score 50" hands 50 to the button's
                // action.
                if (words.Length > 2 && !int.TryParse(words[2], out number)) break;
                Click(argument, number);
                return;
            case "key":
                // Escape is the only key this host can press; any other key name falls through to
                // "unknown command".
                if (argument != "Escape") break;
                Engine.PressKey(KeyCode.Escape);
                Engine.Frame();
                return;
            case "swipe":
                Swipe(argument);
                return;
            case "show":
                Engine.Frame();
                Console.WriteLine("scene " + Application.loadedLevelName);
                foreach (GameObject go in GameObject.FindObjectsOfType<GameObject>())
                {
                    // Only root objects start a walk, because Show prints each child under its
                    // parent.
                    if (go.transform.parent == null) Show(go.transform, "");
                }
                return;
        }
        // Reached both by an unrecognised first word and by any case above that breaks on a bad
        // argument.
        Console.WriteLine("unknown command: " + line);
    }

    static void Click(string name, int number)
    {
        // This frame also lets a scene requested by the previous command be built, which clears
        // and refills Scenes.buttons, so the lookup below sees the new scene's buttons.
        Engine.Frame();
        List<KeyValuePair<GameObject, Action<int>>> presses;
        if (!Scenes.buttons.TryGetValue(name, out presses))
        {
            Console.WriteLine("unknown button: " + name);
            return;
        }
        // One name can belong to several objects, such as "MainMenu" on four screens; the first
        // one, in the order registered, that is active in the hierarchy gets the press. If none
        // is, Find returns the default pair, whose Key is null.
        KeyValuePair<GameObject, Action<int>> press = presses.Find(p => p.Key.activeInHierarchy);
        if (press.Key == null)
        {
            Console.WriteLine("button " + name + " is on a hidden screen and can't be pressed");
        }
        else
        {
            press.Value(number);
        }
        Engine.Frame();
    }

    // A touch that begins, then ends a long way off in that direction.
    static void Swipe(string direction)
    {
        // Both ends lie 400 units apart along one axis from the centre point; "left", for example,
        // goes from (500, 500) to (100, 500), and "up" raises y.
        var start = new Vector2(500f, 500f);
        Vector2 end;
        switch (direction)
        {
            case "left": end = new Vector2(100f, 500f); break;
            case "right": end = new Vector2(900f, 500f); break;
            case "up": end = new Vector2(500f, 900f); break;
            case "down": end = new Vector2(500f, 100f); break;
            default:
                Console.WriteLine("unknown direction: " + direction);
                return;
        }
        var touch = new Touch();
        touch.position = start;
        touch.phase = TouchPhase.Began;
        // The touch begins in one frame and ends in the next, so scripts see the two phases in
        // separate frames.
        Engine.SetTouches(touch);
        Engine.Frame();
        touch.position = end;
        touch.phase = TouchPhase.Ended;
        Engine.SetTouches(touch);
        Engine.Frame();
    }

    // The screen a renderer would draw: active objects, each Text's text, each Image's sprite and fill, health.
    static void Show(Transform transform, string indent)
    {
        GameObject go = transform.gameObject;
        // An inactive object is skipped with its whole subtree, so hidden screens and their
        // buttons are not printed.
        if (!go.activeSelf) return;
        string line = indent + go.name;
        var text = go.GetComponent<Text>();
        if (text != null) line += " \"" + text.text + "\"";
        var image = go.GetComponent<Image>();
        // A missing sprite leaves out its name, and the fill always has two decimals, so an image
        // with no sprite and full fill prints "[image, fill 1.00]".
        if (image != null) line += " [image" + (image.sprite == null ? "" : " " + image.sprite.name) + ", fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + "]";
        var enemy = go.GetComponent<Enemy>();
        if (enemy != null) line += " health " + enemy.health + "/" + enemy.maxHealth;
        var wall = go.GetComponent<Wall>();
        if (wall != null) line += " health " + wall.health + "/" + wall.maxHealth;
        Console.WriteLine(line);
        foreach (Transform child in transform)
        {
            Show(child, indent + "  ");
        }
    }
}
