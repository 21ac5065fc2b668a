namespace DalraVel
{
	/// <summary>
	/// An input of a control: its two codes and a value.
	/// </summary>
	public class InputEvent2
	{
		public InputEvent2(EventCode first, EventCode second, int value)
		{
		}
	}
}
