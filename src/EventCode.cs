namespace DalraVel
{
	/// <summary>
	/// The codes of a control's input.
	/// </summary>
	public enum EventCode
	{
		ikp,
		mkp,
		// SearchTest: the gestures that set a control off.
		Tap,
		Hold,
		Drag,
	}
}
