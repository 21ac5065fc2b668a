namespace DalraVel
{
	/// <summary>
	/// An action row of the results screen with its two counts.
	/// </summary>
	public class mddm : ActionItem
	{
		public long lpmn { get; set; }
		public long gpmn { get; set; }
	}
}
