using UnityEngine;

/// <summary>
/// One day of the daily reward window: its day number and whether that day is already claimed,
/// today's reward, or still ahead.
/// </summary>
public class ModalDailyReward_Node : MonoBehaviour
{
	public int Index = 0;
	public int CurrentRewardId = 0;

	/// <summary>An earlier day of the run, already claimed.</summary>
	public bool IsClaimed
	{
		get { return Index < CurrentRewardId; }
	}

	/// <summary>The reward a tap claims today.</summary>
	public bool IsCurrent
	{
		get { return Index == CurrentRewardId; }
	}

	#region " Methods"

	public void SetNodeValues(int index, int currentRewardId)
	{
		Index = index;
		CurrentRewardId = currentRewardId;
	}

	#endregion
}
