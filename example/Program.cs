// The start: builds the game's scenes, loads "Start" and runs one command a line from standard input.
using System;

Game.Boot();
string line;
while ((line = Console.ReadLine()) != null)
    Console.Write(Game.Run(line));
