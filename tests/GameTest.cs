// Plays the game as its README starts it: the example's scenes and typed commands, from fresh
// player prefs. The engine's state is static, so the tests run one at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    private static readonly string[] Tiles = { "640 260", "480 400", "790 400", "330 540", "640 540", "940 540" };

    private readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Console.SetOut(this.output);
    }

    protected static string[] Lines(string text) => text.Split('\n', StringSplitOptions.RemoveEmptyEntries);

    /// <summary>Starts the game, runs the commands and returns all that was printed.</summary>
    protected string Start(params string[] commands)
    {
        this.output.GetStringBuilder().Clear();
        Host.Start();
        return this.output.ToString() + this.Run(commands);
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Run(params string[] commands)
    {
        this.output.GetStringBuilder().Clear();
        foreach (string command in commands)
        {
            Host.Run(command);
        }

        return this.output.ToString();
    }

    /// <summary>Plays level N, reached from the main menu through the level selection.</summary>
    protected string Level(int n, string turnControl = "accelometer")
    {
        PlayerPrefs.SetInt("HighestLevelAchieved", n);
        PlayerPrefs.SetString("TurnControl", turnControl);
        return this.Start("wait 11", "click 1150 620", "click " + Tiles[n - 1]);
    }
}
