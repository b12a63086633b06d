using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Each test starts the game afresh through the example's scenes, with its own saved-data folder.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid());
        Console.SetOut(output);
        UnityEngine.Random.InitState(7);
        GameHost.Start();
    }

    /// <summary>Closes the program and launches it again on the same saved data.</summary>
    protected void Relaunch()
    {
        GameHost.Start();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(Application.persistentDataPath, true);
    }
}
