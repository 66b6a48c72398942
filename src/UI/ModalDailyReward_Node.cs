using UnityEngine;

/// <summary>
/// One day of the daily reward window: its day number and the reward the window is at.
/// </summary>
public class ModalDailyReward_Node : MonoBehaviour
{
	public int Index = 0;
	public int CurrentRewardId = 0;

	#region " Methods"

	public void SetNodeValues(int index, int currentRewardId)
	{
		Index = index;
		CurrentRewardId = currentRewardId;
	}

	#endregion
}
