namespace DalraVel
{
	// ItemSourceKind: ChartOrderManager's ItemSource enum, renamed; the name ItemSource stays the class of 002's menu source.
	/// <summary>
	/// The widget a menu entry is shown by: a button, a range slider, a dial or a text chip.
	/// </summary>
	public enum ItemSourceKind
	{
		Button,
		Range,
		Series,
		Slider,
	}
}
