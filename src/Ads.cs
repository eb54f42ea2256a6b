/*
 * Keeps a single ad object alive across scene loads and wraps Unity Ads calls for plain and
 * rewarded video. Callers reach it through Inst, which spawns the object from a Resources prefab
 * on first use, and that copy's Awake records itself as the shared instance.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class Ads : MonoBehaviour {

    private static Ads inst;

    public static Ads Inst
    {
        get
        {
            if (inst != null)
                return inst;
            // Relies on Awake running inside Instantiate to set inst before the next line returns
            // it.
            create();
            return inst;
        }
    }


    private void Awake()
    {
        if(inst != null)
        {
            // A later copy removes itself so only the first registered instance survives.
            Destroy(gameObject);
        }
        else
        {
            inst = this;
            DontDestroyOnLoad(gameObject);
        }
    }



    void Start()
    {
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize("YOUR_GAME_ID");   
        }
    }

    private static void create()
    {
        GameObject obj = Resources.Load("Ads") as GameObject;
        Instantiate(obj, Vector3.zero, Quaternion.identity);
    }

    public void ShowAd()
    {
        if (Advertisement.IsReady("video"))
        {
            Advertisement.Show("video");
        }
    }

    public bool RewardedAd(System.Action reward)
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // The reward is given only once the player has watched the ad to its end.
            Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = result =>
            {
                if (result == ShowResult.Finished)
                {
                    reward();
                }
            }});
            return true;
        }
        // False means nothing was shown and the reward callback will never run.
        return false;
    }
}
