// The start: does the engine's part for src/'s scripts. It builds the scenes, loads MainMenu and reads
// the player's taps, keys and moves as commands, one a line, running one frame after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Registration must come before the first LoadScene, since every scene, MainMenu included, is
// built from what Scenes.Register hands over.
Scenes.Register();
SceneManager.LoadScene("MainMenu");
// This zero-second wait runs the first frame, so the menu's start-up work is done before any
// command is read.
Host.Wait(0);
string line;
while ((line = Console.ReadLine()) != null)
{
    // Empty entries are dropped, so doubled spaces don't shift the words and a blank line is
    // skipped.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    // Only wait sets this; every other command is followed by a zero-second wait.
    double seconds = 0;
    try
    {
        switch (words[0])
        {
            // Cutting the first five characters off the trimmed line keeps a scene name with
            // spaces whole, where words[1] would hold only its first word.
            case "scene": SceneManager.LoadScene(line.Trim().Substring(5).Trim()); break;
            // Words after the method become int arguments: "tap LevelSelection LevelButtonClicked
            // 4" calls LevelButtonClicked(4).
            case "tap": Tap(words[1], words[2], words.Skip(3).Select(n => (object)int.Parse(n)).ToArray()); break;
            case "key": Host.Press(Enum.Parse<KeyCode>(words[1])); break;
            case "enter": Host.Enter(Find(words[1]), Find(words[2])); break;
            case "exit": Host.Exit(Find(words[1]), Find(words[2])); break;
            // InvariantCulture makes "0.5" parse the same under any locale.
            case "wait": seconds = double.Parse(words[1], CultureInfo.InvariantCulture); break;
            case "pref": PlayerPrefs.SetInt(words[1], int.Parse(words[2])); break;
            case "show": Show(); break;
            default: Console.WriteLine("no command " + words[0]); break;
        }
        Host.Wait(seconds);
    }
    catch (Exception e)
    {
        // Invoke wraps the called method's exception, so the inner message is shown, and the loop
        // goes on.
        Console.WriteLine((e.InnerException ?? e).Message);
    }
}

static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

// What a UI button, event trigger or animation event does.
static void Tap(string name, string method, object[] args)
{
    // The first component that has a public method of that name is called; later ones are not.
    foreach (var script in Find(name).GetComponents<MonoBehaviour>())
        if (script.GetType().GetMethod(method) is { } call)
        {
            call.Invoke(script, args);
            return;
        }
    throw new ArgumentException(name + " has no method " + method);
}

static void Show()
{
    Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", timeScale " + Time.timeScale);
    foreach (var obj in Host.Objects.Where(o => o.activeInHierarchy))
        Console.WriteLine("  " + obj.name + string.Concat(obj.GetComponents<Behaviour>().Select(State)));
    Console.WriteLine("  prefs: " + string.Join(", ", Host.Prefs.Select(p => p.Key + "=" + p.Value)));
}

static string State(Behaviour component) => component switch
{
    Image image => $" [Image alpha {image.color.a}, sprite {image.sprite?.name ?? "none"}, {OnOff(image)}]",
    AudioSource sound => $" [AudioSource {OnOff(sound)}{(sound.isPlaying ? ", playing" : "")}]",
    _ => $" [{component.GetType().Name} {OnOff(component)}]",
};

static string OnOff(Behaviour component) => component.enabled ? "on" : "off";
