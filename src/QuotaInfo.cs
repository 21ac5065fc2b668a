namespace DalraVel
{
	public class QuotaInfo
	{
		public ProgressInfo Usage { get; set; } = new ProgressInfo();
	}
}
