namespace DalraVel
{
	/// <summary>
	/// The style of a font (Normal, Bold, Italic, BoldItalic) and the vertical places of a text.
	/// </summary>
	public enum Alignment2
	{
		Normal,
		Bold,
		Italic,
		BoldItalic,
		Start,
		Top,
		Middle,
		Bottom,
		Center,
		Leading,
		LowerThird,
	}
}
