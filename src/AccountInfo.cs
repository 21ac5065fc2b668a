namespace DalraVel
{
	/// <summary>
	/// The account of an order form: how much of its quota is used.
	/// </summary>
	public class AccountInfo
	{
		public QuotaInfo Quota { get; set; } = new QuotaInfo();
	}
}
