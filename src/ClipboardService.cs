namespace DalraVel
{
	/// <summary>
	/// The app's clipboard service (TypeMapFactory's IClipboardService). It adds no member.
	/// </summary>
	public class ClipboardService : IClipboardService
	{
	}
}
