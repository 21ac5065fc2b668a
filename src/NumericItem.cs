namespace DalraVel
{
	/// <summary>
	/// A value field of a screen, with its bounds; a value being dragged is pending until it is final.
	/// </summary>
	public class NumericItem : NumericValue
	{
		public bool AlwaysVisible { get; set; }
		public bool IsPending { get; set; }
		public double fnmn { get; set; }
		public double dqnn { get; set; }
	}
}
