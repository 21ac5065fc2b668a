namespace DalraVel
{
	/// <summary>
	/// A crew member's standing on the results screen: its row key, its role (plnm), its marks and its
	/// penalty in milliseconds.
	/// </summary>
	public class CrewStanding
	{
		public string qpcp;
		public mppm plnm;
		public bool glnm, rnnm;
		public double mrlm;

		/// <summary>
		/// The role of a row key "id:codriver" or "id:copilot".
		/// </summary>
		public mppm dddp(string key)
		{
			return (mppm)System.Enum.Parse(typeof(mppm), key.Substring(key.IndexOf(':') + 1));
		}

		/// <summary>
		/// A row key's rows show when the key is of this member's role.
		/// </summary>
		public bool dnnm(string key)
		{
			return dddp(key) == plnm;
		}
	}
}
