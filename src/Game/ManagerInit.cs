using UnityEngine;

/// <summary>
/// The scene's bootstrap: sets up what the game needs, starts Game and runs its frame step.
/// </summary>
public class ManagerInit : MonoBehaviour
{
	/// <summary>
	/// The version of this client build. A server reporting a higher game version sends the
	/// player to the update screen.
	/// </summary>
	public const int GameVersionCode = 1;

	void Awake()
	{
		SpriteMap.Init();
	}

	void Start()
	{
		Game.Start();
	}

	void Update()
	{
		Game.Update();
	}
}
