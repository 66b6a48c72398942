using UnityEngine;

/// <summary>
/// Plays sound events by name; without audio the event is logged.
/// </summary>
public static class SoundManager
{
	public static void ExecuteSoundEvent(string eventName)
	{
		Debug.Log("Sound : " + eventName);
	}
}
