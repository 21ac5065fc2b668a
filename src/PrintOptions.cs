namespace DalraVel
{
	/// <summary>
	/// ReportTest's batches (BenchmarkOptions.DataFeatures, logged as "ndqm.*").
	/// </summary>
	public class PrintOptions
	{
		public bool BmrEnabled, MqbpEnabled, MfpmEnabled, LmmmDataEnabled;
	}
}
