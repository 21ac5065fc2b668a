namespace DalraVel
{
	public class FrequencyInfo
	{
		public decimal Value { get; set; }
		public string Text { get; set; }
	}
}
