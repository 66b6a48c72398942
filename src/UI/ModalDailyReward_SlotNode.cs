using System.Collections;
using UnityEngine;

/// <summary>
/// One spinning reward slot of the old daily reward window. Reset starts a spin after a delay;
/// hasSpun turns true when it has stopped.
/// </summary>
public class ModalDailyReward_SlotNode : MonoBehaviour
{
	/// <summary>Seconds a slot spins.</summary>
	const float spinTime = 1f;

	public bool hasSpun = false;

	#region " Methods"

	public void Reset(float delay)
	{
		hasSpun = false;

		StartCoroutine(SpinSequence(delay));
	}

	IEnumerator SpinSequence(float delay)
	{
		yield return new WaitForSeconds(delay);

		// The window shows its info text once a slot starts spinning.
		if (DailyRewardModal_OLD.ActiveInstance != null)
			DailyRewardModal_OLD.ActiveInstance.SpinningHasStarted();

		yield return new WaitForSeconds(spinTime);

		hasSpun = true;
	}

	#endregion
}
