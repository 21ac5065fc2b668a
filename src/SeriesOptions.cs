namespace DalraVel
{
	/// <summary>
	/// The options of a live panel's slider.
	/// </summary>
	public class SeriesOptions : ArcOptions
	{
	}
}
