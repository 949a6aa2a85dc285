using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Each test plays through the host with its own saved-data folder and fixed-length frames.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataFolder = Path.Combine(Path.GetTempPath(), "killer-sudoku-tests", Guid.NewGuid().ToString("N"));
    protected GameHost Host;

    protected GameTest()
    {
        Application.persistentDataPath = DataFolder;
        Application.systemLanguage = SystemLanguage.English;
        Host = new GameHost(0.05f);
    }

    /// <summary>A new run of the game on the same saved data.</summary>
    protected void Restart() => Host = new GameHost(0.05f);

    public void Dispose()
    {
        if (!Host.HasQuit) Host.Run("quit");
        Directory.Delete(DataFolder, true);
    }
}
