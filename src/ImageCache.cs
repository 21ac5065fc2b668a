namespace DalraVel
{
	/// <summary>
	/// The app's image cache (TypeMapFactory's IImageCache). It adds no member.
	/// </summary>
	public class ImageCache : IImageCache
	{
	}
}
