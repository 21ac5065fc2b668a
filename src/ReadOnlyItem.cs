namespace DalraVel
{
	/// <summary>
	/// A value shown for its Category; FindAnyCommand finds it by Status Code102.
	/// </summary>
	public class ReadOnlyItem : EntityBase
	{
		public ReadOnlyItem()
		{
			Status = ResultCode.Code102;
		}
	}
}
