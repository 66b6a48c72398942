public partial class Account // From Account.cs
{
	#region Crafting

	/// <summary>
	/// Has no body, so calling it or Reset_Crafting changes no state.
	/// </summary>
	private void Init_Crafting ()
	{
        
	}

	private void Reset_Crafting ()
	{
        
	}

    #endregion
}
