// The start: loads the scene, then takes a player's typed commands from standard input, one a line.
using System;

var game = new Game();
Console.WriteLine(game.Status());
// Reads until end of input, where ReadLine returns null.
for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
    Console.WriteLine(game.Do(line));
