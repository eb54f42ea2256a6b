/*
 * Drives the main menu through Player's text commands and checks the screen text, the PlayerPrefs
 * values and the scene objects that result. Each test resets the engine, deletes all prefs and
 * starts the player, so it begins as a first run with no earlier saves. Play turns a list of
 * commands into the screen after the last one, Printed captures what an action writes to the
 * console, and ToCar steps the garage to a given car; RaceTests imports these helpers with using
 * static. Many steps wait one second after a move because the arrows stay hidden while the camera
 * travels.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// xUnit makes a new instance for every test, so this runs before each one. Prefs are deleted
    /// before Player.Start so the start sees no save.
    /// </summary>
    public MenuTests()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Player.Start();
    }

    // Runs the player's commands and returns the screen after the last one.
    public static string Play(params string[] commands)
    {
        // Reading the screen first means Play with no commands returns the current screen, not an
        // empty string.
        string screen = Player.Screen();
        foreach (string command in commands)
        {
            screen = Player.Command(command);
        }
        return screen;
    }

    /// <summary>
    /// Returns what action writes to Console by pointing Console.Out at a StringWriter and then
    /// restoring the previous writer.
    /// </summary>
    public static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        action();
        Console.SetOut(console);
        return printed.ToString();
    }

    /// <summary>
    /// Opens the garage, then clicks right car times with a one-second wait after each click, since
    /// the right button is absent while the camera moves. ToCar(0) only opens the garage.
    /// </summary>
    static void ToCar(int car)
    {
        Play("click play", "wait 1");
        for (int i = 0; i < car; i++)
        {
            Play("click right", "wait 1");
        }
    }

    [Fact]
    public void FirstStartWritesTheSaveAndAStartAfterKeepsIt()
    {
        // The first start writes the save: car0.control exists and mapisopen is 0. A restart with
        // 70 saved coins must show 70, so a later start keeps the save rather than writing it
        // again.
        Assert.Equal("canvas1:  [play]  [site]", Player.Screen());
        Assert.True(PlayerPrefs.HasKey("car0.control"));
        Assert.Equal(0, PlayerPrefs.GetInt("mapisopen"));
        PlayerPrefs.SetInt("coin", 70);
        PlayerPrefs.Save();
        Engine.Reset();
        Player.Start();
        Assert.Contains("coincount \"70\"", Play("click play"));
    }

    [Fact]
    public void GarageMovesTheCameraToTheCar()
    {
        string screen = Play("click play");
        Assert.StartsWith("canvas2:", screen);
        Assert.DoesNotContain("[left]", screen);
        Assert.Contains("[reward]", screen);
        Play("wait 1");
        // After one second the camera has reached the first car, at z -6 to one decimal.
        Assert.Equal(-6, GameObject.Find("cam").transform.position.z, 1);
    }

    [Fact]
    public void BrowsingShowsStatsOrPriceAndWaitsForTheCamera()
    {
        // Car 3 is marked open with power 4, so browsing shows its bars (power 4 reads as 0.4) and
        // the map button, while the closed cars show their price. Car 0 starts at power 0.
        PlayerPrefs.SetInt("carisopen3", 1);
        PlayerPrefs.SetInt("car3.power", 4);
        Assert.Contains("PowerFilled 0", Play("click play"));
        Assert.DoesNotContain("[left]", Play("click right"));
        Assert.Contains("[buyvehicle]  price \"150\"", Play("wait 1", "click right"));
        // The loop reads prices 2 to 6; car 1's price, 150, is checked just above.
        string[] prices = { "", "150", "300", "500", "1000", "2500", "5000" };
        for (int car = 2; car <= 6; car++)
        {
            string screen = Play("wait 1", "click right");
            Assert.Equal(car == 3, screen.Contains("PowerFilled 0.4  SpeedFilled 0"));
            Assert.Equal(car == 3, screen.Contains("[tomaps]"));
            Assert.Equal(car != 3, screen.Contains("[buyvehicle]  price \"" + prices[car] + "\""));
            // The right arrow is missing only at car 6, the last one.
            Assert.Equal(car < 6, screen.Contains("[right]"));
        }
        for (int car = 5; car >= 0; car--)
        {
            // Walking back, every car but 0 shows the left arrow.
            Assert.Equal(car > 0, Play("wait 1", "click left").Contains("[left]"));
        }
        Assert.Contains("[tomaps]", Player.Screen());
    }

    [Theory]
    [InlineData(1, 150)]
    [InlineData(2, 300)]
    [InlineData(3, 500)]
    [InlineData(4, 1000)]
    [InlineData(5, 2500)]
    [InlineData(6, 5000)]
    public void BuyingSpendsThePriceOnlyWithEnoughCoins(int car, int price)
    {
        // One coin short buys nothing. With price + 7 the car opens, exactly the price is taken (7
        // coins left) and the buy button gives way to the map button.
        ToCar(car);
        PlayerPrefs.SetInt("coin", price - 1);
        Play("click buyvehicle");
        Assert.Equal(0, PlayerPrefs.GetInt("carisopen" + car));
        PlayerPrefs.SetInt("coin", price + 7);
        string screen = Play("click buyvehicle");
        Assert.Equal(1, PlayerPrefs.GetInt("carisopen" + car));
        Assert.Contains("coincount \"7\"", screen);
        Assert.Contains("[tomaps]", screen);
    }

    [Theory]
    [InlineData("Powerbutton", "power", "PowerFilled")]
    [InlineData("Speedbutton", "speed", "SpeedFilled")]
    [InlineData("Controlbutton", "control", "ControlFilled")]
    public void UpgradesCostFiftyUpToTen(string button, string stat, string bar)
    {
        // 549 coins pay for ten 50-coin upgrades with 49 left. Eight clicks take the stat to 8;
        // the ninth gives 9 (bar 0.9), and the tenth gives 10, after which the button is gone.
        PlayerPrefs.SetInt("coin", 549);
        ToCar(0);
        for (int i = 0; i < 8; i++)
        {
            Play("click " + button);
        }
        Assert.Contains(bar + " 0.9", Play("click " + button));
        Assert.DoesNotContain("[" + button + "]", Play("click " + button));
        Assert.Equal(10, PlayerPrefs.GetInt("car0." + stat));
        Assert.Equal(49, PlayerPrefs.GetInt("coin"));
        // With the stat back at 3 and 49 coins, below the price, a click must change nothing.
        // Moving right and back refreshes the screen so the button is shown again.
        PlayerPrefs.SetInt("car0." + stat, 3);
        PlayerPrefs.SetInt("coin", 49);
        Play("click right", "wait 1", "click left", "wait 1", "click " + button);
        Assert.Equal(3, PlayerPrefs.GetInt("car0." + stat));
    }

    [Fact]
    public void LockedCarCannotBeUpgraded()
    {
        // Car 2 is not open. Calling the button methods directly, whatever the screen shows, must
        // spend no coins and raise no stat.
        PlayerPrefs.SetInt("coin", 500);
        ToCar(2);
        MenuScript menu = UnityEngine.Object.FindObjectOfType<MenuScript>();
        menu.PowerButton();
        menu.SpeedButton();
        menu.ControlButton();
        Assert.Equal(500, PlayerPrefs.GetInt("coin"));
        Assert.Equal(0, PlayerPrefs.GetInt("car2.speed"));
    }

    [Fact]
    public void RewardedAdGivesCoinsOnceTheServiceIsReady()
    {
        // A first click and a skipped ad give nothing and keep the button. The next click prints
        // the shown ad, removes the button and pays 100 coins.
        Assert.Contains("[reward]", Play("click play", "click reward"));
        Assert.Contains("[reward]", Play("skip reward"));
        Assert.Equal(0, PlayerPrefs.GetInt("coin"));
        Assert.Contains("Ad shown: rewardedVideo", Printed(() => Play("click reward")));
        Assert.DoesNotContain("[reward]", Player.Screen());
        Assert.Equal(100, PlayerPrefs.GetInt("coin"));
    }

    [Fact]
    public void MapChoiceSavesTheCarAndLocksMapsNotReached()
    {
        // With mapisopen at 2, maps 0 to 2 have no lock and maps 3 to 5 do. Clicking tomaps also
        // saves the browsed car as car.
        PlayerPrefs.SetInt("mapisopen", 2);
        PlayerPrefs.SetInt("carisopen1", 1);
        ToCar(1);
        Assert.Equal("canvas3:  [map0]  [map1]  [map2]  [map3]  lock3 1  [map4]  lock4 1  [map5]  lock5 1", Play("click tomaps"));
        Assert.Equal(1, PlayerPrefs.GetInt("car"));
    }

    [Fact]
    public void ButtonOpensTheWebAddress()
    {
        // The opened page is seen only as console output.
        Assert.Equal("Opened https://example.com/\n", Printed(() => Play("click site")));
    }

    [Fact]
    public void OneAdsObjectIsMadeAndKeptThroughLoads()
    {
        // Ads.Inst makes its object from the Ads prefab, hence the (Clone) name, and a 0.1 s wait
        // lets the ad service initialize. After a scene load, making the prefab again must leave
        // the same Inst and only one Ads object.
        Ads ads = Ads.Inst;
        Assert.Equal("Ads(Clone)", ads.gameObject.name);
        Play("wait 0.1");
        Assert.True(UnityEngine.Advertisements.Advertisement.isInitialized);
        SceneManager.LoadScene("menu");
        Play("wait 0.1");
        UnityEngine.Object.Instantiate(Resources.Load("Ads"), Vector3.zero, Quaternion.identity);
        Assert.Same(ads, Ads.Inst);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Ads>());
    }
}
