/*
 * Drives the game into a lost run and checks the end screen and what follows it: the coin and
 * free-piece videos, sharing and rating, the options window, sound playback, push tags and camera
 * culling. Most tests start with LoseTheRun, because the controls they tap are used after a
 * finished run. Saved results are read back as PlayerPrefs strings, so the expected strings fix
 * the save format the game writes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndScreenTests : GameTest
{
    /// <summary>
    /// Spikes on row 1 of the robot's column lie one upward swipe from the start. The 3-second wait
    /// lets the trap open and end the run before the caller taps anything on the end screen.
    /// </summary>
    void LoseTheRun()
    {
        StartRun();
        PlaceSpikes(Floor.rowCubes[Robot.currentCube.posX, 1]);
        GameHost.Swipe("up");
        GameHost.Wait(3);
    }

    [Fact]
    public void TheCoinsVideoPaysAndTheFreePieceVideoUnlocksUntilNoneIsLocked()
    {
        LoseTheRun();
        // The count is read before the tap so the check below can expect exactly one more watched
        // video.
        int videos = VariablesGlobales.watchedVideos;
        GameHost.Tap("FreeCoinsWidget", "WatchVideo");
        // GameTest gives each test an empty saved-data folder, so these 50 coins come from this
        // single video.
        Assert.Equal(50, VirtualCurrency.instance.currency);
        Assert.Equal(videos + 1, VariablesGlobales.watchedVideos);

        VideoWidget freePiece = GameObject.Find("FreePieceWidget").GetComponent<VideoWidget>();
        // The widget must be showing before the first video; the loop below treats a local y of
        // -1000 as hidden.
        Assert.NotEqual(-1000, freePiece.transform.localPosition.y);
        // MayShow stays true while a shop piece is still locked, so three videos are allowed.
        // After the third, every piece is unlocked and MayShow turns false.
        for (int i = 0; i < 3; i++)
        {
            Assert.True(freePiece.MayShow());
            GameHost.Tap(freePiece.gameObject, "WatchVideo");
            // The half-second wait lets the widget reach its hidden position before it is checked.
            GameHost.Wait(0.5f);
            Assert.Equal(-1000, freePiece.transform.localPosition.y);
        }
        Assert.True(MarketController.instance.items.All(item => item.unlocked));
        // Only one of the won pieces ends up in the inventory. Its saved entry ends in .0, the
        // same form an unworn piece has in MenuTests.
        RobotPieceConfig piece = Assert.Single(InventoryController.instance.mItems).info;
        Assert.Equal(piece.ID + ".0", PlayerPrefs.GetString("inventory"));
        Assert.False(freePiece.MayShow());
        // Each shop piece is saved as its ID plus .1 when unlocked, as the shop test in MenuTests
        // also expects.
        Assert.Equal("p1.1,p2.1,p3.1", PlayerPrefs.GetString("items"));

        // Opening the menu fills the inventory slots, and exactly one slot must show the won
        // piece.
        GameHost.Tap("HUD", "ShowMenu");
        GameHost.Wait(0.6f);
        Assert.Single(InventoryController.instance.invItems, slot => slot.pieceName.text == piece.displayName);
    }

    [Fact]
    public void AFreePieceWonAfterTheMenuWasOpenedShowsOnceInTheInventory()
    {
        GameHost.Tap("HUD", "ShowMenu");
        GameHost.Wait(0.6f);
        GameHost.Tap("HUD", "CloseMenu");
        GameHost.Wait(0.6f);
        LoseTheRun();
        GameHost.Tap("FreePieceWidget", "WatchVideo");
        GameHost.Tap("HUD", "ShowMenu");
        GameHost.Wait(0.6f);
        string name = InventoryController.instance.mItems[0].info.displayName;
        // Show renders the grid as lines of text, and the quoted piece name may match only one
        // line.
        Assert.Single(GameHost.Show("InventoryGrid").Split('\n'), line => line.Contains('"' + name + '"'));
        // The grid has one child per available slot plus one extra cell. With one slot, MenuTests
        // also sees two cells, the second being the cell used to buy a slot.
        Assert.Equal(InventoryController.instance.slotsAvailable + 1, InventoryController.instance.inventoryTable.transform.childCount);
    }

    [Fact]
    public void SharingHandsOverThePhotoAndRatingOpensTheStoreOnce()
    {
        // The run is lost on floor 0, which is why the share text reports 0 floors. The shared
        // bytes must start as a PNG file does.
        LoseTheRun();
        GameHost.Tap("FinishController", "ShareButtonClicked");
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, StuckPixel.SPAndroidShare.lastBytes.Take(4));
        Assert.Contains("reached 0 floors", StuckPixel.SPAndroidShare.lastText);
        // The photo is written under this test's own persistentDataPath, which GameTest deletes in
        // Dispose.
        Assert.True(System.IO.File.Exists(Application.persistentDataPath + "/myphoto.png"));

        RateWidget rate = GameObject.Find("RateWidget").GetComponent<RateWidget>();
        // On a fresh save the rate widget stays hidden. Once a best score of 15 is saved and the
        // game is relaunched, it may show.
        Assert.False(rate.MayShow());
        PlayerPrefs.SetInt("bestScore", 15);
        // Relaunch builds the scenes again, so the widget has to be looked up afresh.
        Relaunch();
        rate = GameObject.Find("RateWidget").GetComponent<RateWidget>();
        Assert.True(rate.MayShow());
        GameHost.Tap(rate.gameObject, "RateGame");
        // The store link is only seen in the console text, which GameTest redirects into output.
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", output.ToString());
        Assert.Equal("true", OneSignal.tags["ClickedRateUs"]);
        // After one rating tap the widget no longer shows, so the store opens only once.
        Assert.False(rate.MayShow());
    }

    [Fact]
    public void OptionsOpenOnlyAfterARunAndToggleSoundMusicAndLanguage()
    {
        // Before any run, tapping options opens no window.
        GameHost.Tap("Options", "ShowOptions");
        GameHost.Wait(0.6f);
        Assert.Null(GameObject.Find("OptionsWindow"));
        LoseTheRun();
        GameHost.Tap("Options", "ShowOptions");
        GameHost.Wait(0.6f);
        Assert.Equal(GameController.GameState.Options, GameController.instance.gState);
        Assert.NotNull(GameObject.Find("OptionsWindow"));

        // Both toggles switch off from their starting state: the audio source is muted and both
        // flags are saved as 0. The window then shows MusicOff and lists SoundOn as hidden.
        GameHost.Tap("Options", "ChangeSoundState");
        GameHost.Tap("Options", "ChangeMusicState");
        Assert.True(AudioManager.instance.audioSource.mute);
        Assert.Equal(0, PlayerPrefs.GetInt("soundEnabled"));
        Assert.Equal(0, PlayerPrefs.GetInt("musicEnabled"));
        string window = GameHost.Show("OptionsWindow");
        Assert.Contains("SoundOn (hidden)", window);
        Assert.Contains("MusicOff\n", window);

        // Each tap switches the language. The first tap gives the Spanish flag and texts, and the
        // second tap brings back English.
        GameHost.Tap("Options", "ChangeLanguage");
        Assert.Contains("[flag_es]", GameHost.Show("OptionsWindow"));
        Assert.Equal("Desbloquea nuevas piezas de armadura con tus monedas.", Localization.Get("help_shop"));
        GameHost.Tap("Options", "ChangeLanguage");
        Assert.Equal("English", Localization.language);

        // Hiding the options returns to Finished, the state the lost run left behind.
        GameHost.Tap("Options", "HideOptions");
        GameHost.Wait(0.6f);
        Assert.Equal(GameController.GameState.Finished, GameController.instance.gState);
        Assert.Null(GameObject.Find("OptionsWindow"));
    }

    [Fact]
    public void SoundsPlayARandomClipOfTheirItemUntilMuted()
    {
        // source.played records each clip the audio source plays, so the test can check clip
        // names.
        AudioSource source = AudioManager.instance.audioSource;
        StartRun();
        PlaceOpenLaser(1);
        GameHost.Swipe("up");
        GameHost.Wait(3);
        string[] played = source.played.Select(c => c.name).ToArray();
        Assert.Contains(played, n => n.StartsWith("laser on "));
        Assert.Contains(played, n => n.StartsWith("explosion "));
        Assert.Contains(played, n => n.StartsWith("widget "));
        // Twenty plays of the same item produce exactly two distinct clip names, so a clip is
        // picked among them on each play. The fixed seed from GameTest keeps the picks repeatable.
        for (int i = 0; i < 20; i++) AudioManager.instance.PlayClip("effects", "tuerca");
        Assert.Equal(2, source.played.Where(c => c.name.StartsWith("tuerca")).Select(c => c.name).Distinct().Count());

        // With sound switched off, the coins video adds no clip to played.
        GameHost.Tap("Options", "ChangeSoundState");
        int count = source.played.Count;
        GameHost.Tap("FreeCoinsWidget", "WatchVideo");
        Assert.Equal(count, source.played.Count);
    }

    [Fact]
    public void PushTagsAreSentAtLaunchAndTheGiftNotificationIsPosted()
    {
        // The tag is sent at launch from the stored watched-video count, without any run.
        Assert.Equal(VariablesGlobales.watchedVideos.ToString(), OneSignal.tags["LastSessionWatchedVideoCount"]);
        OneSignalController.instance.PostNotification(3600);
        var notification = OneSignal.notifications.Last();
        // The posted notification is addressed only to this device's player id, and its English
        // text mentions a gift.
        Assert.Equal(OneSignal.playerId, Assert.Single((System.Collections.Generic.List<string>)notification["include_player_ids"]));
        Assert.Contains("gift", ((System.Collections.Generic.Dictionary<string, string>)notification["contents"])["en"]);
    }

    [Fact]
    public void ObjectsOnTheCulledLayerAreCutAt15Units()
    {
        // Layer 0 keeps a distance of 0, which in Unity means that layer uses the camera's far
        // clip plane.
        Assert.Equal(15f, Camera.main.layerCullDistances[Scenes.RobotLayer]);
        Assert.Equal(0f, Camera.main.layerCullDistances[0]);
    }
}
