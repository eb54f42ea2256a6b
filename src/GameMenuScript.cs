/*
 * Runs one level's countdown, pause and end screens, and coin payout. While TimerOn is set,
 * FixedUpdate counts timer down from LevelTime; pause, win and lose clear TimerOn, and running out
 * calls lose. win turns the seconds left into coins, and NextLevel adds them to the saved coin
 * total before it advances the saved map index and reloads the game scene. Rewarded ads can reset
 * the clock or double the coins, and pausing, winning and losing each try an interstitial ad about
 * one time in four.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class GameMenuScript : MonoBehaviour {

	public Canvas RCCCanvas;
	public Canvas WinCanvas;
	public Canvas LoseCanvas;
    public Canvas PauseCanvas;


    public float LevelTime = 120f;
    private TimeSpan timespan;
    private bool _pause;
    private float timer;
    public Text Timer;
    private bool TimerOn;

    public Button reward;
    public Text rewardtext;

    public Button pause_mm;
    public Button pause_res;
    public Button pause_con;

    public Button lose_mm;
    public Button lose_res;

    public Button win_con;
    public Button rewardc;

    private int coins;


    void Start()
    {
        _pause = false;
		RCCCanvas.enabled = true;
		WinCanvas.enabled = false;
		LoseCanvas.enabled = false;

        PauseCanvas.enabled = false;

        timer = LevelTime;
        TimerOn = true;
    }

    void FixedUpdate()
    {
        if (TimerOn)
        {
            timer -= Time.fixedDeltaTime;
            // timer holds seconds but FromMinutes reads it as minutes, so the first two fields of
            // the text show minutes:seconds; 90.5 gives 01:30:30, which shows as 01:30.
            timespan = TimeSpan.FromMinutes(timer);
            string[] sec = timespan.ToString().Split(':');
            Timer.text = sec[0] + ":" + sec[1];

            // lose clears TimerOn, so this branch runs once.
            if (timer < 0)
            {
                Timer.text = "0.00";
                lose();
            }
            else if(timer < LevelTime/2)
            {
                reward.gameObject.SetActive(true);
            }
        }  
    }

    public void Pause()
    {
        pause();
    }

    
    public void NextLevel ()
	{
        // coins is set only by win, so this banks the win payout, doubled if the rewarded ad was
        // watched.
        PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin")+coins);

        // The saved map index wraps to 0 after 5; otherwise it advances and raises mapisopen when
        // the new index passes it.
        if (PlayerPrefs.GetInt("map") != 5)
        {
            PlayerPrefs.SetInt("map", PlayerPrefs.GetInt("map")+1);
            if(PlayerPrefs.GetInt("map") > PlayerPrefs.GetInt("mapisopen"))
            {
                PlayerPrefs.SetInt("mapisopen", PlayerPrefs.GetInt("map"));
            }
        }else
        {
            PlayerPrefs.SetInt("map", 0);
        }
        SceneManager.LoadScene("game");
    }

    public void MainMenu ()
	{
        SceneManager.LoadScene("menu");
    }

	public void Restart ()
	{
        SceneManager.LoadScene("game");
    }     

	private void pause ()
	{    
		// Calling this a second time hides the pause screen and restarts the timer.
		if (_pause)
        {
            PauseCanvas.enabled = false;
            RCCCanvas.enabled = true;
            _pause = false;
            TimerOn = true;
        }
        else
        {
            ButtonOnEnable(pause_mm, 0);
            ButtonOnEnable(pause_res, 1);
            ButtonOnEnable(pause_con, 2);

            PauseCanvas.enabled = true;
            RCCCanvas.enabled = false;
            _pause = true;
            TimerOn = false;

            // Range(0, 4) yields 0 to 3, so an ad is tried on about one pause in four.
            if (UnityEngine.Random.Range(0, 4) == 1)
            {
                Ads.Inst.ShowAd();
            }
        }
	}

	public void win ()
	{
        GameObject car = FindObjectOfType<StartScript>().car;
        // A kinematic Rigidbody is no longer moved by physics, so the car stays still behind the
        // end screen.
        car.GetComponent<Rigidbody>().isKinematic = true;

        RCCCanvas.enabled = false;
		WinCanvas.enabled = true;
        TimerOn = false;

        ButtonOnEnable(win_con, 0);
        ButtonOnEnable(rewardc, 1);

        // The cast applies before doubling: 37.8 seconds left gives 37 * 2 = 74 coins.
        coins = (int)timer * 2;
        ShowReward(coins);

        if (UnityEngine.Random.Range(0, 4) == 1)
        {
            Ads.Inst.ShowAd();
        }
    }

	public void lose ()
	{
        GameObject car = FindObjectOfType<StartScript>().car;
        car.GetComponent<Rigidbody>().isKinematic = true;

        RCCCanvas.enabled = false;
		LoseCanvas.enabled = true;
        TimerOn = false;

        ButtonOnEnable(lose_mm, 0);
        ButtonOnEnable(lose_res, 1);

        reward.gameObject.SetActive(false);

        if (UnityEngine.Random.Range(0, 4) == 1)
        {
            Ads.Inst.ShowAd();
        }
    }

    void ShowReward(int coins)
    {
        // Cuts timer's text at the first '.' to show whole seconds, so 37.8 shows as 37.
        string[] seconds = timer.ToString().Split('.');
        rewardtext.text = "Time - " + seconds[0]+" sec" + "\nReward - " + coins+ " coins";
    }

    public void RewardTime()
    {
        Ads.Inst.RewardedAd(() =>
        {
            // This sets the clock back to the full level time rather than adding to what is left.
            // It happens only when a rewarded ad is watched to its end.
            timer = LevelTime;
            reward.gameObject.SetActive(false);
        });
    }

    public void RewardCoin()
    {
        Ads.Inst.RewardedAd(() =>
        {
            // Doubles the payout win computed; hiding the button stops this button from doubling
            // it again.
            coins *= 2;
            ShowReward(coins);
            rewardc.gameObject.SetActive(false);
        });
    }
    public void ButtonOnEnable(Button button, int id)
    {
        // Each button starts at zero scale and grows to full size with an elastic ease, and id
        // delays it by 0.1 s per step so the buttons on one screen appear one after another.
        button.transform.localScale = Vector3.zero;
        iTween.ScaleTo(button.gameObject, iTween.Hash(
                                                "x", 1f, 
                                                "y", 1f, 
                                                "z", 1f, 
                                                "time", 0.3f, 
                                                "delay", id*0.1f, 
                                                "easetype", iTween.EaseType.easeOutElastic
                                                ));
    }
}
