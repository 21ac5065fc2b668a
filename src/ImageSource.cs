namespace DalraVel
{
	/// <summary>
	/// The source of an image element.
	/// </summary>
	public class ImageSource : ElementSource
	{
	}
}
