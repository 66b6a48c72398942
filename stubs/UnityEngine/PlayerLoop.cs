// Stand-in for the engine's player loop: what the Unity player does once per frame. The host (or a
// test) calls PlayerLoop.Step to run one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pendingDestroy = new List<Object>();

        internal static bool InStep { get; private set; }

        /// <summary>
        /// Runs one frame of the given length: advances the clock (Time), runs Start (once) and
        /// Update of the active behaviours, resumes the coroutines, advances the
        /// LeanTween tweens, then destroys what Destroy marked during the frame.
        /// </summary>
        public static void Step(float seconds)
        {
            InStep = true;
            try
            {
                Time.frameCount++;
                Time.timeAsDouble += seconds;

                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (IsRunning(mb) && !mb.m_Started)
                        mb.RunStart();
                }
                foreach (MonoBehaviour mb in behaviours.ToArray())
                {
                    if (IsRunning(mb) && mb.m_Started)
                        mb.RunUpdate();
                }

                foreach (Coroutine co in coroutines.ToArray())
                    co.Tick();
                coroutines.RemoveAll(c => c.m_Done);

                LeanTween.Advance();
            }
            finally
            {
                InStep = false;
                Object[] toDestroy = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in toDestroy)
                    Object.DestroyImmediate(o);
            }
        }

        static bool IsRunning(MonoBehaviour mb)
        {
            return mb != null && mb.m_Awoken && mb.gameObject.activeInHierarchy;
        }

        internal static void Register(MonoBehaviour mb)
        {
            behaviours.Add(mb);
        }

        internal static void Unregister(MonoBehaviour mb)
        {
            behaviours.Remove(mb);
        }

        internal static void AddCoroutine(Coroutine co)
        {
            coroutines.Add(co);
        }

        internal static void DeferDestroy(Object obj)
        {
            if (!pendingDestroy.Contains(obj))
                pendingDestroy.Add(obj);
        }
    }
}
