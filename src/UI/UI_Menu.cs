using UnityEngine;

/// <summary>
/// Base of every screen. A screen is a view loaded from Resources/UI/&lt;name&gt; and instantiated;
/// Close destroys it.
/// </summary>
public class UI_Menu : MonoBehaviour
{
	const string viewFolder = "UI/";

	#region " Methods"

	/// <summary>
	/// Loads the view named <paramref name="name"/> and instantiates it; its screen component runs
	/// Awake as the copy becomes active. <paramref name="keepAbove"/> (keep the screen above the ones
	/// under it) is not kept, as nothing reads it. Returns the new object.
	/// </summary>
	protected static GameObject Display(string name, bool keepAbove)
	{
		GameObject view = Resources.Load<GameObject>(viewFolder + name);
		GameObject instance = Instantiate(view);
		instance.name = name;

		return instance;
	}

	/// <summary>
	/// Destroys the direct children of <paramref name="parent"/>; inactive ones (templates) only
	/// when <paramref name="includeInactive"/> is set.
	/// </summary>
	protected static void DestroyImmediateChildren(GameObject parent, bool includeInactive)
	{
		Transform parentTransform = parent.transform;
		for (int i = parentTransform.childCount - 1; i >= 0; i--)
		{
			GameObject child = parentTransform.GetChild(i).gameObject;
			if (!includeInactive && !child.activeSelf)
				continue;

			DestroyImmediate(child);
		}
	}

	public void Close()
	{
		Destroy(gameObject);
	}

	// Base methods
	protected virtual void Awake()
	{
	}

	protected virtual void OnDestroy()
	{
	}

	#endregion
}
