using System;
using UnityEngine;

/// <summary>
/// Starts the game at build index 0 and reads a player's commands from standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            Host.Execute(line);
        }
    }
}
