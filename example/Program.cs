// The example's start: loads the game's scene on the engine stand-in and passes the commands typed
// on standard input, one a line, until the input ends or the game quits.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        GameScene scene = GameScene.Load("playerprefs.txt");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected && line.Trim().Length > 0)
                Console.WriteLine("> " + line.Trim());
            scene.Execute(line);
        }
        if (Engine.QuitRequested)
            Console.WriteLine("the game quits");
    }
}
