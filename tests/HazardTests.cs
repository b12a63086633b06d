/*
 * Checks how traps hurt the robot. Spikes wear down and then remove a worn piece before they end
 * the run, and a closed spike trap is harmless until it opens. Laser hits take a heart each, with
 * the shield in play, and a turret's shot ends the run. Traps are placed with the GameTest
 * helpers, except in the turret test, which raises the obstacle chance and relaunches so the
 * terrain builder places turrets itself.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HazardTests : GameTest
{
    [Fact]
    public void SpikesWearDownAPieceThenTakeItThenEndTheRun()
    {
        // The inventory is saved before Relaunch, so the robot starts wearing piece p2, which the
        // chest check below finds.
        PlayerPrefs.SetString("inventory", "p2.1");
        Relaunch();
        StartRun();
        int x = Robot.currentCube.posX;
        // Spikes on rows 1 to 3 make every upward swipe land on a trap. The first hit leaves the
        // chest at 1 armor, the second removes the piece, and the third ends the run.
        for (int row = 1; row <= 3; row++) PlaceSpikes(Floor.rowCubes[x, row]);
        GameHost.Swipe("up");
        RobotPieceBehaviour chest = Assert.Single(RobotPartsController.instance.pieces, p => !p.pieceConfig.initRobotPart);
        Assert.Equal(1, chest.currentArmor);
        Assert.True(Robot.damaged);
        GameHost.Swipe("up");
        Assert.Equal(0, RobotPartsController.instance.currentPiecesCount);
        Assert.False(chest.gameObject.activeSelf);
        Assert.Equal(GameController.GameState.Playing, GameController.instance.gState);
        GameHost.Swipe("up");
        Assert.Equal(GameController.GameState.Finished, GameController.instance.gState);
        Assert.Contains(Object.FindObjectsOfType<ParticleSystem>(), p => p.name == "blood");
    }

    [Fact]
    public void AClosedSpikeTrapDoesNothingUntilItOpens()
    {
        StartRun();
        TrapBehaviour trap = PlaceSpikes(Floor.rowCubes[Robot.currentCube.posX, 1]);
        // After 2.1 seconds the trap is still closed, so stepping onto it keeps the run going. The
        // run ends within the next 2 seconds, once the trap opens under the robot.
        GameHost.Wait(2.1f);
        Assert.Equal(TrapBehaviour.TrapState.closed, trap.tState);
        GameHost.Swipe("up");
        Assert.Equal(GameController.GameState.Playing, GameController.instance.gState);
        GameHost.Wait(2);
        Assert.Equal(GameController.GameState.Finished, GameController.instance.gState);
    }

    [Fact]
    public void ALaserCostsAHeartAndTheRunUnlessTheShieldTakesIt()
    {
        StartRun();
        // The shield is used before the laser is placed. Over three laser hits, lives go from 3 to
        // 2, 1 and 0; the shield is no longer in use after the second hit, and the third hit ends
        // the run.
        PowerUpsInGame.instance.AddPowerUp(PowerUpsController.PowerUpType.Protect, true);
        GameHost.Tap(PowerUpsInGame.instance.powerUps[0].gameObject, "OnPowerUpClick");
        Assert.Equal(3, LifeController.instance.currentLifes);
        PlaceOpenLaser(1);
        GameHost.Swipe("up");
        Assert.Equal(2, LifeController.instance.currentLifes);
        Assert.Equal(GameController.GameState.Playing, GameController.instance.gState);

        // Stepping down and back up crosses the laser row again, which gives the next hit.
        GameHost.Swipe("down");
        GameHost.Swipe("up");
        Assert.Equal(1, LifeController.instance.currentLifes);
        Assert.Null(PowerUpsController.instance.powerUpInUse);
        GameHost.Swipe("down");
        GameHost.Swipe("up");
        Assert.Equal(0, LifeController.instance.currentLifes);
        Assert.Equal(GameController.GameState.Finished, GameController.instance.gState);
        Assert.Equal("Laser", OneSignal.tags["LastGameLostReason"]);
    }

    [Fact]
    public void ATurretOnTheRobotsFloorRisesAndItsShotEndsTheRun()
    {
        // The obstacle chance only affects the tower built at launch, so Relaunch must follow it.
        Scenes.obstacleChance = 1;
        Relaunch();
        StartRun();
        // The loop waits at most 30 half-second steps, 15 seconds in all, and stops as soon as the
        // run ends.
        for (int i = 0; i < 30 && GameController.instance.gState == GameController.GameState.Playing; i++) GameHost.Wait(0.5f);
        Assert.Equal(GameController.GameState.Finished, GameController.instance.gState);
        Assert.Equal("Projectile", OneSignal.tags["LastGameLostReason"]);
        // Only turrets on the robot's floor leave the hide state; those on floor 1 stay hidden.
        Assert.Contains(TerrainBuilder.instance.floors[0].robots, r => r.e_state != RobotEnemieBehaviour.EnemieState.hide);
        Assert.True(TerrainBuilder.instance.floors[1].robots.All(r => r.e_state == RobotEnemieBehaviour.EnemieState.hide));
    }
}
