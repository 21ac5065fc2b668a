namespace DalraVel
{
	/// <summary>
	/// The scene of a page played by scrolling: its font scale (percent) and playback rate.
	/// </summary>
	public class ClipBuilder : SceneDescription
	{
		public double FontScale = 100;
		public double PlaybackRate = 1;
	}
}
