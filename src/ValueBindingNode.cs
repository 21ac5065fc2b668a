namespace DalraVel
{
	/// <summary>
	/// A slider control's change: its value.
	/// </summary>
	public class ValueBindingNode : ChangeRecord
	{
		public double Value;
	}
}
