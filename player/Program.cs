// Host example: starts the game's first scene as a phone would, then runs frames and reads one
// command a line from standard input until it ends.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        string scene = "LoadingScene";
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--scene") scene = args[i + 1];
        }
        bool quit = false;
        Application.Quitting += () => quit = true;
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Engine.Run(1f);
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            if (!Host.Execute(line)) Console.WriteLine("unknown command: " + line);
        }
        Engine.SendToAll("OnApplicationQuit");
        return 0;
    }
}
