using System;
using UnityEngine;

// The host's part: builds the scenes, loads the title menu and plays the commands read from standard input.
Scenes.Register();
Host.Load("menu");
Console.Write(Play.Screen());
string line;
while (!Host.quit && (line = Console.ReadLine()) != null)
{
    try { Play.Run(line); }
    catch (Exception e) when (e is FormatException || e is ArgumentException) { Console.WriteLine("? " + e.Message); continue; }
    Console.Write(Play.Screen());
}
