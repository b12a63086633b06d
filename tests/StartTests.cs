/*
 * Checks game startup and whether progress survives a restart, using helpers from GameTest and
 * driving the UI through GameHost. The first test only inspects state right after launch. The
 * second earns coins, changes options, buys and equips items and plays one floor, then relaunches
 * and checks that each change is still there.
 */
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
        // The captured output must hold no error text from the launch.
        Assert.DoesNotContain("Error", output.ToString());
    }

    [Fact]
    public void ASecondLaunchFindsWhatTheFirstSaved()
    {
        EarnCoins(1000);
        GameHost.Tap("Options", "ChangeSoundState");
        GameHost.Tap("Options", "ChangeLanguage");
        GameHost.Tap("HUD", "ShowMenu");
        GameHost.Wait(0.6f);
        GameHost.Tap(InventoryController.instance.invItems[1].gameObject, "SelectItem");
        GameHost.Tap("ShopTab", "OnClick");
        GameHost.Tap("1_marketItem", "OnBuyItem");
        GameHost.Tap("PowerUpsTab", "OnClick");
        GameHost.Tap("Protect_powerUpItem", "OnBuyUpgrade");
        GameHost.Tap("InventoryTab", "OnClick");
        GameHost.Tap(InventoryController.instance.invItems[0].gameObject, "SelectItem");
        GameHost.Tap("HUD", "CloseMenu");
        GameHost.Wait(0.6f);
        StartRun();
        ClimbToNextFloor();

        // Every assertion after this reads state rebuilt by the new launch.
        Relaunch();

        // The shop item and the Protect upgrade together took 300 of the 1000 earned coins, and
        // the label must show the stored amount.
        Assert.Equal(700, VirtualCurrency.instance.currency);
        Assert.Equal("700", VirtualCurrency.instance.currencyLabel.text);
        Assert.False(VariablesGlobales.soundEnabled);
        Assert.Contains("SoundOff\n", GameHost.Show("OptionsWindow"));
        Assert.Equal("flag_es", OptionsController.instance.languageSprite.spriteName);
        Assert.Equal(2, InventoryController.instance.slotsAvailable);
        Assert.True(Robot.GetPieceByID("p1").unlocked);
        Assert.Equal(1, PowerUpsController.instance.GetPowerUpByType(PowerUpsController.PowerUpType.Protect).currentUpgrade);
        Assert.Equal("helmet", Assert.Single(InventoryController.instance.mItems).pieceName);
        Assert.Equal(1, RobotPartsController.instance.currentPiecesCount);
        // A best score of 1 comes from the single floor climbed before the relaunch.
        Assert.Equal(1, ScoreManager.instance.bestScore);
        Assert.Equal("1", HUDController.instance.recordLabel.text);
    }
}
