// The start: plays the engine's part. Builds the scenes, loads the menu and reads commands, one a line:
// call Type.method [argument], down NAME, up NAME, key NAME, wait SECONDS, quit.
// The first argument, if given, is the file that keeps the saved progress (default playerprefs.txt).
using System;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        PlayerPrefs.UseFile(args.Length > 0 ? args[0] : "playerprefs.txt");
        Screen.SetResolution(1920, 1080, true);
        Application.dataPath = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Environment.CurrentDirectory, "screenshot")).FullName;
        Scenes.Register();
        Console.Write(Player.Start());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine("> " + line);
            Console.Write(Player.Run(line));
        }
    }
}
