namespace DalraVel
{
	/// <summary>
	/// Why a discount is given, as shown beside it.
	/// </summary>
	public class ReasonInfo
	{
		public string Description { get; set; }
	}
}
