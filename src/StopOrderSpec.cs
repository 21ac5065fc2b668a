namespace DalraVel
{
	/// <summary>
	/// A range slider's input in the menu (ChartOrderManager): the slider's options with how long they hold,
	/// what sets them off, and whether they are being edited and dragged.
	/// </summary>
	public class StopOrderSpec : ArcOptions
	{
		public TimeInForce Validity;
		public Trigger Trigger;
		public bool IsEdited;
		public bool IsDragging;
	}
}
