using UnityEngine;

/// <summary>
/// Extensions on GameObject used by the screens.
/// </summary>
public static class GameObjectExtensions
{
	/// <summary>
	/// Saves an index on a cloned UI node by naming the object after it.
	/// </summary>
	public static void SetId(this GameObject obj, int id)
	{
		obj.name = id.ToString();
	}
}
