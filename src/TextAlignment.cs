namespace DalraVel
{
	/// <summary>
	/// The alignment of a text; Centre is Center.
	/// </summary>
	public enum TextAlignment
	{
		Left,
		Right,
		Center,
		Justify,
		Start,
		Top,
		Bottom,
		Stretch,
		Centre = Center,
		// 001 widgets: inside the bar it labels.
		agInside,
		// ExportTest: the places a corner tile's lines are stepped through.
		M00,
		M01,
		M02,
		M10,
		M11,
	}
}
