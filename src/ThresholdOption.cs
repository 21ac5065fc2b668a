namespace DalraVel
{
	public class ThresholdOption : EntityBase
	{
		public Kind Policy;
	}
}
