using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Each test launches the game afresh through the example's scenes, with its own saved-data folder and
/// a tower without random hazards or items unless the test asks for them.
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
        Scenes.obstacleChance = Scenes.detailChance = Scenes.portalChance = 0;
        GameHost.Start();
    }

    /// <summary>Closes the program and launches it again on the same saved data.</summary>
    protected void Relaunch()
    {
        GameHost.Start();
    }

    protected static RobotController Robot => RobotController.instance;

    protected static FloorCubeInfo Floor => TerrainBuilder.instance.floors[Robot.currentHeight];

    protected static void StartRun()
    {
        GameHost.Tap("GameController", "StartGame");
    }

    /// <summary>Swipes the robot along its row, then up or down its column, to that cube.</summary>
    protected static void Walk(int x, int z)
    {
        for (int i = 0; i < 20 && Robot.currentCube.posX != x; i++) GameHost.Swipe(Robot.currentCube.posX < x ? "right" : "left");
        for (int i = 0; i < 20 && Robot.currentCube.posY != z; i++) GameHost.Swipe(Robot.currentCube.posY < z ? "up" : "down");
    }

    protected static void ClimbToNextFloor()
    {
        Walk(Floor.stairsBase.posX, Floor.stairsBase.posY);
        GameHost.Wait(0.5f);
    }

    /// <summary>Lays a spike trap on a cube as the terrain builder does.</summary>
    protected static TrapBehaviour PlaceSpikes(CubeObjectInfo cube)
    {
        cube.trap = PoolManager.Spawn("spikes", cube.transform.position + Vector3.up * 0.5f).GetComponent<TrapBehaviour>();
        cube.trap.Init(2f, 1f);
        return cube.trap;
    }

    /// <summary>Sets a laser across a row as the terrain builder does, and waits until it is on.</summary>
    protected static LaserTrap_Behaviour PlaceOpenLaser(int row)
    {
        LaserTrap_Behaviour laser = PoolManager.Spawn("laser").GetComponent<LaserTrap_Behaviour>();
        laser.Init(Floor.rowCubes[0, row], Floor.rowCubes[TerrainBuilder.instance.floorWidth - 1, row]);
        Floor.laserTraps.Add(laser);
        for (int i = 0; i < 250 && laser.tState != LaserTrap_Behaviour.TrapState.opened; i++) Host.Frame();
        return laser;
    }

    /// <summary>Gives the player coins as a finished reward video does.</summary>
    protected static void EarnCoins(int amount)
    {
        VirtualCurrency.instance.OnEarn(amount);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(Application.persistentDataPath, true);
        Xunit.Assert.DoesNotContain("Exception", output.ToString());
    }
}
