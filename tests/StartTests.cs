using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void LaunchLoadsTheGameSceneAndKeepsTheLoaderScene()
    {
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(GameObject.Find("SceneLoader"));
        Assert.NotNull(GameObject.Find("OneSignalController"));
        Assert.Equal(GameController.GameState.WaitingToStart, GameController.instance.gState);
        Assert.Contains("StartCollider\n", GameHost.Show("HUD"));
        Assert.DoesNotContain("Error", output.ToString());
    }
}
