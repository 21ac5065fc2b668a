namespace DalraVel
{
	/// <summary>
	/// An effect on a text, handed to a label.
	/// </summary>
	public class TextEffect
	{
	}
}
