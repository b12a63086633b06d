/*
 * Opens the menu from the HUD and checks the inventory and shop tabs, buying an inventory slot,
 * wearing a piece and buying a shop piece. OpenMenu waits 0.6 seconds after the tap so the menu
 * has finished opening before anything is read. Setup and results go through saved PlayerPrefs
 * strings and Relaunch, so the tests also check what is stored.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    static void OpenMenu()
    {
        GameHost.Tap("HUD", "ShowMenu");
        GameHost.Wait(0.6f);
    }

    [Fact]
    public void TheMenuOpensOutsideARunOnTheInventoryAndItsTabsSwitch()
    {
        // The robot's position is kept so the test can check that closing the menu returns the
        // robot to the same spot, with no parent.
        Vector3 onCube = Robot.transform.position;
        OpenMenu();
        Assert.Equal(GameController.GameState.Menu, GameController.instance.gState);
        Assert.True(GameObject.Find("InventoryWindow") != null);
        Assert.Equal(Localization.Get("help_inventory"), HUDController.instance.helpTextLabel.text);
        // Swipe control is off while the menu is open and comes back on after it closes.
        Assert.False(Robot.GetComponent<CrossyDirectionController>().enabled);

        GameHost.Tap("ShopTab", "OnClick");
        Assert.Null(GameObject.Find("InventoryWindow"));
        Assert.NotNull(GameObject.Find("ShopWindow"));
        Assert.Equal("Unlock new armour pieces with your coins.", HUDController.instance.helpTextLabel.text);
        Assert.Equal(HUDController.instance.selectedTabColor, GameObject.Find("ShopTab").GetComponent<MarketTabItem>().tabTitle.color);

        GameHost.Tap("HUD", "CloseMenu");
        GameHost.Wait(0.6f);
        Assert.Null(GameObject.Find("MenuWindow"));
        Assert.Null(GameObject.Find("ShopWindow"));
        Assert.Null(Robot.transform.parent);
        Assert.Equal(onCube, Robot.transform.position);
        Assert.True(Robot.GetComponent<CrossyDirectionController>().enabled);

        // Once a run has started, the menu no longer opens.
        StartRun();
        OpenMenu();
        Assert.Null(GameObject.Find("MenuWindow"));
    }

    [Fact]
    public void ASlotIsBoughtWithCoinsAndAnOwnedPieceIsWornAndTakenOff()
    {
        // One saved, unworn piece and the starting single slot give two cells: the piece, and a
        // cell used to buy another slot.
        PlayerPrefs.SetString("inventory", "p1.0");
        Relaunch();
        OpenMenu();
        InventoryController inventory = InventoryController.instance;
        Assert.Equal(2, inventory.invItems.Count);
        Assert.True(inventory.invItems[1].canAdd);
        // Without coins, tapping the buy cell buys nothing, and slotsAvailable stays 1.
        GameHost.Tap(inventory.invItems[1].gameObject, "SelectItem");
        Assert.Equal(1, inventory.slotsAvailable);

        // 100 coins are exactly enough. After the buy, slots is saved as 2, a new buy cell appears
        // at index 2 and the coins drop back to 0.
        EarnCoins(100);
        GameHost.Tap(inventory.invItems[1].gameObject, "SelectItem");
        Assert.Equal(2, PlayerPrefs.GetInt("slots"));
        Assert.Equal(3, inventory.invItems.Count);
        Assert.False(inventory.invItems[1].canAdd);
        Assert.True(inventory.invItems[2].canAdd);
        Assert.Equal(0, VirtualCurrency.instance.currency);

        Assert.Equal("Helmet", inventory.invItems[0].pieceName.text);
        // The first tap wears the piece and its saved suffix turns to .1. A second tap takes it
        // off and returns the suffix to .0.
        GameHost.Tap(inventory.invItems[0].gameObject, "SelectItem");
        Assert.Equal(1, RobotPartsController.instance.currentPiecesCount);
        Assert.Equal("p1.1", PlayerPrefs.GetString("inventory"));
        GameHost.Tap(inventory.invItems[0].gameObject, "SelectItem");
        Assert.Equal(0, RobotPartsController.instance.currentPiecesCount);
        Assert.Equal("p1.0", PlayerPrefs.GetString("inventory"));

        GameHost.Tap("HUD", "CloseMenu");
        // The inventory tip is already showing right after the close tap, without any wait.
        Assert.True(inventory.tipMessage.activeSelf);
    }

    [Fact]
    public void TheShopSellsLockedPiecesForCoinsIntoAFreeSlot()
    {
        OpenMenu();
        GameHost.Tap("ShopTab", "OnClick");
        // Shop cards are named by index plus _marketItem. Card 2 is the chest plate at 200 coins
        // with two hearts, out of three shop items.
        MarketItem card = GameObject.Find("2_marketItem").GetComponent<MarketItem>();
        Assert.Equal("Chest plate", card.itemName.text);
        Assert.Equal("200", card.itemPrice.text);
        Assert.Equal(2, card.heartsTable.transform.childCount);
        Assert.Equal(3, MarketController.instance.items.Count);

        // The first buy, with no coins, leaves the piece locked. After earning exactly 200, the
        // second buy unlocks p2, hides its buy button, saves it as .1 and puts it into the free
        // inventory slot.
        GameHost.Tap(card.gameObject, "OnBuyItem");
        Assert.False(card.currentInfo.unlocked);
        EarnCoins(200);
        GameHost.Tap(card.gameObject, "OnBuyItem");
        Assert.True(Robot.GetPieceByID("p2").unlocked);
        Assert.False(card.buyButton.activeSelf);
        Assert.Equal("p1.0,p2.1,p3.0", PlayerPrefs.GetString("items"));
        Assert.Equal("Chest plate", InventoryController.instance.invItems[0].pieceName.text);

        // After Relaunch the saved items string restores the unlock: card 2 has no buy button,
        // while card 1 is still for sale.
        Relaunch();
        OpenMenu();
        GameHost.Tap("ShopTab", "OnClick");
        Assert.False(GameObject.Find("2_marketItem").GetComponent<MarketItem>().buyButton.activeSelf);
        Assert.True(GameObject.Find("1_marketItem").GetComponent<MarketItem>().buyButton.activeSelf);
    }
}
