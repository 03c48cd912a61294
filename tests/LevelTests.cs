/*
 * Drives each level through the shared menu path and checks, from the printed engine trace, the
 * countdown, HUD, pedals, gears, both steering modes, pause, pickups, crashes, timeout, winning
 * and the FPS display. Each test reaches its level through the `Level` helper, which sets the
 * highest level and the turn control first. It then feeds timed commands through `Run` and
 * searches the output of `show`. Time only moves on `wait`, so each assertion depends on the sum
 * of waits since the level loaded.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LevelStartsItsCountdownHudAndFood()
    {
        // The engine start sound is already printed while the level loads, before any level time
        // passes.
        Assert.Contains("sound: EngineStart_update", this.Level(1));
        string hud = this.Run("wait 0.1", "show");
        Assert.Contains("ad: HideBanner", hud);
        // Level 1 starts at 01:30 with five lives on the label under the pause button; the damage,
        // win and brake-light objects start hidden.
        Assert.Contains("\"01:30\"", hud);
        Assert.Contains("\"Level 1\"", hud);
        Assert.Contains("\"0 Km/h\"", hud);
        Assert.Contains("gui: label (1062.4,64.8 180x59.76) \"\" 5", hud);
        Assert.Contains("gui: button (1062.4,7.2 180x59.76) \"Pause \" pauseButton", hud);
        Assert.Contains("object: Pizza1 inactive", hud);
        Assert.Contains("object: WinEffect1 inactive", hud);
        Assert.Contains("object: CarDemage inactive", hud);
        Assert.Contains("object: BrakeLight inactive", hud);
        // Food appears only after about nine seconds of play.
        Assert.Contains("object: IceCream2 active", this.Run("wait 9", "show"));
        // At 30.1 s, 59.9 s remain and the timer reads 01:00, so partial seconds are shown rounded
        // up.
        Assert.Contains("\"01:00\"", this.Run("wait 21", "show"));
        // At 84.1 s (5.9 s left) there is still no ticking, but by 86.1 s (3.9 s left) the warning
        // sound has started.
        Assert.DoesNotContain("TickTock", this.Run("wait 54"));
        Assert.Contains("sound: TickTock", this.Run("wait 2"));
    }

    [Theory]
    [InlineData(2, "01:20")]
    [InlineData(3, "01:10")]
    [InlineData(4, "01:30")]
    [InlineData(5, "01:30")]
    [InlineData(6, "05:00")]
    public void CountdownIsChosenByBuildIndex(int level, string timer)
    {
        // Scene index and level number match, so each level's countdown can be checked with one
        // tile click.
        this.Level(level);
        Assert.Contains("\"" + timer + "\"", this.Run("wait 0.1", "show"));
    }

    [Fact]
    public void PedalsDriveAndBrakeTheFrontWheelsUnlessPaused()
    {
        this.Level(1);
        // The touch at 1150 100 is the race pedal; holding it gives the front wheels motor torque
        // 20 and no brake.
        string race = this.Run("touch 1 Began 1150 100", "wait 0.1", "show");
        Assert.Contains("object: FrontLeftWheel active motor 20 brake 0 ", race);
        Assert.Contains("object: FrontRightWheel active motor 20 brake 0 ", race);
        Assert.Contains("object: race active texture raceOn", race);
        string lifted = this.Run("touch 1 Ended 1150 100", "show");
        // With no pedal held, both front wheels get brake 120 and no torque.
        Assert.Contains("object: FrontLeftWheel active motor 0 brake 120 ", lifted);
        Assert.Contains("object: race active texture raceOff", lifted);
        string brake = this.Run("touch 2 Began 100 100", "wait 0.1", "show");
        // The brake pedal reverses with torque -30 instead of braking.
        Assert.Contains("object: FrontRightWheel active motor -30 brake 0 ", brake);
        Assert.Contains("object: brake active texture brakes-on (25.6,21.6 153.6x153.6)", brake);
        string released = this.Run("touch 2 Ended 100 100", "show");
        Assert.Contains("object: FrontRightWheel active motor 0 brake 120 ", released);
        Assert.Contains("object: brake active texture brakes-off", released);
        // Clicking 1100 30 lands inside the pause button at (1062.4,7.2 180x59.76), and while
        // paused a race touch changes nothing.
        string paused = this.Run("click 1100 30", "touch 3 Began 1150 100", "wait 0.1", "show");
        Assert.Contains("object: FrontLeftWheel active motor 0 brake 120 ", paused);
        Assert.Contains("object: race active texture raceOff", paused);
    }

    [Fact]
    public void GearsFollowTheEngineRpmAndTheSpeedIsShownDoubled()
    {
        this.Level(1);
        // The second `wheels` value is the speed, shown doubled: 10 gives "20 Km/h" and 5 gives
        // "10 Km/h". The first value picks the gear: 250 gives torque 26.67 and pitch 1.75, while
        // 30 gives torque 20.
        string up = this.Run("touch 1 Began 1150 100", "wheels 250 10", "wait 0.1", "show");
        Assert.Contains("object: FrontLeftWheel active motor 26.67 ", up);
        Assert.Contains("object: Car active pitch 1.75", up);
        Assert.Contains("\"20 Km/h\"", up);
        string down = this.Run("wheels 30 5", "wait 0.1", "show");
        Assert.Contains("object: FrontLeftWheel active motor 20 ", down);
        Assert.Contains("\"10 Km/h\"", down);
    }

    [Fact]
    public void GearSelectionKeepsTheGearWhenNoGearFitsAndThePitchStopsAtTwo()
    {
        this.Level(1);
        // A value of 2000 fits no gear, so torque stays at the starting 20 and the pitch is capped
        // at 2.
        string tooFast = this.Run("touch 1 Began 1150 100", "wheels 2000 0", "wait 0.1", "show");
        Assert.Contains("object: FrontLeftWheel active motor 20 ", tooFast);
        Assert.Contains("object: Car active pitch 2", tooFast);
        Assert.Contains("motor 26.67 ", this.Run("wheels 250 0", "wait 0.1", "show"));
        // After 250 picks the 26.67 gear, a value of 0 also fits no gear, so that gear is kept.
        Assert.Contains("motor 26.67 ", this.Run("wheels 0 0", "wait 0.1", "show"));
    }

    [Fact]
    public void SteeringWheelTurnsWithTheGrabbingFingerAndReturnsToCentre()
    {
        this.Level(1, "steering");
        // In steering mode the brake pedal moves to the right side of the screen, at x 908.8
        // instead of 25.6.
        Assert.Contains("object: brake active texture brakes-off (908.8,21.6 153.6x153.6)", this.Run("wait 0.1", "show"));
        // A touch that starts away from the wheel turns nothing, even when it moves.
        Assert.Contains("steer 0", this.Run("touch 4 Began 700 300", "touch 4 Moved 800 200", "show"));
        string right = this.Run("touch 4 Ended 800 200", "touch 3 Began 189 330", "touch 3 Moved 330 184", "show");
        // Dragging the grabbing finger from 189 330 to 330 184 turns the drawn wheel by 89.8
        // degrees, which gives steer 5. A further drag to 190 40 gives steer 10.
        Assert.Contains("gui: texture (12.8,360 352.8x352.8) steering_wheel rotated 89.8", right);
        Assert.Contains("object: FrontLeftWheel active motor 0 brake 0 steer 5", right);
        Assert.Contains("steer 10", this.Run("touch 3 Moved 190 40", "show"));
        Assert.Contains("steering_wheel rotated 270", this.Run("touch 3 Moved 50 184", "touch 3 Moved 150 330", "show"));
        // One second after the finger lifts, the wheel is drawn unrotated again and the steer is
        // back to 0.
        string centred = this.Run("touch 3 Ended 150 330", "wait 1", "show");
        Assert.Contains("gui: texture (12.8,360 352.8x352.8) steering_wheel\n", centred);
        Assert.Contains("object: FrontRightWheel active motor 0 brake 0 steer 0", centred);
    }

    [Fact]
    public void TiltSteersInThreeStepsEachWay()
    {
        this.Level(1);
        // Each tilt value is applied for one 0.02 s step: 0.2, 0.4 and 0.8 give steer 5, 10 and
        // 15, their negatives give the same angles the other way, and 0 centres.
        foreach ((string tilt, string steer) in new[] { ("0.2", "5"), ("0.4", "10"), ("0.8", "15"), ("-0.2", "-5"), ("-0.4", "-10"), ("-0.8", "-15"), ("0", "0") })
        {
            Assert.Contains("FrontLeftWheel active motor 0 brake 0 steer " + steer + "\n", this.Run("tilt " + tilt, "wait 0.02", "show"));
        }
    }

    [Fact]
    public void PauseStopsTimeAndResumeRetryAndMenuLeaveIt()
    {
        this.Level(1);
        // The timer reads 01:20 both before and after five seconds of pause, because time scale 0
        // freezes the countdown.
        string paused = this.Run("wait 10.5", "click 1100 30", "wait 5", "show");
        Assert.Contains("ad: ShowLeadboltInterstial", paused);
        Assert.Contains("\"\" pauseMenu", paused);
        Assert.Contains("\"01:20\"", paused);
        Assert.Contains("timeScale 0, audio paused True", paused);
        string resumed = this.Run("click 390 430", "wait 1", "show");
        // One more second after resuming takes 79.5 s left to 78.5 s, which reads 01:19.
        Assert.Contains("\"01:19\"", resumed);
        Assert.Contains("timeScale 1, audio paused False", resumed);
        Assert.Contains("ad: ShowLeadboltInterstial", this.Run("key Escape"));
        // Escape pauses in the same way as the pause button.
        Assert.Equal(0, Time.timeScale);
        // The retry button reloads scene 1 and the menu button loads the main menu; both set the
        // time scale back to 1.
        Assert.Contains("scene: 1 (1)", this.Run("click 600 430"));
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("scene: mainmenu (0)", this.Run("key Escape", "click 900 430"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PickupsCountOnceAndAreAddedOnceToTheSavedTotals()
    {
        PlayerPrefs.SetInt("Pizza", 10);
        this.Level(1);
        // Pizza1 triggered twice counts once, so the four distinct pickups give four coin sounds.
        // The pizza label reads "2" even though the saved pizza total was 10, because the label
        // shows this run's count.
        string picked = this.Run("wait 9", "trigger Pizza1", "trigger Pizza1", "trigger Pizza2", "trigger Donut1", "trigger IceCream1", "wait 0.1", "show");
        Assert.Equal(4, Regex.Matches(picked, "sound: coin").Count);
        Assert.Contains("label (102.4,26.28 128x72) \"2\"", picked);
        Assert.Contains("label (102.4,82.8 128x72) \"1\"", picked);
        Assert.Contains("label (102.4,140.4 1280x1280) \"1\"", picked);
        Assert.Contains("object: Pizza2 inactive", picked);
        // This wait brings play to 91.1 s, past the 90 s limit. At that point the run's counts are
        // added to the saved totals: 10 + 2 = 12 pizzas.
        this.Run("wait 82");
        Assert.Equal(12, PlayerPrefs.GetInt("Pizza"));
        Assert.Equal(1, PlayerPrefs.GetInt("Donut"));
        Assert.Equal(1, PlayerPrefs.GetInt("IceCream"));
        // The main menu reached from the game-over screen shows the new pizza total of 12.
        Assert.Contains("label (128,43.92 128x72) \"12\"", this.Run("wait 1", "click 800 430", "wait 0.1", "show"));
    }

    [Fact]
    public void CrashesCostALifeAtMostEveryThreeSecondsAndTheFifthEndsTheGame()
    {
        this.Level(1);
        // For the first three seconds of the level a collision costs nothing.
        Assert.DoesNotContain("Crash", this.Run("wait 2.9", "collide Obstacle"));
        string first = this.Run("wait 0.2", "collide Obstacle", "wait 0.5", "show");
        Assert.Contains("sound: Crash", first);
        Assert.Contains("object: CarDemage active", first);
        // The first crash shows the damage effect and drops the lives from 5 to 4.
        Assert.Contains("\"\" 4", first);
        // A collision 2.9 s after the last crash is ignored, and by then the damage effect has
        // gone again.
        string guarded = this.Run("wait 2.4", "collide Obstacle", "show");
        Assert.DoesNotContain("Crash", guarded);
        Assert.Contains("object: CarDemage inactive", guarded);
        foreach (string lives in new[] { "3", "2", "1" })
        {
            // Each collision 3.1 s after the last crash costs one life.
            Assert.Contains("\"\" " + lives, this.Run("wait 0.2", "collide Obstacle", "wait 2.9", "show"));
        }

        // The fifth crash takes the lives to 0 and shows the game-over screen with an interstitial
        // ad.
        string over = this.Run("wait 0.2", "collide Obstacle", "wait 0.1", "show");
        Assert.Contains("ad: ShowHeyzapInterstitial", over);
        Assert.Contains("\"\" 0", over);
        Assert.Contains("\"\" gameOver", over);
    }

    [Fact]
    public void TimeOutEndsTheGameAndRetryOrMenuLeaveIt()
    {
        this.Level(3);
        string over = this.Run("wait 70.1", "show");
        // Level 3 has 70 s, so 70.1 s ends it. The interstitial is requested once, not once per
        // frame after time runs out.
        Assert.Single(Regex.Matches(over, "ad: ShowHeyzapInterstitial"));
        Assert.Contains("\"00:00\"", over);
        Assert.Contains("\"\" gameOver", over);
        Assert.Contains("timeScale 0", over);
        Assert.Contains("scene: 3 (3)", this.Run("click 450 430"));
        Assert.Equal(1, Time.timeScale);
        // After a retry, a second timeout lets the menu button leave to the main menu.
        Assert.Contains("scene: mainmenu (0)", this.Run("wait 71", "click 800 430"));
    }

    [Fact]
    public void WinPointShowsTheWinScreenAndUnlocksTheNextLevel()
    {
        this.Level(1);
        // The win effect plays first; the win screen appears only between 0.5 s and 0.7 s after
        // reaching the win point.
        string effect = this.Run("wait 0.1", "trigger WinPoint", "wait 0.5", "show");
        Assert.Contains("object: WinEffect1 active", effect);
        Assert.DoesNotContain("winScreen", effect);
        string win = this.Run("wait 0.2", "show");
        Assert.Contains("\"\" winScreen", win);
        Assert.Contains("timeScale 0", win);
        Assert.Equal(2, PlayerPrefs.GetInt("HighestLevelAchieved"));
        // Winning level 1 again leaves the unlocked level at 2, so unlocking does not stack on
        // repeat wins.
        this.Run("click 640 430", "wait 0.1", "trigger WinPoint", "wait 0.7");
        Assert.Equal(2, PlayerPrefs.GetInt("HighestLevelAchieved"));
        Assert.Contains("scene: 2 (2)", this.Run("click 390 430"));
        string levels = this.Run("click 1100 30", "click 900 430", "click 1150 620", "wait 0.1", "show");
        // Leaving through the pause menu back to the level selection shows tile 2 as an unlocked
        // button.
        Assert.Contains("gui: button (409.6,331.2 153.6x144) \"2\" Unlocked_level", levels);
    }

    [Theory]
    [InlineData(2, 3, "scene: 3 (3)")]
    [InlineData(3, 4, "scene: 4 (4)")]
    [InlineData(4, 5, "scene: 5 (5)")]
    [InlineData(5, 6, "scene: 6 (6)")]
    [InlineData(6, 6, "scene: mainmenu (0)")]
    public void WinningUnlocksOneMoreLevelUpToSixAndNextLoadsTheFollowingScene(int level, int highest, string next)
    {
        this.Level(level);
        // The highest level becomes one more than the won level, capped at 6.
        this.Run("wait 0.1", "trigger WinPoint", "wait 0.7");
        Assert.Equal(highest, PlayerPrefs.GetInt("HighestLevelAchieved"));
        // After level 6, the next button goes to the main menu.
        Assert.Contains(next, this.Run("click 390 430"));
    }

    [Fact]
    public void FpsDisplayShowsTheFrameTimeEverySecondAndGoesWithTheLevel()
    {
        this.Level(1);
        // The FPS display appears only after about a second has passed in the level.
        Assert.DoesNotContain("FPS Display", this.Run("wait 0.5", "show"));
        // The display reads 16.7 ms per frame, that is 60.00 frames per second.
        Assert.Contains("object: FPS Display active text \"16.7ms 60.00FPS\"", this.Run("wait 1.6", "show"));
        // The FPS display does not carry over into the main menu.
        Assert.DoesNotContain("FPS Display", this.Run("click 1100 30", "click 900 430", "show"));
    }
}
