using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example as a player would: typed commands in, what the game printed out.
public abstract class Play
{
    protected readonly Game game = new Game();

    protected string Type(params string[] lines)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string line in lines) output.WriteLine(game.Do(line));
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected string Match(string p1, string p2) => Type("click PlayerSelect", "click Char_Select " + p1, "click P1_Done_selecting",
        "click Char_Select " + p2, "click P2_Done_selecting", "wait 0.1");

    protected static T Player<T>(int num) => GameObject.Find("p" + num + "_parent").GetComponentInChildren<T>();

    protected static string Last(string output)
    {
        string[] lines = output.TrimEnd().Split('\n');
        return lines[lines.Length - 1];
    }
}
