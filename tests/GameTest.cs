using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// the engine stand-in is one player: tests take turns
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a new player with its own PlayerPrefs file, and drives the game as
/// example/ does: its scenes, its commands, frames of 1/30 s.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly string prefsPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    private readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefsPath);
        EngineHost.Reset();
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefsPath);
    }

    protected static GameManager Game => GameManager.singleton;

    protected static GameSceneController UI => GameSceneController.singleton;

    /// <summary>The program's start, then the splash scene until the main menu.</summary>
    protected static void Launch()
    {
        Program.Start();
        Wait(10);
    }

    /// <summary>Launches and plays, through the tutorial on the first game; power-ups are left out unless asked for.</summary>
    protected static void Play(bool powerUps = false)
    {
        Launch();
        Game.enablePowerUps = powerUps;
        Program.Run("press Play");
        Program.Run("press GotIt");
    }

    protected static void Wait(float seconds) => Program.Run("wait " + seconds.ToString(CultureInfo.InvariantCulture));

    /// <summary>Steps frames until the condition holds, for at most the given seconds.</summary>
    protected static bool WaitFor(Func<bool> condition, float seconds = 30)
    {
        for (int frame = 0; frame < seconds / Scenes.FrameTime && !condition(); frame++)
        {
            EngineHost.Step(Scenes.FrameTime);
        }
        return condition();
    }

    protected string Look()
    {
        int start = output.GetStringBuilder().Length;
        Program.Run("look");
        return output.ToString().Substring(start);
    }

    protected static List<T> Active<T>() where T : ClickableObject => UnityEngine.Object.FindObjectsOfType<T>().Where(o => o.canBeClicked).ToList();

    protected static void ClickOn(Component target)
    {
        Vector3 screen = Camera.main.WorldToScreenPoint(target.transform.position);
        Program.Run(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", screen.x, screen.y));
    }

    /// <summary>Clicks the first active T that no other clickable object hides, and returns it.</summary>
    protected static T ClickFirst<T>() where T : ClickableObject
    {
        T target = null;
        Assert.True(WaitFor(() => (target = Active<T>().FirstOrDefault(candidate => Physics.Raycast(
            Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(candidate.transform.position)),
            out RaycastHit hit, Game.maxDistanceToRaycast, Game.destroyableObjectLayerMask) && hit.transform == candidate.transform)) != null, 5));
        ClickOn(target);
        return target;
    }

    protected static bool Shown(CustomUIPanel panel) => UI.currentPanel == panel && panel.panelContainer.gameObject.activeSelf;
}
