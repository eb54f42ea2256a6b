/*
 * Runs a menu of three screens, shown one at a time by enabling one canvas: a start screen, a car
 * garage and a map picker. All lasting state is kept in PlayerPrefs: the coin balance, ownership
 * of cars 1 to 6 (carisopenN), each car's power, speed and control levels (carN.stat, 0 to 10),
 * the highest unlocked map (mapisopen), and the chosen car and map handed to the game scene. In
 * the garage, Next and Prev change carindex, start the camera glide to campos[carindex], and call
 * FilledRefresh and buttonsenabled to redraw the stat bars and swap the upgrade panel for the buy
 * button. Purchases, upgrades and ad rewards write the new balance to PlayerPrefs first and then
 * call CoinRefresh, so the label matches what is stored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class MenuScript : MonoBehaviour
{
    /// <summary>
    /// Start shows this canvas and ToCars hides it; the three canvases act as the three menu
    /// screens.
    /// </summary>
    public Canvas canvas1;
    /// <summary>
    /// Enabled by ToCars and disabled by ToMaps.
    /// </summary>
    public Canvas canvas2;
    /// <summary>
    /// Enabled only by ToMaps.
    /// </summary>
    public Canvas canvas3;

    public GameObject cam;
    /// <summary>
    /// One camera stop per car index from 0 to 6. MoveCamera reads campos[carindex], so this needs
    /// at least seven entries.
    /// </summary>
    public Transform[] campos = new Transform[7];
    public Button tomaps;

    public int carindex;

    /// <summary>
    /// True while MoveCamera is running. Next and Prev do nothing while it is set, so carindex
    /// cannot change in the middle of a glide.
    /// </summary>
    private bool CorOn;

    public Text coincount,price;

    public Image PowerFilled, SpeedFilled, ControlFilled;

    /// <summary>
    /// getcarchar fills these from PlayerPrefs for the car on display. They are floats so that
    /// power / 10 in FilledRefresh gives a fractional fill: 3 gives 0.3, not 0.
    /// </summary>
    private float power, speed, control;

    /// <summary>
    /// Price text for each car, indexed by carindex, which ShowCarButtons shows for locked cars.
    /// The amounts actually charged are the constants in BuyVehicle, so the two must be kept in
    /// agreement.
    /// </summary>
    public string[] Price = new string[7];

    public Button Powerbutton, Speedbutton, Controlbutton, buyvehicle;

    /// <summary>
    /// One image per map index from 0 to 5, toggled by ToMaps.
    /// </summary>
    public Image[] MapButton = new Image[6];

    public GameObject panel;

    public Button left, right, reward;

    
    /// <summary>
    /// Resets the screens and carindex, seeds PlayerPrefs on the first run only, then draws the
    /// coins, bars and buttons for car 0.
    /// </summary>
    void Start ()
    {
        Application.targetFrameRate = 60;
        canvas1.enabled = true;
        canvas2.enabled = false;
        canvas3.enabled = false;

        carindex = 0;

        // The wasingame key records that defaults were written; without this guard every launch
        // would reset coins and progress. Keys for cars 3 to 6 are not seeded here.
        // PlayerPrefs.GetInt returns 0 for a missing key, so those cars still read as locked with
        // zero stats.
        if (!PlayerPrefs.HasKey("wasingame"))
        {
            PlayerPrefs.SetInt("wasingame", 1);

            PlayerPrefs.SetInt("mapisopen", 0);
            PlayerPrefs.SetInt("coin", 0);

            PlayerPrefs.SetInt("carisopen1", 0);
            PlayerPrefs.SetInt("carisopen2", 0);

            PlayerPrefs.SetInt("car0.power", 0);
            PlayerPrefs.SetInt("car0.speed", 0);
            PlayerPrefs.SetInt("car0.control", 0);
        }

        // carindex must be set before these calls, because FilledRefresh and buttonsenabled both
        // read it.
        CoinRefresh();
        FilledRefresh();
        buttonsenabled();
    }

    /// <summary>
    /// Opens the garage. It glides the camera to the current car, hides the left arrow as for the
    /// first car, and shows the reward button again after Reward has hidden it.
    /// </summary>
    public void ToCars()
    {
        canvas1.enabled = false;
        canvas2.enabled = true;
        canvas3.enabled = false;

        StartCoroutine(MoveCamera());

        left.gameObject.SetActive(false);

        reward.gameObject.SetActive(true);
    }

    /// <summary>
    /// Opens the map picker and saves carindex under the key car, which StartScript reads in the
    /// game scene.
    /// </summary>
    public void ToMaps()
    {
        canvas2.enabled = false;
        canvas3.enabled = true;

        PlayerPrefs.SetInt("car", carindex);

        // Maps 0 through mapisopen have their image hidden and the rest have it shown. For
        // example, mapisopen 2 hides images 0 to 2 and shows 3 to 5.
        for (int index = 0; index < 6; ++index)
        {
           if(PlayerPrefs.GetInt("mapisopen") >= index)
            {
                MapButton[index].gameObject.SetActive(false);
            }
            else
            {
                MapButton[index].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Unlocks the car on display if the balance covers its cost: 150, 300, 500, 1000, 2500 or 5000
    /// coins for cars 1 to 6. Car 0 has no branch, and a press the balance cannot cover changes
    /// nothing. For example, 400 coins on car 2 unlocks it and leaves 100.
    /// </summary>
    public void BuyVehicle()
    {
        // Each branch tests a different carindex, so at most one of them runs per press.
        if (carindex == 1 && PlayerPrefs.GetInt("coin") >= 150)
        {
            // The car's stats are reset to 0, buttonsenabled swaps the buttons, and only then are
            // the coins deducted.
            PlayerPrefs.SetInt("carisopen1",1);

            PlayerPrefs.SetInt("car1.power", 0);
            PlayerPrefs.SetInt("car1.speed", 0);
            PlayerPrefs.SetInt("car1.control", 0);

            // This runs after carisopen1 is written, so it sees the car as owned and shows the
            // upgrade panel.
            buttonsenabled();

            // Reads, reduces and writes back the stored balance. The >= 150 test above keeps it
            // from going below zero.
            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 150);

            CoinRefresh();
        }
        if (carindex == 2 && PlayerPrefs.GetInt("coin") >= 300)
        {
            PlayerPrefs.SetInt("carisopen2", 1);

            PlayerPrefs.SetInt("car2.power", 0);
            PlayerPrefs.SetInt("car2.speed", 0);
            PlayerPrefs.SetInt("car2.control", 0);

            buttonsenabled();

            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 300);

            CoinRefresh();
        }
        if (carindex == 3 && PlayerPrefs.GetInt("coin") >= 500)
        {
            PlayerPrefs.SetInt("carisopen3", 1);

            PlayerPrefs.SetInt("car3.power", 0);
            PlayerPrefs.SetInt("car3.speed", 0);
            PlayerPrefs.SetInt("car3.control", 0);

            buttonsenabled();

            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 500);

            CoinRefresh();
        }
        if (carindex == 4 && PlayerPrefs.GetInt("coin") >= 1000)
        {
            PlayerPrefs.SetInt("carisopen4", 1);

            PlayerPrefs.SetInt("car4.power", 0);
            PlayerPrefs.SetInt("car4.speed", 0);
            PlayerPrefs.SetInt("car4.control", 0);

            buttonsenabled();

            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 1000);

            CoinRefresh();
        }
        if (carindex == 5 && PlayerPrefs.GetInt("coin") >= 2500)
        {
            PlayerPrefs.SetInt("carisopen5", 1);

            PlayerPrefs.SetInt("car5.power", 0);
            PlayerPrefs.SetInt("car5.speed", 0);
            PlayerPrefs.SetInt("car5.control", 0);

            buttonsenabled();

            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 2500);

            CoinRefresh();
        }
        if (carindex == 6 && PlayerPrefs.GetInt("coin") >= 5000)
        {
            PlayerPrefs.SetInt("carisopen6", 1);

            PlayerPrefs.SetInt("car6.power", 0);
            PlayerPrefs.SetInt("car6.speed", 0);
            PlayerPrefs.SetInt("car6.control", 0);

            buttonsenabled();

            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 5000);

            CoinRefresh();
        }
    }

    /// <summary>
    /// Moves to the next car unless it is already at 6 or a glide is running. The coroutine starts
    /// before carindex++, which still works: its first step runs at once with i = 0, a Lerp that
    /// does not move the camera, and later frames read the new index.
    /// </summary>
    public void Next()
    { 
        if(carindex < 6 && CorOn == false)
        {
            StartCoroutine(MoveCamera());
            carindex++;
            FilledRefresh();
            buttonsenabled();

            left.gameObject.SetActive(true);
        }

        // Checked after the increment, so reaching car 6 hides the right arrow in the same press.
        if(carindex == 6)
        {
            right.gameObject.SetActive(false);
            buttonsenabled();
        }
    }

    /// <summary>
    /// Mirrors Next: steps down toward 0, shows the right arrow again, and hides the left arrow on
    /// reaching car 0.
    /// </summary>
    public void Prev()
    {
        if (carindex > 0 && CorOn == false)
        {
            StartCoroutine(MoveCamera());
            carindex--;
            FilledRefresh();
            buttonsenabled();

            right.gameObject.SetActive(true);
        }

        if (carindex == 0)
        {
            buttonsenabled();
            left.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Picks the upgrade panel or the buy button for the car on display. Car 0 is always open, and
    /// cars 1 to 6 are open when carisopenN is 1. An index outside 0 to 6 matches no branch and
    /// leaves the buttons as they were.
    /// </summary>
    void buttonsenabled()
    {
        if(carindex == 1)
        {
            if(PlayerPrefs.GetInt("carisopen1") == 1)
            {
                ShowCarButtons(true);
            }
            else
            {
                ShowCarButtons(false);
            }
        }
        if (carindex == 2)
        {
            if (PlayerPrefs.GetInt("carisopen2") == 1)
            {
                ShowCarButtons(true);
            }
            else
            {
                ShowCarButtons(false);
            }
        }
        if (carindex == 3)
        {
            if (PlayerPrefs.GetInt("carisopen3") == 1)
            {
                ShowCarButtons(true);
            }
            else
            {
                ShowCarButtons(false);
            }
        }
        if (carindex == 4)
        {
            if (PlayerPrefs.GetInt("carisopen4") == 1)
            {
                ShowCarButtons(true);
            }
            else
            {
                ShowCarButtons(false);
            }
        }
        if (carindex == 5)
        {
            if (PlayerPrefs.GetInt("carisopen5") == 1)
            {
                ShowCarButtons(true);
            }
            else
            {
                ShowCarButtons(false);
            }
        }
        if (carindex == 6)
        {
            if (PlayerPrefs.GetInt("carisopen6") == 1)
            {
                ShowCarButtons(true);
            }
            else
            {
                ShowCarButtons(false);
            }
        }

        if(carindex == 0)
        {
            ShowCarButtons(true);
        }
    }

    /// <summary>
    /// Open shows the upgrade panel and the map button and hides the buy button. Locked does the
    /// reverse and writes that car's Price text into the label.
    /// </summary>
    void ShowCarButtons(bool isOpen)
    {
        if(isOpen)
        {
            panel.SetActive(true);
            tomaps.gameObject.SetActive(true);
            buyvehicle.gameObject.SetActive(false);
        }
        else
        {
            panel.SetActive(false);
            tomaps.gameObject.SetActive(false);
            buyvehicle.gameObject.SetActive(true);
            price.text = Price[carindex];
        }
    }

    /// <summary>
    /// Stores the map under the key map for StartScript and loads the game scene, but only for a
    /// map at or below mapisopen; a locked map does nothing.
    /// </summary>
    public void MapChoise(int map)
    {
        if(PlayerPrefs.GetInt("mapisopen") >= map)
        {
            PlayerPrefs.SetInt("map", map);
            SceneManager.LoadScene("game");
        }
    }

    /// <summary>
    /// Buys one power level for 50 coins, up to a limit of 10. Car 0 needs no ownership check,
    /// while cars 1 to 6 need carisopenN to be 1. For example, with 120 coins and power 9, power
    /// becomes 10, coins drop to 70, and FilledRefresh hides the power button. A press that fails
    /// any test changes nothing.
    /// </summary>
    public void PowerButton()
    {
        if (PlayerPrefs.GetInt("coin") >= 50)
        {
            if (carindex == 0 && PlayerPrefs.GetInt("car0.power") < 10)
            {
                PlayerPrefs.SetInt("car0.power", PlayerPrefs.GetInt("car0.power") + 1);
                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 50);
                CoinRefresh();
                FilledRefresh();
            }
            else if (carindex == 1 && PlayerPrefs.GetInt("car1.power") < 10 && PlayerPrefs.GetInt("carisopen1") == 1)
            {
                PlayerPrefs.SetInt("car1.power", PlayerPrefs.GetInt("car1.power") + 1);
                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 50);
                CoinRefresh();
                FilledRefresh();
            }
            else if (carindex == 2 && PlayerPrefs.GetInt("car2.power") < 10 && PlayerPrefs.GetInt("carisopen2") == 1)
            {
                PlayerPrefs.SetInt("car2.power", PlayerPrefs.GetInt("car2.power") + 1);
                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 50);
                CoinRefresh();
                FilledRefresh();
            }
            else if (carindex == 3 && PlayerPrefs.GetInt("car3.power") < 10 && PlayerPrefs.GetInt("carisopen3") == 1)
            {
                PlayerPrefs.SetInt("car3.power", PlayerPrefs.GetInt("car3.power") + 1);
                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 50);
                CoinRefresh();
                FilledRefresh();
            }
            else if (carindex == 4 && PlayerPrefs.GetInt("car4.power") < 10 && PlayerPrefs.GetInt("carisopen4") == 1)
            {
                PlayerPrefs.SetInt("car4.power", PlayerPrefs.GetInt("car4.power") + 1);
                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 50);
                CoinRefresh();
                FilledRefresh();
            }
            else if (carindex == 5 && PlayerPrefs.GetInt("car5.power") < 10 && PlayerPrefs.GetInt("carisopen5") == 1)
            {
                PlayerPrefs.SetInt("car5.power", PlayerPrefs.GetInt("car5.power") + 1);
                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 50);
                CoinRefresh();
                FilledRefresh();
            }
            else if (carindex == 6 && PlayerPrefs.GetInt("car6.power") < 10 && PlayerPrefs.GetInt("carisopen6") == 1)
            {
                PlayerPrefs.SetInt("car6.power", PlayerPrefs.GetInt("car6.power") + 1);
                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 50);
                CoinRefresh();
                FilledRefresh();
            }
        }
    }

    /// <summary>
    /// Follows the same rules as PowerButton, applied to the speed keys.
    /// </summary>
    public void SpeedButton()
    {
        if (PlayerPrefs.GetInt("coin") >= 50)
        {
            if (carindex == 0 && PlayerPrefs.GetInt("car0.speed") < 10)
            {
                PlayerPrefs.SetInt("car0.speed", PlayerPrefs.GetInt("car0.speed") + 1);
                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 50);
                CoinRefresh();
                FilledRefresh();
            }
            else if (carindex == 1 && PlayerPrefs.GetInt("car1.speed") < 10 && PlayerPrefs.GetInt("carisopen1") == 1)
            {
                PlayerPrefs.SetInt("car1.speed", PlayerPrefs.GetInt("car1.speed") + 1);
                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 50);
                CoinRefresh();
                FilledRefresh();
            }
            else if (carindex == 2 && PlayerPrefs.GetInt("car2.speed") < 10 && PlayerPrefs.GetInt("carisopen2") == 1)
            {
                PlayerPrefs.SetInt("car2.speed", PlayerPrefs.GetInt("car2.speed") + 1);
                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 50);
                CoinRefresh();
                FilledRefresh();
            }
            // From here on the branches are separate ifs rather than else-ifs. carindex matches at
            // most one of them, so the result is the same.
            if (carindex == 3 && PlayerPrefs.GetInt("car3.speed") < 10 && PlayerPrefs.GetInt("carisopen3") == 1)
            {
                PlayerPrefs.SetInt("car3.speed", PlayerPrefs.GetInt("car3.speed") + 1);
                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 50);
                CoinRefresh();
                FilledRefresh();
            }
            if (carindex == 4 && PlayerPrefs.GetInt("car4.speed") < 10 && PlayerPrefs.GetInt("carisopen4") == 1)
            {
                PlayerPrefs.SetInt("car4.speed", PlayerPrefs.GetInt("car4.speed") + 1);
                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 50);
                CoinRefresh();
                FilledRefresh();
            }
            if (carindex == 5 && PlayerPrefs.GetInt("car5.speed") < 10 && PlayerPrefs.GetInt("carisopen5") == 1)
            {
                PlayerPrefs.SetInt("car5.speed", PlayerPrefs.GetInt("car5.speed") + 1);
                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 50);
                CoinRefresh();
                FilledRefresh();
            }
            if (carindex == 6 && PlayerPrefs.GetInt("car6.speed") < 10 && PlayerPrefs.GetInt("carisopen6") == 1)
            {
                PlayerPrefs.SetInt("car6.speed", PlayerPrefs.GetInt("car6.speed") + 1);
                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 50);
                CoinRefresh();
                FilledRefresh();
            }
        }
    }

    /// <summary>
    /// Follows the same rules as PowerButton, applied to the control keys.
    /// </summary>
    public void ControlButton()
    {
        if (PlayerPrefs.GetInt("coin") >= 50)
        {
            if (carindex == 0 && PlayerPrefs.GetInt("car0.control") < 10)
            {
                PlayerPrefs.SetInt("car0.control", PlayerPrefs.GetInt("car0.control") + 1);
                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 50);
                CoinRefresh();
                FilledRefresh();
            }
            else if (carindex == 1 && PlayerPrefs.GetInt("car1.control") < 10 && PlayerPrefs.GetInt("carisopen1") == 1)
            {
                PlayerPrefs.SetInt("car1.control", PlayerPrefs.GetInt("car1.control") + 1);
                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 50);
                CoinRefresh();
                FilledRefresh();
            }
            else if (carindex == 2 && PlayerPrefs.GetInt("car2.control") < 10 && PlayerPrefs.GetInt("carisopen2") == 1)
            {
                PlayerPrefs.SetInt("car2.control", PlayerPrefs.GetInt("car2.control") + 1);
                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 50);
                CoinRefresh();
                FilledRefresh();
            }
            if (carindex == 3 && PlayerPrefs.GetInt("car3.control") < 10 && PlayerPrefs.GetInt("carisopen3") == 1)
            {
                PlayerPrefs.SetInt("car3.control", PlayerPrefs.GetInt("car3.control") + 1);
                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 50);
                CoinRefresh();
                FilledRefresh();
            }
            if (carindex == 4 && PlayerPrefs.GetInt("car4.control") < 10 && PlayerPrefs.GetInt("carisopen4") == 1)
            {
                PlayerPrefs.SetInt("car4.control", PlayerPrefs.GetInt("car4.control") + 1);
                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 50);
                CoinRefresh();
                FilledRefresh();
            }
            if (carindex == 5 && PlayerPrefs.GetInt("car5.control") < 10 && PlayerPrefs.GetInt("carisopen5") == 1)
            {
                PlayerPrefs.SetInt("car5.control", PlayerPrefs.GetInt("car5.control") + 1);
                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 50);
                CoinRefresh();
                FilledRefresh();
            }
            if (carindex == 6 && PlayerPrefs.GetInt("car6.control") < 10 && PlayerPrefs.GetInt("carisopen6") == 1)
            {
                PlayerPrefs.SetInt("car6.control", PlayerPrefs.GetInt("car6.control") + 1);
                PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") - 50);
                CoinRefresh();
                FilledRefresh();
            }
        }
    }

    /// <summary>
    /// Reloads the stats of the car on display and turns each into a bar fill from 0 to 1; speed 7
    /// gives 0.7. A stat at 10 hides its upgrade button, in addition to the &lt; 10 checks in the
    /// upgrade methods.
    /// </summary>
    void FilledRefresh()
    {
        getcarchar(carindex);

        PowerFilled.fillAmount = power / 10;
        SpeedFilled.fillAmount = speed / 10;
        ControlFilled.fillAmount = control / 10;

        if(power == 10)
        {
            Powerbutton.gameObject.SetActive(false);
        }
        else
        {
            Powerbutton.gameObject.SetActive(true);
        }

        if(speed == 10)
        {
            Speedbutton.gameObject.SetActive(false);
        }
        else
        {
            Speedbutton.gameObject.SetActive(true);
        }

        if (control == 10)
        {
            Controlbutton.gameObject.SetActive(false);
        }
        else
        {
            Controlbutton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Copies the three stored levels for the given car into power, speed and control. An index
    /// outside 0 to 6 leaves the previous values in place.
    /// </summary>
    public void getcarchar(int index)
    {
        if (index == 0)
        {
            power = PlayerPrefs.GetInt("car0.power");
            speed = PlayerPrefs.GetInt("car0.speed");
            control = PlayerPrefs.GetInt("car0.control");
        }
        else if (index == 1)
        {
            power = PlayerPrefs.GetInt("car1.power");
            speed = PlayerPrefs.GetInt("car1.speed");
            control = PlayerPrefs.GetInt("car1.control");
        }
        else if (index == 2)
        {
            power = PlayerPrefs.GetInt("car2.power");
            speed = PlayerPrefs.GetInt("car2.speed");
            control = PlayerPrefs.GetInt("car2.control");
        }
        if (index == 3)
        {
            power = PlayerPrefs.GetInt("car3.power");
            speed = PlayerPrefs.GetInt("car3.speed");
            control = PlayerPrefs.GetInt("car3.control");
        }
        if (index == 4)
        {
            power = PlayerPrefs.GetInt("car4.power");
            speed = PlayerPrefs.GetInt("car4.speed");
            control = PlayerPrefs.GetInt("car4.control");
        }
        if (index == 5)
        {
            power = PlayerPrefs.GetInt("car5.power");
            speed = PlayerPrefs.GetInt("car5.speed");
            control = PlayerPrefs.GetInt("car5.control");
        }
        if (index == 6)
        {
            power = PlayerPrefs.GetInt("car6.power");
            speed = PlayerPrefs.GetInt("car6.speed");
            control = PlayerPrefs.GetInt("car6.control");
        }
    }

    void CoinRefresh()
    {
        coincount.text = PlayerPrefs.GetInt("coin").ToString();
    }

    /// <summary>
    /// Glides the camera toward campos[carindex] for about one second. Each frame it moves a
    /// fraction i of the remaining distance, and i grows by the frame time. At 60 fps i rises by
    /// about 0.017 per frame, so early steps are small and late steps close most of the gap.
    /// </summary>
    IEnumerator MoveCamera()
    {
        CorOn = true;
        for (float i = 0; i < 1f; i += Time.deltaTime)
        {
            // carindex is read on every frame, so changing it during the glide would change the
            // target; CorOn stops Next and Prev from doing that.
            cam.transform.position = Vector3.Lerp(cam.transform.position, campos[carindex].position, i);
            yield return null;
        }
        CorOn = false;
    }

    /// <summary>
    /// Asks Ads.Inst for a rewarded ad. The callback adds 100 coins, refreshes the label and hides
    /// the reward button until ToCars shows it again. Whether and when the callback runs is decided
    /// by RewardedAd.
    /// </summary>
    public void Reward()
    {
        Ads.Inst.RewardedAd(() =>
        {
            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin") + 100);
            CoinRefresh();
            reward.gameObject.SetActive(false);
        });
    }
    /// <summary>
    /// Passes the given string unchanged to Application.OpenURL.
    /// </summary>
    public void OpenUrl(string URL)
	        {
	            Application.OpenURL(URL);
	        }
}
