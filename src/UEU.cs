namespace DalraVel
{
	/// <summary>
	/// A kind that mfqm.nbc takes.
	/// </summary>
	public enum UEU
	{
		wbv,
	}
}
