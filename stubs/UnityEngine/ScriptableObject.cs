// Stand-in for UnityEngine.ScriptableObject: a data asset (loaded by Resources or created in code);
// its OnEnable message runs when it is loaded, created or copied.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)ObjectCopier.CreateInstance(type);
            so.name = string.Empty;
            so.CallOnEnable();
            return so;
        }

        internal void CallOnEnable()
        {
            SendMessageIfPresent("OnEnable");
        }
    }
}
