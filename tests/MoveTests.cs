/*
 * Checks robot movement. Swipes step one cube, touches held too long or moved too little are
 * ignored, and climbing stairs scores floors while only three floors stay built. Portals move the
 * robot to their pair, and pickups go to the power-up bar or into a free inventory slot. Moves use
 * GameHost.Swipe and the Walk helper, which swipes along the row first and then along the column.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MoveTests : GameTest
{
    [Fact]
    public void SwipesStepTheRobotOneCubeAndStepsOffTheFloorAreIgnored()
    {
        // A swipe before StartRun leaves the robot on row 0.
        GameHost.Swipe("up");
        Assert.Equal(0, Robot.currentCube.posY);
        StartRun();
        int x = Robot.currentCube.posX;
        GameHost.Swipe("up");
        GameHost.Swipe("right");
        Assert.Equal(new Vector2(x + 1, 1), new Vector2(Robot.currentCube.posX, Robot.currentCube.posY));
        // The robot stands half a unit above the centre of the cube it is on.
        Assert.Equal(Floor.rowCubes[x + 1, 1].transform.position + Vector3.up * 0.5f, Robot.transform.position);
        GameHost.Swipe("down");
        GameHost.Swipe("down");
        Assert.Equal(0, Robot.currentCube.posY);
        // From the last column of row 0, a further right swipe would leave the floor and is
        // ignored.
        Walk(TerrainBuilder.instance.floorWidth - 1, 0);
        GameHost.Swipe("right");
        Assert.Equal(TerrainBuilder.instance.floorWidth - 1, Robot.currentCube.posX);
    }

    [Fact]
    public void ATouchHeldPastTheSwipeTimeOrTooShortIsNoSwipe()
    {
        StartRun();
        // Both touches start at (500, 500). One is held 2.1 seconds and then ends 300 pixels up;
        // the other ends after 0.1 seconds only 5 pixels up. Neither one moves the robot.
        foreach (Vector2 end in new[] { new Vector2(500, 800), new Vector2(500, 505) })
        {
            Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(500, 500) });
            Host.Frame();
            Input.SetTouches(new Touch { phase = TouchPhase.Stationary, position = new Vector2(500, 500) });
            GameHost.Wait(end.y > 600 ? 2.1f : 0.1f);
            Input.SetTouches(new Touch { phase = TouchPhase.Ended, position = end });
            Host.Frame();
            // Clearing the touches and running one more frame ends each gesture before the next
            // one starts.
            Input.SetTouches();
            Host.Frame();
        }
        Assert.Equal(0, Robot.currentCube.posY);
    }

    [Fact]
    public void ClimbingScoresFloorsShowsTheRecordOnceAndKeepsOneFloorAbove()
    {
        StartRun();
        ClimbToNextFloor();
        TerrainBuilder terrain = TerrainBuilder.instance;
        Assert.Equal(1, Robot.currentHeight);
        // A climb lands the robot on the next floor's down-stairs cube.
        Assert.Same(terrain.floors[1].downStairs, Robot.currentCube);
        Assert.Equal("1", HUDController.instance.distanceLabel.text);
        Assert.Equal("1", HUDController.instance.newRecordLabel.text);
        Assert.True(HUDController.instance.newRecordWindowAnimation.target.isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("bestScore"));
        // After one climb three floors exist, 0 to 2, and the wall of floor 0 is switched off.
        Assert.Equal(3, terrain.floors.Count);
        Assert.False(terrain.floors[0].floorwall.enabled);

        // The 2-second wait comes before the next climbs. Those climbs raise the record label to
        // 3, while the new-record label keeps its 1.
        GameHost.Wait(2);
        ClimbToNextFloor();
        ClimbToNextFloor();
        Assert.Equal("3", HUDController.instance.recordLabel.text);
        Assert.Equal("1", HUDController.instance.newRecordLabel.text);
        Assert.False(terrain.floors[2].floorwall.enabled);
        Assert.True(terrain.floors[2].laserTraps.TrueForAll(l => l.silent));
        // Each floor has 5 * 6 + 2 = 32 cubes, so 96 cube objects means that only three floors of
        // cubes exist even after reaching floor 3.
        Assert.Equal(3 * (5 * 6 + 2), Object.FindObjectsOfType<CubeObjectInfo>().Length);
        Assert.Contains(Object.FindObjectsOfType<SpriteRenderer>(), s => s.name == "nube_1");
    }

    [Fact]
    public void APortalSendsTheRobotToTheOtherPortal()
    {
        Scenes.portalChance = 1;
        Relaunch();
        StartRun();
        // With portalChance 1, the first floor has exactly two portal cubes, one of them on row 1.
        CubeObjectInfo[] portals = Floor.rowCubes.Cast<CubeObjectInfo>().Where(c => c.cubeType == TerrainBuilder.CubeTypes.portal).ToArray();
        Assert.Equal(2, portals.Length);
        CubeObjectInfo entry = portals.First(p => p.posY == 1);
        // The robot walks along row 0 to just below the entry portal and steps up onto it, then
        // ends on the other portal.
        Walk(entry.posX, 0);
        GameHost.Swipe("up");
        Assert.Same(portals.First(p => p != entry), Robot.currentCube);
    }

    [Fact]
    public void APickupGoesToTheBarAndAPieceToTheInventoryUntilNoSlotIsFree()
    {
        // detailChance 1 puts power-ups and pieces on row 1, but only once Relaunch builds the
        // tower again.
        Scenes.detailChance = 1;
        Relaunch();
        StartRun();
        CubeObjectInfo[] row = Enumerable.Range(0, TerrainBuilder.instance.floorWidth).Select(i => Floor.rowCubes[i, 1]).ToArray();
        CubeObjectInfo pickup = row.First(c => c.powerUp != null);
        PowerUpsController.PowerUpType type = pickup.powerUp.powerUpType;
        Walk(pickup.posX, 0);
        GameHost.Swipe("up");
        // Stepping back off shows that the pickup has left its cube and went to the bar with a
        // count of 1.
        GameHost.Swipe("down");
        Assert.Null(pickup.powerUp);
        PowerUpInGameItem barItem = Assert.Single(PowerUpsInGame.instance.powerUps);
        Assert.Equal(type, barItem.powerupType);
        Assert.Equal("1", barItem.amountLabel.text);

        CubeObjectInfo[] pieces = row.Where(c => c.piece != null).ToArray();
        // Two pieces with different names are needed. The first takes the only free slot, and the
        // second must stay on its cube.
        string taken = pieces[0].pieceName;
        CubeObjectInfo other = pieces.First(c => c.pieceName != taken);
        Walk(pieces[0].posX, 0);
        GameHost.Swipe("up");
        Assert.Equal(taken, Assert.Single(InventoryController.instance.mItems).pieceName);
        // Once a piece is taken, no cube on any floor still holds a piece of that name.
        Assert.DoesNotContain(TerrainBuilder.instance.floors.SelectMany(f => f.rowCubes.Cast<CubeObjectInfo>()), c => c.pieceName == taken);

        // The robot is already on row 1, so Walk moves along that row onto the other piece, which
        // stays in place because no slot is free.
        Walk(other.posX, 1);
        Assert.Single(InventoryController.instance.mItems);
        Assert.NotNull(other.piece);
    }
}
