using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Unity starts the game once per process, so every test shares one game, started as the player
/// starts it, from a save of 345 coins at player level 3.
/// </summary>
public class GameFixture
{
    public static readonly string SaveDir = Path.Combine(Path.GetTempPath(), "puzzlebox-tests-" + Guid.NewGuid().ToString("N"));

    public GameFixture()
    {
        Directory.CreateDirectory(SaveDir);
        File.WriteAllText(Path.Combine(SaveDir, "userdata.json"), "{\"coin\":345,\"level\":3,\"exp\":50}");
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveDir);
        Scenes.Register();
        SceneManager.LoadScene("LoadingScene");
        Engine.Run(2f);
        StartScene = Engine.ActiveScene;
        StartGold = Text("MainSceneUI/Header/CoinLabel/UserGold");
        StartLevel = Text("MainSceneUI/Header/LevelBadge/UserLevel");
        StartErrors = string.Join("\n", Engine.Errors);
    }

    /// <summary>What the player saw once the game had started.</summary>
    public static string StartScene, StartGold, StartLevel, StartErrors;

    /// <summary>Closes any dialog and moves to the scene as the game does, with its fade.</summary>
    public static void GoToScene(ElbeLor.GameEngine.Common.SceneType scene)
    {
        ElbeLor.Pandora.Core.UI.DialogManager.Instance.CloseAllDialogs();
        ElbeLor.GameEngine.Common.SceneTransManager.Instance.TransTo(scene);
        Engine.Run(1f);
    }

    public static void OpenLinkDotLevel(int chapter, int level)
    {
        PuzzleManager.currentPuzzle = PuzzleType.LinkDot;
        PuzzleManager.currentChapter = chapter;
        PuzzleManager.currentLevel = level;
        GoToScene(ElbeLor.GameEngine.Common.SceneType.LinkDot);
        Assert.Equal("LinkDot", Engine.ActiveScene);
    }

    /// <summary>Starts the game server stand-in on a free loopback port and points the game at it.</summary>
    public static GameServer StartServer(string seedFile)
    {
        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var server = new GameServer(seedFile);
        server.Start(port);
        Environment.SetEnvironmentVariable("WEB_REQUEST_BASE", "http://127.0.0.1:" + port);
        return server;
    }

    public static void StopServer(GameServer server)
    {
        Environment.SetEnvironmentVariable("WEB_REQUEST_BASE", null);
        server.Stop();
    }

    /// <summary>Starts the game again in a process of its own on this device (same save folder and
    /// settings), types the commands and returns what it printed.</summary>
    public static string Restart(string commands)
    {
        var start = new System.Diagnostics.ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
        using (var player = System.Diagnostics.Process.Start(start))
        {
            player.StandardInput.Write(commands);
            player.StandardInput.Close();
            string output = player.StandardOutput.ReadToEnd();
            player.WaitForExit();
            return output;
        }
    }

    public static void Do(string command)
    {
        Assert.True(Host.Execute(command), command);
    }

    public static GameObject Find(string path)
    {
        GameObject go = Engine.Find(path);
        Assert.True(go != null, "not found: " + path);
        return go;
    }

    public static string Text(string path)
    {
        return Find(path).GetComponent<Text>().text;
    }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture> { }
