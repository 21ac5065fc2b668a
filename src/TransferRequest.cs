namespace DalraVel
{
	/// <summary>
	/// A transfer waiting in the queue, by the id of its entry.
	/// </summary>
	public class TransferRequest
	{
		public string Id;
	}
}
