namespace DalraVel
{
	/// <summary>
	/// ConnectionTest's batches (BenchmarkOptions.CoreFeatures, logged as "lmmn.*").
	/// </summary>
	public class GridOptions
	{
		public bool CameraEnabled, HighlightEnabled, NpnpEnabled, NpgpEnabled, CmgpEnabled, FpfpEnabled, NlcpEnabled, GbrpEnabled, FlqnEnabled, PppnEnabled, NfnnEnabled, FmmnEnabled, CqhnEnabled, QcrnEnabled, BbbnEnabled, HfqmEnabled, NrqmEnabled, LmmmEnabled, HchmEnabled, BpdmEnabled, PgdmEnabled, RhdmEnabled;
	}
}
