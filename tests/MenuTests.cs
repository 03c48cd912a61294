/*
 * Checks the loading screen, main menu, settings, exit dialog and level selection, using typed
 * clicks and key presses from fresh player prefs. Each test starts the game with `Start`, usually
 * waiting past the ten-second loading bar, then asserts on the printed sounds, scene loads and
 * drawn GUI. Click positions are the button centres in the same GUI coordinates that `show`
 * prints.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void LoadingScreenFillsTheBarOverTenSecondsThenShowsTheMenu()
    {
        // Halfway through loading, only the title and progress bar are drawn and there are no
        // buttons yet.
        string loading = this.Start("wait 5", "show");
        Assert.Contains("gui: texture (320,108 640x180) tittle", loading);
        Assert.Contains("gui: texture (384,576 256x36) progressBarFull", loading);
        Assert.DoesNotContain("button", loading);
        Assert.Contains("gui: button (1075.2,547.2 166.4x166.4) \"\" play", this.Run("wait 5.1", "show"));
    }

    [Fact]
    public void MainMenuShowsSavedTotalsAndPlayLoadsTheLevelSelection()
    {
        PlayerPrefs.SetInt("Pizza", 3);
        PlayerPrefs.SetInt("Donut", 2);
        PlayerPrefs.SetInt("IceCream", 7);
        // The three saved totals are shown on the main menu.
        string menu = this.Start("wait 11", "show");
        Assert.Contains("label (128,43.92 128x72) \"3\"", menu);
        Assert.Contains("label (128,122.4 128x72) \"2\"", menu);
        Assert.Contains("label (128,201.6 1280x1280) \"7\"", menu);
        // The play button prints exactly three lines: the click sound, the spinner and the load of
        // the level selection scene, which is index 7.
        Assert.Equal(new[] { "sound: click", "spinner: on", "scene: levelselection (7)" }, Lines(this.Run("click 1150 620")));
    }

    [Fact]
    public void MusicStartsOnAndTheMusicButtonFlipsIt()
    {
        // With no saved settings, music is saved as "True" and turn control as "accelometer".
        Assert.Contains("music: play", this.Start("wait 11"));
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
        Assert.Equal("accelometer", PlayerPrefs.GetString("TurnControl"));
        // The music button toggles the saved setting and the playback together.
        Assert.Equal(new[] { "sound: click", "music: stop" }, Lines(this.Run("click 440 630")));
        Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
        Assert.Contains("texMusicOff", this.Run("wait 0.1", "show"));
        Assert.Equal(new[] { "sound: click", "music: play" }, Lines(this.Run("click 440 630")));
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
    }

    [Theory]
    [InlineData("False", "steering", "music: stop", "False", "steering")]
    [InlineData("on", "tilt", "music: play", "True", "accelometer")]
    public void MusicAndControlSettingsAreSettledAtStart(string music, string control, string heard, string musicAfter, string controlAfter)
    {
        PlayerPrefs.SetString("MusicOn", music);
        PlayerPrefs.SetString("TurnControl", control);
        // A saved "False" and "steering" are kept. Values that are not recognised, such as "on"
        // and "tilt", are replaced by the defaults "True" and "accelometer".
        Assert.Contains(heard, this.Start("wait 0.1"));
        Assert.Equal(musicAfter, PlayerPrefs.GetString("MusicOn"));
        Assert.Equal(controlAfter, PlayerPrefs.GetString("TurnControl"));
    }

    [Fact]
    public void ControlsScreenSavesTheChoiceAndItsBackButtonsReturn()
    {
        this.Start("wait 11", "click 100 600");
        // Tilt is shown as selected first, before any choice is made.
        Assert.Contains("controlTiltSelected", this.Run("show"));
        this.Run("click 300 400", "wait 0.1");
        Assert.Equal("steering", PlayerPrefs.GetString("TurnControl"));
        Assert.Contains("controlSimpleSelected", this.Run("show"));
        this.Run("click 900 400");
        Assert.Equal("accelometer", PlayerPrefs.GetString("TurnControl"));
        // From the controls screen, the button at 1100 670 opens the help screen. The button at
        // 100 670 goes back to settings, and a second press goes back to the main menu.
        Assert.Contains("HelpBG", this.Run("click 1100 670", "wait 0.1", "show"));
        Assert.Contains("settingsMenuTittle", this.Run("click 100 670", "wait 0.1", "show"));
        Assert.Contains("\"\" play", this.Run("click 100 670", "wait 0.1", "show"));
    }

    [Fact]
    public void MoreGamesOpensTheStorePageAndTheRoundButtonOnlyClicks()
    {
        this.Start("wait 11");
        Assert.Equal(
            new[] { "sound: click", "url: https://play.google.com/store/apps/developer?id=Sample+Games+Studio" },
            Lines(this.Run("click 830 630")));
        // The round button plays the click sound and does nothing else.
        Assert.Equal(new[] { "sound: click" }, Lines(this.Run("click 640 630")));
    }

    [Fact]
    public void EscapeOpensTheExitDialogWhoseYesQuits()
    {
        this.Start("wait 11");
        Assert.Contains("ExitDialog", this.Run("key Escape", "show"));
        // The no button at 800 400 closes the dialog and returns to the menu.
        Assert.Contains("\"\" play", this.Run("click 800 400", "wait 0.1", "show"));
        Assert.Equal(new[] { "sound: click", "quit" }, Lines(this.Run("key Escape", "click 460 400")));
        // The yes button at 460 400 quits the game.
        Assert.True(Engine.quit);
    }

    [Fact]
    public void FirstVisitLocksAllButLevelOneAndATileLoadsItsLevel()
    {
        PlayerPrefs.SetString("MusicOn", "False");
        // With music off, entering the level selection shows a banner ad and pauses the audio
        // listener.
        string levels = this.Start("wait 11", "click 1150 620", "wait 0.1", "show");
        Assert.Contains("ad: ShowBanner", levels);
        Assert.True(AudioListener.pause);
        // A first visit saves 1 as the highest level achieved.
        Assert.Equal(1, PlayerPrefs.GetInt("HighestLevelAchieved"));
        Assert.Contains("gui: box (409.6,331.2 153.6x144) \"2\" locked_level", levels);
        Assert.Contains("gui: box (499.2,403.2 51.2x43.2) \"\" lock", levels);
        // Clicking a locked tile prints nothing at all.
        Assert.Empty(this.Run("click 480 400", "wait 0.1"));
        // Tile 1 loads scene 1, and the level prints its engine start sound while it loads.
        Assert.Equal(new[] { "sound: click", "spinner: on", "scene: 1 (1)", "sound: EngineStart_update" }, Lines(this.Run("click 640 260")));
        Assert.Contains("LOADING", this.Run("show"));
    }

    [Fact]
    public void LevelSelectionUnlocksTilesUpToTheHighestLevelAchieved()
    {
        PlayerPrefs.SetInt("HighestLevelAchieved", 3);
        string levels = this.Start("wait 11", "click 1150 620", "wait 0.1", "show");
        Assert.False(AudioListener.pause);
        // With highest level 3, tiles up to 3 are buttons and tile 4 is a locked box.
        Assert.Contains("gui: button (716.8,331.2 153.6x144) \"3\" Unlocked_level", levels);
        Assert.Contains("gui: box (256,475.2 153.6x144) \"4\" locked_level", levels);
        Assert.Contains("scene: 3 (3)", this.Run("click 790 400"));
    }

    [Fact]
    public void BackButtonAndEscapeReturnToTheMainMenu()
    {
        this.Start("wait 11", "click 1150 620");
        // Both the back button and Escape load the main menu scene.
        Assert.Contains("scene: mainmenu (0)", this.Run("click 190 670"));
        this.Run("click 1150 620");
        Assert.Contains("scene: mainmenu (0)", this.Run("key Escape"));
    }
}
