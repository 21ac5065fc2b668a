namespace DalraVel
{
	/// <summary>
	/// An options-panel entry that carries a value (nrhm) with a control attached to it.
	/// </summary>
	public class LinkedItem : ControlItem
	{
		public int nrhm { get; set; }
	}
}
