namespace DalraVel
{
	// TextSource2: the in-app tests' TextSource (the source of a text element), renamed; TextSource is IByteStream (a text read as a stream).
	/// <summary>
	/// The source of a text element.
	/// </summary>
	public class TextSource2 : ElementSource
	{
	}
}
