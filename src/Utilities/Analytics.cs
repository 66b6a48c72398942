using UnityEngine;

/// <summary>
/// Game analytics; every event is written through Debug.Log.
/// </summary>
public static class Analytics
{
	#region " Methods"

	public static void StartSession()
	{
		Debug.Log("Analytics : session started");
	}

	/// <summary>Event with its values, e.g. EGGLog("hero_evolve", -cost, characterId).</summary>
	public static void EGGLog(string eventName, params object[] values)
	{
		if (values == null || values.Length == 0)
		{
			Debug.Log("Analytics : " + eventName);
			return;
		}

		Debug.LogFormat("Analytics : {0} [{1}]", eventName, string.Join(", ", values));
	}

	public static void LogEvent(string category, string action, string label = null, int value = 0)
	{
		Debug.LogFormat("Analytics : {0} / {1} / {2} / {3}", category, action, label, value);
	}

	#endregion
}
