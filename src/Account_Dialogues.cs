using System;
using System.Reflection;
using UnityEngine;

public partial class Account // From Account.cs
{
    #region Dialogues

    /// <summary>
    /// The callback of the dialogue being played; every Dialogue_ method hands it to
    /// ModalCharacterDialogue, which calls it when the dialogue ends.
    /// </summary>
    static Action CachedCallback;

    /// <summary>
    /// Plays the dialogue named by the caller, e.g. "Encounter_5_Victory" runs
    /// Dialogue_Encounter_5_Victory. An unknown name is logged and refused, and the callback is
    /// not kept.
    /// </summary>
    public static bool PlayDialogue(string name, Action callback)
    {
        MethodInfo dialogue = typeof(Account).GetMethod("Dialogue_" + name, BindingFlags.NonPublic | BindingFlags.Static, null, Type.EmptyTypes, null);
        if (dialogue == null)
        {
            Debug.LogError("Account.PlayDialogue : No dialogue exists with the name [" + name + "].");
            return false;
        }

        CachedCallback = callback;
        dialogue.Invoke(null, null);
        return true;
    }

    private void Init_Dialogues()
    {

    }

    private void Reset_Dialogues()
    {
        CachedCallback = null;
    }

    #endregion
}
