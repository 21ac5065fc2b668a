namespace DalraVel
{
	/// <summary>
	/// Three thresholds: a count and two ratios.
	/// </summary>
	public class Thresholds
	{
		public Thresholds(int count, double first, double second)
		{
		}
	}
}
