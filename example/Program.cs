/*
 * The start: what the player does for a Unity game. It loads "SplashScene", then reads typed
 * commands until input ends or the game quits:
 *   wait S      runs S seconds of frames, 1/30 s each
 *   look        prints the screen: texts, buttons and toggles, objects with a collider
 *   click X Y   a left click at that screen point for one frame
 *   press NAME  presses that button, or flips that toggle
 *   key NAME    holds that key (e.g. Escape) for one frame
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while (!EngineHost.quitRequested && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>Makes the assets, registers the scenes and loads the first one.</summary>
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("SplashScene");
        EngineHost.Step(Scenes.FrameTime);
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string argument = string.Join(" ", words.Skip(1));
        switch (words.FirstOrDefault())
        {
            case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                for (int frame = 0; frame < Math.Round(seconds / Scenes.FrameTime) && !EngineHost.quitRequested; frame++)
                {
                    EngineHost.Step(Scenes.FrameTime);
                }
                break;
            case "look":
                Look();
                break;
            case "click" when words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y):
                EngineHost.Click(new Vector3(x, y));
                EngineHost.Step(Scenes.FrameTime);
                break;
            case "press":
                Press(argument);
                break;
            case "key" when Enum.TryParse(argument, out KeyCode key):
                EngineHost.HoldKey(key);
                EngineHost.Step(Scenes.FrameTime);
                break;
            case null:
                break;
            default:
                Console.WriteLine("unknown command: " + line + " (wait S, look, click X Y, press NAME, key NAME)");
                break;
        }
    }

    private static void Look()
    {
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine($"ui {text.name} \"{text.text}\"");
        }
        foreach (Selectable selectable in UnityEngine.Object.FindObjectsOfType<Selectable>())
        {
            Console.WriteLine($"button {selectable.name} " + (selectable.interactable ? "can press" : "can't press"));
        }
        Camera camera = Camera.main;
        if (camera == null)
        {
            return;
        }
        foreach (Collider collider in UnityEngine.Object.FindObjectsOfType<Collider>())
        {
            Vector3 screen = camera.WorldToScreenPoint(collider.transform.position);
            Console.WriteLine($"object {collider.name} at {Math.Round(screen.x)} {Math.Round(screen.y)}");
        }
    }

    private static void Press(string name)
    {
        Selectable selectable = UnityEngine.Object.FindObjectsOfType<Selectable>().FirstOrDefault(s => s.name == name);
        if (selectable == null)
        {
            Console.WriteLine("no button " + name + " on the screen");
        }
        else if (!selectable.interactable)
        {
            Console.WriteLine("button " + name + " can't be pressed");
        }
        else if (selectable is Toggle toggle)
        {
            toggle.isOn = !toggle.isOn;
        }
        else
        {
            ((Button)selectable).onClick.Invoke();
        }
    }
}
