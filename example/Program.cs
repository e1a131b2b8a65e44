using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the host's part for the game's scripts. It builds the named scene (0.MainMenu
/// when none is named) and runs one frame per line of standard input. A line holds key names
/// (KeyCode), axes as Name=value (an underscore stands for a space, as in Mouse_X=90), clicks as
/// click:ButtonName and a repeat count as x30. After each line it prints what the screen shows.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Start(args.Length > 0 ? args[0] : "0.MainMenu");
        Engine.Frame(); // the scene's first frame runs before the player can act, as on screen
        string line;
        while ((line = Console.ReadLine()) != null && !Application.quitRequested)
        {
            var keys = new List<KeyCode>();
            var axes = new Dictionary<string, float>();
            int frames = 1;
            foreach (string token in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                KeyCode key;
                if (token.StartsWith("click:"))
                {
                    if (!Engine.Click(token.Substring(6))) Console.WriteLine("(no button " + token.Substring(6) + " to click)");
                }
                else if (token.Contains('='))
                    axes[token.Split('=')[0].Replace('_', ' ')] = float.Parse(token.Split('=')[1], CultureInfo.InvariantCulture);
                else if (token.Length > 1 && token[0] == 'x' && int.TryParse(token.Substring(1), out frames)) { }
                else if (Enum.TryParse(token, out key)) keys.Add(key);
                else Console.WriteLine("(unknown input " + token + ")");
            }
            Input.Hold(keys);
            for (int i = 0; i < frames; i++)
            {
                foreach (var axis in axes) Input.SetAxis(axis.Key, axis.Value);
                Engine.Frame();
            }
            Console.WriteLine(Screen());
        }
        if (Application.quitRequested) Console.WriteLine("Quit.");
    }

    /// <summary>One line of what the screen shows.</summary>
    public static string Screen()
    {
        string shown = "[" + Engine.ActiveScene + "]";
        GameObject player = GameObject.Find("Player");
        if (player)
        {
            EnergyManipulation hands = player.GetComponent<EnergyManipulation>();
            shown += " player " + player.transform.position + " facing " + Math.Round(player.transform.eulerAngles.y)
                + " layer " + player.layer + " holding " + (hands.hasEnergy && hands.heldEnergy ? hands.heldEnergy.tag : "nothing");
        }
        foreach (string label in new[] { "Tooltips", "Hint" })
        {
            GameObject text = GameObject.Find(label);
            if (text && text.GetComponent<Text>().text != "") shown += " | " + label + ": " + text.GetComponent<Text>().text;
        }
        // The menu's screens: each shown canvas (and the tutorial's page) with its clickable buttons and their labels.
        foreach (string panel in new[] { "MainMenu", "QuitMenu", "OptionsMenu", "HowToPlay" })
        {
            GameObject go = GameObject.Find(panel);
            Canvas canvas = go ? go.GetComponent<Canvas>() : null;
            if (!go || canvas && !canvas.enabled) continue;
            Image page = go.GetComponent<Image>();
            shown += " | " + panel + (page && page.sprite ? " (" + page.sprite.name + ")" : "") + ":";
            foreach (Button button in go.GetComponentsInChildren<Button>())
            {
                string label = button.GetComponentInChildren<Text>().text;
                if (button.enabled && button.GetComponentInParent<Canvas>() == canvas)
                    shown += " " + button.name + (label != "" && label != button.name ? "=" + label : "");
            }
        }
        if (Engine.Exceptions > 0) shown += " | script errors: " + Engine.Exceptions;
        return shown;
    }
}
