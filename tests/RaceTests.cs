/*
 * Plays races through the menu and game scenes with the command helpers imported from MenuTests,
 * and checks the timer, the chosen car's tuning, the win, lose and pause screens, the saves and
 * the ad rewards. Each test resets the engine and deletes all prefs first, as the menu tests do.
 * Race walks the play, tomaps and map buttons with car 0 selected, while Car and Timer read the
 * live car from StartScript and the text of the Timer object. The waits are chosen so the timer
 * text can be matched exactly.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static MenuTests;

public class RaceTests
{
    public RaceTests()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Player.Start();
    }

    /// <summary>
    /// Never clicks right, so car 0 stays selected. A locked map leaves the menu loaded.
    /// </summary>
    static string Race(int map)
    {
        return Play("click play", "click tomaps", "click map" + map);
    }

    static GameObject Car
    {
        get { return Object.FindObjectOfType<StartScript>().car; }
    }

    static string Timer
    {
        get { return GameObject.Find("Timer").GetComponent<UnityEngine.UI.Text>().text; }
    }

    /// <summary>
    /// Touching Ads.Inst creates the ad object, and the 0.1 s wait lets the service initialize;
    /// tests call this before a rewarded ad is meant to pay.
    /// </summary>
    static void ReadyAds()
    {
        Assert.True(Ads.Inst);
        Play("wait 0.1");
    }

    [Fact]
    public void OpenMapStartsTheRaceAndLockedOneDoesNothing()
    {
        // mapisopen 1 opens maps 0 and 1, so map2 does nothing and the first scene is still menu.
        // map1 starts the race with the timer at 01:59 and level1's clone in the scene.
        PlayerPrefs.SetInt("mapisopen", 1);
        Race(2);
        Assert.Equal("menu", SceneManager.GetSceneAt(0).name);
        Assert.StartsWith("RCCCanvas:  Timer \"01:59\"  [pause]", Play("click map1"));
        Assert.True(GameObject.Find("level1(Clone)"));
    }

    [Fact]
    public void ChosenCarStartsOnTheLevelWithItsUpgradesAndTheCameraFollows()
    {
        // Car 0 with power 2 and speed 3 must get torque 3700, top speed 80 and high-speed steer
        // 20. The car starts at x 300 with the level at z 0, and after five seconds the camera has
        // settled at (300, 6, -60).
        PlayerPrefs.SetInt("mapisopen", 3);
        PlayerPrefs.SetInt("car0.power", 2);
        PlayerPrefs.SetInt("car0.speed", 3);
        Race(3);
        RCC_CarControllerV3 car = Car.GetComponent<RCC_CarControllerV3>();
        Assert.Equal(300, Car.transform.position.x);
        Assert.Equal(0, GameObject.Find("level3(Clone)").transform.position.z);
        Assert.Equal(3700, car.engineTorque);
        Assert.Equal(80, car.maxspeed);
        Assert.Equal(20, car.highspeedsteerAngle);
        Play("wait 5");
        Vector3 camera = GameObject.Find("camera").transform.position;
        Assert.Equal(300, camera.x, 2);
        Assert.Equal(6, camera.y, 2);
        Assert.Equal(-60, camera.z, 2);
    }

    [Theory]
    [InlineData(1, 3950, 85)]
    [InlineData(2, 4200, 90)]
    [InlineData(3, 4450, 100)]
    [InlineData(4, 4700, 110)]
    [InlineData(5, 4700, 120)]
    [InlineData(6, 5200, 130)]
    public void EachCarTakesItsOwnUpgrades(int index, float torque, float speed)
    {
        // Loads the game scene directly, with prefs standing in for a choice made in the menu.
        // Each row gives the car's expected torque and a speed whose two thirds is the steer
        // threshold: car 1 with 85 expects 85 / 3 * 2, about 56.7.
        PlayerPrefs.SetInt("car", index);
        PlayerPrefs.SetInt("car" + index + ".power", 2);
        PlayerPrefs.SetInt("car" + index + ".speed", 3);
        SceneManager.LoadScene("game");
        Play("wait 0.1");
        RCC_CarControllerV3 car = Car.GetComponent<RCC_CarControllerV3>();
        Assert.Equal("car" + index + "(Clone)", Car.name);
        Assert.Equal(torque, car.engineTorque);
        Assert.Equal(speed / 3 * 2, car.highspeedsteerAngleAtspeed);
    }

    [Fact]
    public void TimerCountsDownOffersExtraTimeAndLosesAtZero()
    {
        // After 58.5 s the timer reads 01:01 with no offer; 1.5 s more gives 00:59 and the
        // extra-time button. At zero the lose screen appears and the timer text becomes 0.00.
        Race(0);
        Assert.DoesNotContain("[reward]", Play("wait 58.5"));
        Assert.Equal("01:01", Timer);
        Assert.Contains("Timer \"00:59\"  [pause]  [reward]", Play("wait 1.5"));
        Assert.Contains("Timer \"00:01\"", Play("wait 58.5"));
        Assert.StartsWith("LoseCanvas:", Play("wait 1.5"));
        Assert.Equal("0.00", Timer);
    }

    [Fact]
    public void PauseStopsTheTimerAndContinueRunsItOn()
    {
        // Five paused seconds leave the timer at 01:59; after continue it reaches 01:57 two
        // seconds later.
        Race(0);
        Assert.StartsWith("PauseCanvas:", Play("click pause"));
        Play("wait 5");
        Assert.Equal("01:59", Timer);
        Assert.StartsWith("RCCCanvas:  Timer \"01:57\"", Play("click pause_con", "wait 2"));
    }

    [Fact]
    public void FinishWinsTwiceTheSecondsLeftAndAnAdDoublesThem()
    {
        // Finishing after 20 s leaves 99 seconds and twice that, 198 coins, as the reward, and the
        // car's body turns kinematic. A skipped ad keeps both buttons; a watched one doubles the
        // reward to 396 and removes its button, and continue saves 396 coins.
        Race(0);
        string screen = Play("wait 20", "enter Finish");
        Assert.StartsWith("WinCanvas:  rewardtext \"Time - 99 sec / Reward - 198 coins\"", screen);
        Assert.True(Car.GetComponent<Rigidbody>().isKinematic);
        ReadyAds();
        Assert.Contains("Reward - 198 coins\"  [win_con]  [rewardc]", Play("skip rewardc"));
        screen = Play("click rewardc");
        Assert.Contains("Reward - 396 coins", screen);
        Assert.DoesNotContain("[rewardc]", screen);
        Play("click win_con");
        Assert.Equal(396, PlayerPrefs.GetInt("coin"));
    }

    [Theory]
    [InlineData(0, 0, 1, 1)]
    [InlineData(2, 4, 3, 4)]
    [InlineData(5, 5, 0, 5)]
    public void NextLevelOpensTheNextMapAndRestarts(int map, int open, int next, int nowOpen)
    {
        // Rows: map 0 with 0 open goes to map 1 and opens it; map 2 with 4 open goes to 3 and
        // keeps 4; the last map, 5, wraps to 0 and keeps 5. The next level loads with the timer
        // back at 01:59.
        PlayerPrefs.SetInt("mapisopen", open);
        Race(map);
        Play("enter Finish", "click win_con");
        Assert.Equal(next, PlayerPrefs.GetInt("map"));
        Assert.Equal(nowOpen, PlayerPrefs.GetInt("mapisopen"));
        Assert.True(GameObject.Find("level" + next + "(Clone)"));
        Assert.Equal("01:59", Timer);
    }

    [Fact]
    public void LoseTriggerLosesAndOnlyThePlayerTriggers()
    {
        // A collider on an object other than the car is sent to both triggers and must change
        // nothing. The car entering LoseTrigger shows the lose screen and makes its body
        // kinematic.
        Race(0);
        Collider other = new GameObject("other").AddComponent<Collider>();
        GameObject.Find("Finish").SendMessage("OnTriggerEnter", other);
        GameObject.Find("LoseTrigger").SendMessage("OnTriggerEnter", other);
        Assert.StartsWith("RCCCanvas:", Player.Screen());
        Assert.Equal("LoseCanvas:  [lose_mm]  [lose_res]", Play("enter LoseTrigger"));
        Assert.True(Car.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void ExtraTimeSetsTheTimerBackToTheLevelTime()
    {
        // By 70 s the extra-time offer is up. A skipped ad keeps it; a watched one sets the timer
        // back to 01:59 and removes the button.
        Race(0);
        ReadyAds();
        Assert.Contains("[reward]", Play("wait 70"));
        Assert.Contains("[reward]", Play("skip reward"));
        Assert.Equal("RCCCanvas:  Timer \"01:59\"  [pause]", Play("click reward"));
    }

    [Fact]
    public void RestartReloadsTheRaceAndMainMenuKeepsTheSave()
    {
        // Restarting after 10 s brings the timer back to 01:59, and going to the main menu keeps
        // the 30 coins saved before the race.
        PlayerPrefs.SetInt("coin", 30);
        Race(0);
        Assert.StartsWith("RCCCanvas:  Timer \"01:59\"", Play("wait 10", "click pause", "click pause_res"));
        Assert.Contains("canvas1:", Play("click pause", "click pause_mm"));
        Assert.Contains("coincount \"30\"", Play("click play"));
    }

    [Fact]
    public void PauseShowsAnInterstitialOneTimeInFour()
    {
        Race(0);
        ReadyAds();
        GameMenuScript menu = Object.FindObjectOfType<GameMenuScript>();
        string printed = Printed(() =>
        {
            for (int i = 0; i < 8000; i++)
            {
                menu.Pause();
            }
        });
        // The count only has to fall between 900 and 1100 of the 8000 calls, not match an exact
        // number.
        Assert.InRange(Regex.Matches(printed, "Ad shown: video").Count, 900, 1100);
    }

    [Fact]
    public void ScreenButtonsGrowInOneAfterAnother()
    {
        // Just after pausing, the first button has begun to grow while the third is still at zero.
        // By 0.15 s the second has started, and by 0.55 s all three are at full scale.
        Race(0);
        Play("click pause");
        Transform[] buttons = new[] { "pause_mm", "pause_res", "pause_con" }.Select(name => GameObject.Find(name).transform).ToArray();
        Assert.True(buttons[0].localScale.x > 0);
        Assert.Equal(0, buttons[2].localScale.x);
        Play("wait 0.15");
        Assert.True(buttons[1].localScale.x > 0);
        Assert.Equal(0, buttons[2].localScale.x);
        Play("wait 0.4");
        Assert.All(buttons, button => Assert.Equal(Vector3.one, button.localScale));
    }
}
