/*
 * Base for the tests. Each test instance owns a Game, sends it command lines and reads back the
 * console text they produce. Parallel runs are turned off because the console and the scene's
 * lists are static and shared.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example as a player would: typed commands in, what the game printed out.
public abstract class Play
{
    protected readonly Game game = new Game();

    protected static readonly string[] Combo = { "down J", "up J", "wait 0.15", "down J", "up J", "wait 0.15", "down J", "up J", "wait 0.3" };

    protected string Type(params string[] lines) => Output(() =>
    {
        // Each command's result goes on its own line, so Last returns the result of the final
        // command.
        foreach (string line in lines) Console.WriteLine(game.Do(line));
    });

    protected static string Output(Action act)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            act();
        }
        finally
        {
            // Restoring the console in finally keeps an exception from act from leaving the output
            // redirected.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected string Match(string p1, string p2) => Type("click PlayerSelect", "click Char_Select " + p1, "click P1_Done_selecting",
        "click Char_Select " + p2, "click P2_Done_selecting", "wait 0.1");

    /// <summary>
    /// Finds p1_parent or p2_parent by name and searches from that object down for the first T.
    /// </summary>
    protected static T Player<T>(int num) => GameObject.Find("p" + num + "_parent").GetComponentInChildren<T>();

    protected static string Last(string output)
    {
        // TrimEnd drops the trailing newline, so the last element holds text rather than an empty
        // string.
        string[] lines = output.TrimEnd().Split('\n');
        return lines[lines.Length - 1];
    }
}
