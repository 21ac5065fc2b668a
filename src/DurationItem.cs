namespace DalraVel
{
	public class DurationItem : EntityBase
	{
		public int Rank;
	}
}
