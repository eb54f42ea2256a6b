using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;


namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// This class allows you to handle the activation, deactivation, 
    /// destruction and reloading of GameObjects with specific timings. 
    /// The list of entries are processed during the Awake function.
    /// </summary>
    public class TimedObjectActivator : MonoBehaviour
    {
        /// <summary>
        /// Defines the various actions that can be performed.
        /// </summary>
        public enum Action
        {
            Activate,

            Deactivate,

            Destroy,

            ReloadLevel,

            Call,
        }


        /// <summary>
        /// Defines the entry data for each action.
        /// </summary>
        [System.Serializable]
        public class Entry
        {
            public GameObject target;

            public Action action;

            public float delay;
        }


        /// <summary>
        /// Wrapper for entry list array.
        /// </summary>
        [System.Serializable]
        public class Entries
        {
            public Entry[] entries;
        }


        public Entries entries = new Entries();


        /// <summary>
        /// Run through the entries in sequence, calling the appropriate coroutine according to the action desired.
        /// </summary>
        private void Awake()
        {
            // Each entry's delay counts from Awake, not from the entry before it, so all the
            // timers run side by side.
            foreach (var entry in entries.entries)
            {
                switch (entry.action)
                {
                    case Action.Activate:
                        StartCoroutine(Activate(entry));
                        break;

                    case Action.Deactivate:
                        StartCoroutine(Deactivate(entry));
                        break;

                    case Action.Destroy:
                        // Destroy takes the delay itself, so no coroutine is needed for this
                        // action.
                        Destroy(entry.target, entry.delay);
                        break;

                    case Action.ReloadLevel:
                        StartCoroutine(ReloadLevel(entry));
                        break;
                }
            }
        }


        /// <summary>
        /// Coroutine for activating the target object.
        /// </summary>
        /// <param name="entry">Entry data.</param>
        /// <returns>IEnumerator.</returns>
        private IEnumerator Activate(Entry entry)
        {
            // WaitForSeconds uses scaled time, so a time scale of zero holds the entry until time
            // runs again.
            yield return new WaitForSeconds(entry.delay);

            // The target must still exist when the delay ends, for example not removed by an
            // earlier Destroy entry.
            entry.target.SetActive(true);
        }


        /// <summary>
        /// Coroutine for de-activating the target object.
        /// </summary>
        /// <param name="entry">Entry data.</param>
        /// <returns>IEnumerator.</returns>
        private IEnumerator Deactivate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);

            entry.target.SetActive(false);
        }


        /// <summary>
        /// Coroutine for restarting the level.
        /// </summary>
        /// <param name="entry">Entry data.</param>
        /// <returns>IEnumerator.</returns>
        private IEnumerator ReloadLevel(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);

            // This reloads the first scene in the loaded list by name, whichever scene holds this
            // object.
            SceneManager.LoadScene(SceneManager.GetSceneAt(0).name); 
        }
    }
}
