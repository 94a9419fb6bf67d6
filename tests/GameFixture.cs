using System;
using System.IO;
using Xunit;

/// <summary>
/// Unity starts the game once per process, so every test shares one loaded game.
/// </summary>
public class GameFixture
{
    public GameFixture()
    {
        string dir = Path.Combine(Path.GetTempPath(), "puzzlebox-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dir);
        ConfigManager.Load();
    }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture> { }
