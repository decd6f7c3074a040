using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, in a fresh world with its own PlayerPrefs file, and with
/// the game's statics set back to a fresh start.
/// </summary>
static class World
{
    public static void Start()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "busgame-" + Guid.NewGuid() + ".prefs"));
        AllScreens.Next = 0;
        AllScreens.IsFreeRoamExit = false;
        AllScreens.IsDoubleReward = false;
        GameConstants.tutorial = false;
        Restart();
    }

    /// <summary>Starts the game again on the same saved data.</summary>
    public static void Restart()
    {
        Scenes.Start();
        Run(0.1f);
    }

    /// <summary>Runs the game; a script that threw during a frame fails the test.</summary>
    public static void Run(float seconds)
    {
        EngineHost.Run(seconds);
        Assert.Empty(EngineHost.Errors);
    }

    public static AllScreens Menu { get { return AllScreens.AllScreenRef; } }

    public static GameplayManager Game { get { return GameplayManager.GamePlayRef; } }

    public static GameObject Find(string name) { return EngineHost.Find(name); }

    public static bool Shown(string name) { return EngineHost.Find(name) != null; }

    /// <summary>Picks the level from the menu as a player does and plays it with that bus.</summary>
    public static GameplayManager Play(int level, int bus = 0)
    {
        AllScreens.SelectedLevelNo = level;
        AllScreens.Selected_Vno = bus;
        Menu.play();
        Run(2.2f);
        return Game;
    }

    /// <summary>Loads a level as the game's Retry does, from wherever the game is.</summary>
    public static GameplayManager Load(int level)
    {
        AllScreens.SelectedLevelNo = level;
        Menu.SetLevel();
        Run(0.1f);
        return Game;
    }

    public static GameObject Bus { get { return Game.InstantiatedVehicle; } }

    /// <summary>Drives the bus (puts it) at a route point's place and lets a frame pass.</summary>
    public static void DriveTo(Vector3 position)
    {
        Bus.transform.position = position;
        Run(0.02f);
    }

    public static Vector3 Point(int index) { return new Vector3(0, 0, Scenes.PointSpacing * (index + 1)); }
}
