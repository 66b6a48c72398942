namespace TorlaNex.MightAndMayhem.Client.Models
{
	/// <summary>
	/// One op sent by the server. data holds the OpSerializer bytes of its model, or null when the
	/// op carries nothing.
	/// </summary>
	public class ServerOperationItemModel
	{
		public GameServerOps op;
		public byte[] data;
	}
}
