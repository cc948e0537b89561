// The host: starts the game at scene 0 and plays it from one command a line (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Scenes.Start resets the engine and asks for scene 0. This first frame carries out that load, so
// Show prints the logo scene before any command is read.
Scenes.Start();
Engine.Frame();
Show();
for (string line; (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    try
    {
        // Every command but wait runs the game for 0.1 s, which is one frame at Frame's default
        // step.
        var seconds = 0.1;
        switch (words[0])
        {
            case "load":
                // A scene name may hold spaces, as "Play Time 1" does, so the words are joined
                // back together. A number is taken as a build index: "load 2" loads "Difficulty".
                var scene = string.Join(' ', words.Skip(1));
                if (int.TryParse(scene, out var index))
                    SceneManager.LoadScene(index);
                else
                    SceneManager.LoadScene(scene);
                break;
            case "set": PlayerPrefs.SetInt(words[1], int.Parse(words[2])); break;
            case "press": Scenes.Press(words[1], words.Skip(2).Select(int.Parse).ToArray()); break;
            case "tap": Scenes.Tap(int.Parse(words[1])); break;
            // A click is a tap with no touches, which is how the mouse is modelled.
            case "click": Scenes.Tap(int.Parse(words[1]), 0); break;
            case "key": Engine.KeyDown(Enum.Parse<KeyCode>(words[1])); break;
            case "wait": seconds = double.Parse(words[1]); break;
            // continue skips the frames and Show, so an unknown command doesn't advance time.
            default: Console.WriteLine("unknown command: " + words[0]); continue;
        }
        // Rounded to 4 places, as Frame rounds Engine.time, so the two compare exactly.
        var end = Math.Round(Engine.time + seconds, 4);
        // The do-while always runs at least one frame, so "wait 0" still steps once. Frames then
        // continue past end while a scene load is pending.
        do Engine.Frame(); while (Engine.time < end || Engine.loading);
        Show();
    }
    catch (Exception e)
    {
        // A missing word, a non-number, an unknown key or an unknown method is reported here. Time
        // does not advance, and the loop goes on with the next line.
        Console.WriteLine(line + ": " + e.Message);
    }
}

// The scene's name, and what each active object shows.
static void Show()
{
    Console.WriteLine("[" + Engine.scene + "] " + Engine.time + " s");
    // Kept objects such as Muzika are listed too. An object with none of these components prints
    // nothing.
    foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
    {
        var shows = new List<string>();
        if (o.GetComponent<Text>() is { } text) shows.Add("\"" + text.text + "\" size " + text.fontSize);
        if (o.GetComponent<Image>() is { } image) shows.Add("sprite " + (image.sprite?.name ?? "none"));
        if (o.GetComponent<Slider>() is { } slider) shows.Add("slider " + slider.value);
        if (o.GetComponent<Button>() is { } button) shows.Add("interactable " + button.interactable);
        if (o.GetComponent<Kartice>() is { } card) shows.Add("value " + card.cardValue + " state " + card.state + " x " + o.transform.position.x);
        if (shows.Count > 0)
            Console.WriteLine("  " + o.name + ": " + string.Join(", ", shows));
    }
}
