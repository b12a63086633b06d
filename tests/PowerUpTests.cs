/*
 * Checks power-ups during a run: stacking and using the jetpack, using a power-up while the
 * previous one winds down, a shield with a finish delay, clearing the bar when a new run starts,
 * and buying an upgrade in the menu. AddPowerUp puts power-ups straight into the bar, and tapping
 * a bar item uses one of them, so no pickup is needed.
 */
using UnityEngine;
using Xunit;

public class PowerUpTests : GameTest
{
    [Fact]
    public void TheJetpackShowsForItsSecondsAndTheBarCountsUsesDown()
    {
        StartRun();
        // Two adds of the same type stack into one bar item with a count of 2.
        PowerUpsInGame.instance.AddPowerUp(PowerUpsController.PowerUpType.Jetpack, true);
        PowerUpsInGame.instance.AddPowerUp(PowerUpsController.PowerUpType.Jetpack, true);
        PowerUpInGameItem item = Assert.Single(PowerUpsInGame.instance.powerUps);
        Assert.Equal("2", item.amountLabel.text);
        Assert.Equal("jetpack_icon", item.powerupIcon.spriteName);

        GameHost.Tap(item.gameObject, "OnPowerUpClick");
        Assert.Equal("1", item.amountLabel.text);
        Assert.True(Robot.jetpack.activeSelf);
        Assert.True(PowerUpsController.instance.usingJetpack);
        // The jetpack is still shown 5 seconds after use and gone 0.6 seconds later.
        GameHost.Wait(5);
        Assert.True(Robot.jetpack.activeSelf);
        GameHost.Wait(0.6f);
        Assert.False(Robot.jetpack.activeSelf);

        // Using the last one removes the item from the bar and deactivates its object.
        GameHost.Tap(item.gameObject, "OnPowerUpClick");
        Assert.Empty(PowerUpsInGame.instance.powerUps);
        Assert.False(item.gameObject.activeSelf);
    }

    [Fact]
    public void APowerUpUsedWhileTheLastOneWindsDownStaysInUse()
    {
        StartRun();
        // The two jetpacks stack at index 0 and the shield comes after them.
        PowerUpsInGame.instance.AddPowerUp(PowerUpsController.PowerUpType.Jetpack, true);
        PowerUpsInGame.instance.AddPowerUp(PowerUpsController.PowerUpType.Jetpack, true);
        PowerUpsInGame.instance.AddPowerUp(PowerUpsController.PowerUpType.Protect, true);
        GameHost.Tap(PowerUpsInGame.instance.powerUps[0].gameObject, "OnPowerUpClick");
        GameHost.Wait(1);
        // The second jetpack is used 1 second into the first, and the jetpack is still shown 0.6
        // seconds later.
        GameHost.Tap(PowerUpsInGame.instance.powerUps[0].gameObject, "OnPowerUpClick");
        GameHost.Wait(0.6f);
        Assert.True(Robot.jetpack.activeSelf);

        // With both jetpacks used, index 0 is now the shield. The jetpack is gone 0.6 seconds
        // later, and the laser hit then costs one heart while the run goes on.
        GameHost.Tap(PowerUpsInGame.instance.powerUps[0].gameObject, "OnPowerUpClick");
        GameHost.Wait(0.6f);
        Assert.False(Robot.jetpack.activeSelf);
        PlaceOpenLaser(1);
        GameHost.Swipe("up");
        Assert.Equal(2, LifeController.instance.currentLifes);
        Assert.Equal(GameController.GameState.Playing, GameController.instance.gState);
    }

    [Fact]
    public void AShieldWithAFinishDelayRecyclesOnlyItsOwnObjectAndStopsProtectingAtOnce()
    {
        PowerUpConfig shield = PowerUpsController.instance.GetPowerUpByType(PowerUpsController.PowerUpType.Protect);
        // The delay is set on the config before the run, so both uses below get it.
        shield.finishDelayTime = 0.5f;
        StartRun();
        PowerUpsInGame.instance.AddPowerUp(PowerUpsController.PowerUpType.Protect, true);
        PowerUpsInGame.instance.AddPowerUp(PowerUpsController.PowerUpType.Protect, true);
        GameHost.Tap(PowerUpsInGame.instance.powerUps[0].gameObject, "OnPowerUpClick");
        // Each use sets the config's powerupObject again, so the first object must be kept before
        // the second use replaces it. By 0.6 seconds, only the first one is inactive.
        GameObject first = shield.powerupObject;
        GameHost.Tap(PowerUpsInGame.instance.powerUps[0].gameObject, "OnPowerUpClick");
        GameObject second = shield.powerupObject;
        GameHost.Wait(0.6f);
        Assert.False(first.activeSelf);
        Assert.True(second.activeSelf);

        PlaceOpenLaser(1);
        // The first two crossings leave 2 and then 1 lives. The third ends the run even though the
        // second shield object is still active, and that object is inactive 0.6 seconds later.
        foreach (int lifes in new[] { 2, 1 })
        {
            GameHost.Swipe("up");
            Assert.Equal(lifes, LifeController.instance.currentLifes);
            GameHost.Swipe("down");
        }
        GameHost.Swipe("up");
        Assert.Equal(GameController.GameState.Finished, GameController.instance.gState);
        GameHost.Wait(0.6f);
        Assert.False(second.activeSelf);
    }

    [Fact]
    public void ANewRunClearsTheBar()
    {
        // A power-up added before the run is gone once StartRun begins it.
        PowerUpsInGame.instance.AddPowerUp(PowerUpsController.PowerUpType.Protect, true);
        StartRun();
        Assert.Empty(PowerUpsInGame.instance.powerUps);
    }

    [Fact]
    public void AnUpgradeIsBoughtWithCoinsSavedAndLoaded()
    {
        GameHost.Tap("HUD", "ShowMenu");
        GameHost.Wait(0.6f);
        GameHost.Tap("PowerUpsTab", "OnClick");
        // Upgrade cards are named by power-up type plus _powerUpItem.
        PowerUpMarketItem card = GameObject.Find("Protect_powerUpItem").GetComponent<PowerUpMarketItem>();
        Assert.Equal("100", card.costLabel.text);
        // Without coins the upgrade is not bought, and the level stays 0.
        GameHost.Tap(card.gameObject, "OnBuyUpgrade");
        Assert.Equal("0", card.levelLabel.text);

        // 150 coins buy the upgrade at 100, leaving 50. The level shows 1, the next cost is 200,
        // and the levels are saved in the powerups string.
        EarnCoins(150);
        GameHost.Tap(card.gameObject, "OnBuyUpgrade");
        Assert.Equal("1", card.levelLabel.text);
        Assert.Equal("200", card.costLabel.text);
        Assert.Equal(50, VirtualCurrency.instance.currency);
        Assert.Equal("0.1,1.0", PlayerPrefs.GetString("powerups"));

        Relaunch();
        // After Relaunch, the saved level is loaded into the first card of the controller's
        // content.
        Assert.Equal("1", GameObject.Find("PowerUpsController").GetComponent<PowerUpsController>().mContent.items[0].levelLabel.text);
        StartRun();
        PowerUpsInGame.instance.AddPowerUp(PowerUpsController.PowerUpType.Protect, true);
        GameHost.Tap(PowerUpsInGame.instance.powerUps[0].gameObject, "OnPowerUpClick");
        // A shield used at upgrade level 1 gives 4 power-up hearts.
        Assert.Equal(4, LifeController.instance.powerup_hearts.Count);
    }
}
