using System;
using UnityEngine;

// The console program that plays the game: the engine's part as host, one typed line at a time,
// until the game quits or standard input ends.
Player player = new Player(Console.Out);
player.Boot();
string line;
while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
{
    player.Type(line);
}
