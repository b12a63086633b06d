/*
 * Checks starting a run from the HUD, and the end screen after losing one. Starting swaps the
 * arrow and start collider for the joystick. A loss saves play counts and push tags, and the end
 * screen shows the run's photo and slides its widgets into place. Restart returns to waiting with
 * the starting lives on floor 0.
 */
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
    [Fact]
    public void TappingStartBeginsTheRun()
    {
        // Show lists each HUD child as a line of text and marks hidden ones with "(hidden)".
        Assert.Contains("Arrow\n", GameHost.Show("HUD"));
        StartRun();
        Assert.Equal(GameController.GameState.Playing, GameController.instance.gState);
        string hud = GameHost.Show("HUD");
        Assert.Contains("Joystick\n", hud);
        Assert.Contains("Arrow (hidden)", hud);
        Assert.Contains("StartCollider (hidden)", hud);
    }

    [Fact]
    public void ALostRunShowsTheEndScreenAndRestartBeginsANewOne()
    {
        StartRun();
        // Climbing first gives a best score of 1, which the best-score widget shows.
        ClimbToNextFloor();
        PlaceSpikes(Floor.rowCubes[Robot.currentCube.posX, 1]);
        GameHost.Swipe("up");
        Assert.Equal(GameController.GameState.Finished, GameController.instance.gState);
        Assert.Equal(1, PlayerPrefs.GetInt("PlaysTotalCount"));
        Assert.Equal("1", OneSignal.tags["TotalPlaysCount"]);
        Assert.Equal(VariablesGlobales.playsCount.ToString(), OneSignal.tags["LastSessionPlayTimes"]);

        // One second after the loss, the first widget is in place but the second is not. The
        // second arrives by 2.5 seconds, when the options panel sits at its y of -285.
        GameHost.Wait(1);
        FinishController finish = FinishController.instance;
        Assert.Same(PhotoCamera.instance.lastPhoto, finish.picTex.mainTexture);
        Assert.Equal(finish.widgetPositions[0].widgetPosition, finish.widgets[0].transform.localPosition);
        Assert.Equal("1", ((BestScoreWidget)finish.widgets[0]).scoreLabel.text);
        Assert.NotEqual(finish.widgetPositions[1].widgetPosition, finish.widgets[1].transform.localPosition);
        GameHost.Wait(1.5f);
        Assert.IsType<VideoWidget>(finish.widgets[1]);
        Assert.Equal(finish.widgetPositions[1].widgetPosition, finish.widgets[1].transform.localPosition);
        Assert.Equal(-285, finish.options.transform.localPosition.y);

        // Restart first moves the options panel to -800. After a further 0.6 seconds the game is
        // waiting to start again, with the starting lives and the robot back on floor 0.
        GameHost.Tap("FinishController", "OnRestart");
        GameHost.Wait(0.5f);
        Assert.Equal(-800, finish.options.transform.localPosition.y);
        GameHost.Wait(0.6f);
        Assert.Equal(GameController.GameState.WaitingToStart, GameController.instance.gState);
        Assert.Equal(GameController.instance.startLifes, LifeController.instance.currentLifes);
        Assert.Equal(0, Robot.currentHeight);
        Assert.Contains("StartCollider\n", GameHost.Show("HUD"));
    }
}
