namespace DalraVel
{
	/// <summary>
	/// An input that a scene screen receives: its code (Animate, Primary, Secondary) and the code it comes with
	/// (chbn: Undo or Redo).
	/// </summary>
	public class InputEvent2
	{
		public EventCode Code;
		public EventCode chbn;
	}
}
