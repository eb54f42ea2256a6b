using UnityEngine;


namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Class that allows specification of an amount of time after which the attached GameObject will get destroyed.
    /// </summary>
    public class TimedObjectDestructor : MonoBehaviour
    {
        [SerializeField] private bool m_DetachChildren;     // Whether the GameObject should be detached from the children.
        /// <summary>
        /// The timeout counts in seconds from Awake. Invoke finds DestroyNow by its name as a
        /// string, so renaming that method stops the destruction.
        /// </summary>
        [SerializeField] private float m_TimeOut = 1.0f;    // The time after which the GameObject should be destroyed.


        /// <summary>
        /// Start the destruction timer.
        /// </summary>
        private void Awake()
        {
            // Lets the GameObject set up a timed self destruct
            Invoke("DestroyNow", m_TimeOut);
        }


        /// <summary>
        /// Detach children if necessary, then destroy the GameObject.
        /// </summary>
        private void DestroyNow()
        {
            // Detaching first lets the children live on instead of being destroyed with this
            // object.
            if (m_DetachChildren)
            {
                transform.DetachChildren();
            }
            DestroyObject(gameObject);
        }
    }
}
