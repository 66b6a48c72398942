// Stand-in for UnityEngine.Coroutine and UnityEngine.WaitForSeconds: a running iterator started by
// MonoBehaviour.StartCoroutine and the wait on the stepped clock it may yield.
using System.Collections;

namespace UnityEngine
{
    /// <summary>Suspends a coroutine until the stepped clock (Time) has advanced by the given seconds.</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class Coroutine
    {
        readonly MonoBehaviour m_Owner;
        readonly IEnumerator m_Routine;

        // what the routine waits for
        double m_WaitUntil = double.NegativeInfinity;
        int m_LastFrame = -1;

        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
        }

        /// <summary>Stopped when its behaviour is destroyed or its object is no longer active.</summary>
        internal bool OwnerAlive
        {
            get { return m_Owner != null && m_Owner.gameObject.activeInHierarchy; }
        }

        /// <summary>Called once per frame step: resumes the routine when what it waits for is over.</summary>
        internal void Tick()
        {
            if (m_Done)
                return;
            if (!OwnerAlive)
            {
                m_Done = true;
                return;
            }
            if (m_LastFrame == Time.frameCount)
                return; // already ran this frame (started during it)
            if (Time.timeAsDouble + 1e-6 < m_WaitUntil)
                return;
            Resume();
        }

        internal void Resume()
        {
            m_LastFrame = Time.frameCount;
            m_WaitUntil = double.NegativeInfinity;

            bool more;
            try
            {
                more = m_Routine.MoveNext();
            }
            catch (System.Exception e)
            {
                m_Done = true;
                Debug.LogException(e);
                return;
            }
            if (!more)
            {
                m_Done = true;
                return;
            }

            object current = m_Routine.Current;
            WaitForSeconds wait = current as WaitForSeconds;
            if (wait != null)
            {
                m_WaitUntil = Time.timeAsDouble + wait.m_Seconds;
                return;
            }
            // null or anything else: the next frame
        }
    }
}
