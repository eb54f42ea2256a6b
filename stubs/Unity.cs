// Stand-in for the Unity engine (not Unity itself): the UI components, events and scene loads
// that the scripts use.
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public float fillAmount = 1f;
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    // A load happens at the end of the frame: the old scene's objects go, but for those kept.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.nextScene = sceneName;
        }

        public static Scene GetSceneAt(int index)
        {
            return new Scene { name = Engine.scene };
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Skipped, Finished }

    public class ShowOptions
    {
        public System.Action<ShowResult> resultCallback { get; set; }
    }

    // Stand-in for the ad service: no ad is fetched; the service is ready once initialised, and
    // showing an ad prints its placement. The player watches each ad to its end unless the host
    // sets skip.
    public static class Advertisement
    {
        public static bool skip;

        public static bool isInitialized { get; internal set; }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return isInitialized;
        }

        public static void Show(string placementId)
        {
            Show(placementId, null);
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            System.Console.WriteLine("Ad shown: " + placementId + (skip ? ", skipped" : ""));
            showOptions?.resultCallback?.Invoke(skip ? ShowResult.Skipped : ShowResult.Finished);
        }
    }
}
