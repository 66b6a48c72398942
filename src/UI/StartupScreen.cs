using UnityEngine;

/// <summary>
/// Loading screen shown while the game boots.
/// </summary>
public class StartupScreen : UI_Menu
{
	/// <summary>Progress (0 to 1) the loading bar heads for; each boot step raises it.</summary>
	public static float TargetProgressValue = 0f;
}
