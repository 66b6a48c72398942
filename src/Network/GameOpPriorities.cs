namespace TorlaNex.MightAndMayhem.Client.Models
{
	/// <summary>
	/// Send order of queued client ops: realtime goes first, slow last. Ops of the same priority
	/// keep the order they were queued in. realtime is the enum default, so an item whose priority
	/// is never set is sent as realtime.
	/// </summary>
	public enum GameOpPriorities
	{
		realtime,
		NextAvailable,
		Medium,
		slow
	}
}
