// Stand-in for UnityEngine.MonoBehaviour: a scripted component. The engine messages Awake, Start,
// Update and OnDestroy are found by name (any visibility) and called as the engine calls them;
// StartCoroutine runs an iterator on the frame step (see PlayerLoop).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool m_Awoken;
        internal bool m_Started;

        /// <summary>
        /// Starts a coroutine: it runs at once up to its first yield, then resumes on the frame
        /// steps (null: next frame; WaitForSeconds: on the stepped clock).
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
                return null;
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogErrorFormat("Coroutine couldn't be started because the game object '{0}' is inactive!", name);
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            PlayerLoop.AddCoroutine(co);
            co.Resume();
            return co;
        }

        internal void RunAwake()
        {
            m_Awoken = true;
            SendMessageIfPresent("Awake");
        }

        internal void RunStart()
        {
            m_Started = true;
            SendMessageIfPresent("Start");
        }

        internal void RunUpdate()
        {
            SendMessageIfPresent("Update");
        }

        /// <summary>OnDestroy runs only for a behaviour that had its Awake, as in the engine.</summary>
        internal override void DestroyNow()
        {
            if (m_Destroyed)
                return;
            if (m_Awoken)
                SendMessageIfPresent("OnDestroy");
            base.DestroyNow();
            PlayerLoop.Unregister(this);
        }
    }
}
