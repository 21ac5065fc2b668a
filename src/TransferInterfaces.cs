namespace DalraVel
{
	/// <summary>
	/// The role of a transfer list. It adds no member.
	/// </summary>
	public interface ITransferHandler
	{
	}
}
