namespace TorlaNex.MightAndMayhem.Client.Models
{
	/// <summary>
	/// One request of the client, queued with GameOperationsManager.EnqueueClient. data holds the
	/// OpSerializer bytes of the op's model and may be null for ops that carry nothing.
	/// </summary>
	public class ClientOperationItem
	{
		public GameClientOps op;
		public byte[] data;
		public GameOpPriorities priority;
	}
}
