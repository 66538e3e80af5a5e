// Starts the game: `dotnet run --project host [-- SCENE] [--save DIR]`; reads
// commands from standard input, one a line, until quit, the end of input or the game quits.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string scene = "SceneIntro";
        string save = "save";
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--save" && i + 1 < args.Length) save = args[++i];
            else scene = args[i];
        }
        GameHost.Start(scene, save);
        Engine.Frame();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            string output = GameHost.Run(line);
            if (output.Length > 0) Console.WriteLine(output.TrimEnd('\n'));
        }
        return 0;
    }
}
