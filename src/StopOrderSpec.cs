namespace DalraVel
{
	/// <summary>
	/// A range slider's input in the menu (ChartOrderManager) and a range control's options (SearchTest): the slider's
	/// options (how long they hold and what sets them off are its item state's Lifetime and Activation), whether they
	/// are being edited and dragged, and the step of its value.
	/// </summary>
	public class StopOrderSpec : ArcOptions
	{
		public bool IsEdited;
		public bool IsDragging;
		// SearchTest: the step of its value.
		public double Step;
	}
}
