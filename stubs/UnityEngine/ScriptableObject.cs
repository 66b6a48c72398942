// Stand-in for UnityEngine.ScriptableObject: a data asset (loaded by Resources); its OnEnable
// message runs when it is loaded or copied.

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        internal void CallOnEnable()
        {
            SendMessageIfPresent("OnEnable");
        }
    }
}
