namespace DalraVel
{
	/// <summary>
	/// The layer of a corner tile (rgfm): the top corners above the bottom ones.
	/// </summary>
	public class PositionCalculator
	{
		public int rgfm;

		public PositionCalculator(ResourceSource source)
		{
			rgfm = source.rphn == HandlePosition.TopLeft || source.rphn == HandlePosition.TopRight ? 21 : 20;
		}
	}
}
