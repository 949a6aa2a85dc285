using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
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

    /// <summary>The solution of a database puzzle: kind is classic or killer.</summary>
    protected static string Solution(string kind, int id) =>
        JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText("data/solutions.json"))[kind][id.ToString()];

    /// <summary>Types the digits into each cell that is not a given and does not hold them already; returns the last screen.</summary>
    protected string Fill(string digits, string current = null)
    {
        var screen = "";
        for (int i = 0; i < 81; i++)
        {
            if (SodokuModel.Model.QuestionNumMat[i / 9, i % 9] != 0 || current?[i] == digits[i]) continue;
            Host.Run($"select {i / 9} {i % 9}");
            screen = Host.Run("input " + digits[i]);
        }
        return screen;
    }

    public void Dispose()
    {
        if (!Host.HasQuit) Host.Run("quit");
        Directory.Delete(DataFolder, true);
    }
}
