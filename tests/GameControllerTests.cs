/*
 * Checks GameController through the same typed commands the console host accepts: most tests start
 * from Level, feed lines to Program.Run, which runs the command and then plays one frame, and then
 * assert on named objects, texts, Time.timeScale and PlayerPrefs. A 'wait' line plays seconds at
 * 50 frames a second, so 'wait 2.1' is 105 frames plus Run's own frame. PlayerPrefs,
 * GameController's static flags and AdsTest.Requests are static and carry over from test to test,
 * so the ad checks compare with a count taken inside the test rather than with zero.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GameControllerTests
{
    [Fact]
    public void LevelLoadShowsTheSelectedLevelWithHudMapAndSkipOffAndResetsState()
    {
        // A pref and all three static flags are set before the load, so the asserts below show
        // that the load clears them rather than finding them already reset.
        PlayerPrefs.SetFloat("x", 5);
        GameController.comptri = GameController.failtri = GameController.timestart = true;
        Level(1);
        Assert.True(On("Level 1"));
        Assert.False(On("Level 0") || On("HUD") || On("Map") || On("Skip button"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("x"));
        Assert.False(GameController.comptri || GameController.failtri || GameController.timestart);
    }

    [Fact]
    public void StartButtonShowsMapAndHudHidesObjectiveRunsTimeAndStartsTheTablesManager()
    {
        var gc = Level(0);
        Assert.Equal(0, Time.timeScale);
        Program.Run("start");
        Assert.True(On("Map") && On("HUD") && On("Drive controls"));
        Assert.False(On("Objective panel"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(GameController.timestart);
        Assert.Equal(new[] { true, true, true, false, false, false }, gc.Weather.Select(w => w.activeSelf));
    }

    [Fact]
    public void SkipCallsTheLevelsStartwait()
    {
        var m = Manager<LevelManager8>(7, (m, lv, gc) =>
        {
            m.LevelTrucks = new[] { GameplayScene.Vehicle("Truck", lv, false, "Player"), GameplayScene.Obj("Truck start", lv) };
            m.Storm = GameplayScene.Obj("Storm", lv);
            m.StartCamera = GameplayScene.Obj("Start camera", lv, false);
        });
        Assert.True(On("Skip button") && On("Storm"));
        Program.Run("skip");
        Assert.True(On("Objective panel") && On("Truck"));
        Assert.False(On("Skip button") || On("Storm") || On("Start camera"));
    }

    [Fact]
    public void TimerCountsDownHoldsWhileTimeStandsAndTimesOutToTheFailPanelTwoSecondsLater()
    {
        var gc = Level(1);
        Program.Run("start");
        // 'wait 1' plays 50 frames plus Run's own, 1.02 s in all; help then stops time, so 'wait
        // 5' adds nothing and the text still reads 88 after continue.
        Program.Run("wait 1");
        Assert.Equal("Time Left\n88", gc.TimeTxt.text);
        Program.Run("help");
        Program.Run("wait 5");
        Program.Run("continue");
        Assert.Equal("Time Left\n88", gc.TimeTxt.text);
        int ads = AdsTest.Requests;
        // Another 88 seconds run the timer out: failtri is set and an ad is requested at once,
        // while On("Fail panel") stays false until the next two seconds have passed.
        Program.Run("wait 88");
        Assert.True(GameController.failtri);
        Assert.True(AdsTest.Requests > ads);
        Assert.False(On("Fail panel"));
        Program.Run("wait 2");
        Assert.True(On("Fail panel"));
        // Exactly one request over the whole timeout, not one per frame.
        Assert.Equal(ads + 1, AdsTest.Requests);
        Assert.False(GameController.failtri);
        Assert.False(On("Truck controls") || On("Map") || On("HUD"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void LevelCompleteShowsTheRewardAddsItToCoinsAndUnlocksTheNextLevel()
    {
        var gc = Level(2);
        PlayerPrefs.SetInt("coins", 1000);
        PlayerPrefs.SetInt("Levelunlocked", 2);
        Program.Run("start");
        int ads = AdsTest.Requests;
        Program.Run("done");
        Assert.True(AdsTest.Requests > ads);
        Assert.False(On("Complete panel"));
        Program.Run("wait 2.1");
        Assert.True(On("Complete panel"));
        Assert.Equal(ads + 1, AdsTest.Requests);
        // Worked example: a reward of 500 read from Cashtext[0] must leave coins at 1500 and
        // Cashtext[1] reading "1500"; finishing level index 2 with Levelunlocked at 2 raises it to
        // 3.
        int reward = int.Parse(gc.Cashtext[0].text);
        Assert.InRange(reward, 300, 897);
        Assert.Equal(1000 + reward, PlayerPrefs.GetInt("coins"));
        Assert.Equal((1000 + reward).ToString(), gc.Cashtext[1].text);
        Assert.Equal(3, PlayerPrefs.GetInt("Levelunlocked"));
    }

    [Fact]
    public void ReplayingAnOlderLevelUnlocksNothing()
    {
        Level(0);
        // Levelunlocked 4 is already past level 0, so finishing level 0 must leave it at 4.
        PlayerPrefs.SetInt("Levelunlocked", 4);
        Program.Run("start");
        Program.Run("done");
        Program.Run("wait 2.1");
        Assert.True(On("Complete panel"));
        Assert.Equal(4, PlayerPrefs.GetInt("Levelunlocked"));
    }

    // Help/Continue and Pause/Resume hide what is on, stop time, and bring back exactly what was on.
    [Theory]
    [InlineData("help", "continue", "Help panel")]
    [InlineData("pause", "resume", "Pause panel")]
    public void PanelHidesWhatIsOnAndBringsBackExactlyThat(string open, string close, string panel)
    {
        var gc = Level(2);
        Program.Run("start");
        // Both checks filter this same fixed list, so the equality after closing means the very
        // same subset of names is On again as before opening.
        var shown = new[] { "Drive controls", "Joystick controls", "Arm controls", "Truck controls", "HUD", "Loading", "Map", "Progress bar panel" };
        var before = shown.Where(On).ToArray();
        Assert.Equal(new[] { "Joystick controls", "HUD", "Map", "Progress bar panel" }, before);
        Program.Run(open);
        Assert.True(On(panel));
        Assert.DoesNotContain(shown, n => On(n));
        Assert.Equal(0, Time.timeScale);
        if (open == "help") Assert.Equal(gc.Objectivelevels[2], gc.Helptxt.text);
        Program.Run(close);
        Assert.False(On(panel));
        Assert.Equal(before, shown.Where(On));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RestartReloadsMainMenuLeavesAndNextLoadsTheNextLevel()
    {
        var gc = Level(1);
        Program.Run("start");
        Program.Run("restart");
        Assert.NotSame(gc, GameController._instance);
        Assert.True(On("Objective panel") && On("Level 1"));
        Program.Run("next");
        Assert.Equal(2, PlayerPrefs.GetInt("LevelSelected"));
        Assert.True(On("Level 2"));
        Program.Run("menu");
        // 'menu' asks for scene 0. Program's BuildScene only prints for that index, and the load
        // has already cleared the object list, so no controller is left to find.
        Assert.Null(GameObject.FindObjectOfType<GameController>());
    }

    [Fact]
    public void DrivingControlsSwitchFlipsTheButtonAndShowsThenHidesTheControls()
    {
        var gc = Level(1);
        Program.Run("start");
        var image = gc.Controlexaswitchbtn.GetComponent<Image>();
        // Three presses give sprites 1, 0, 1, with On("Truck controls") true, false, true in step.
        foreach (var (sprite, shown) in new[] { (1, true), (0, false), (1, true) })
        {
            Program.Run("switch");
            Assert.Same(gc.Controlexaswitchimg[sprite], image.overrideSprite);
            Assert.Equal(shown, On("Truck controls"));
        }
    }
}
