namespace DalraVel
{
	/// <summary>
	/// A command row; Index steps from 0 to MaxIndex for rows with several positions.
	/// </summary>
	public class SimpleOption : CyclicOption
	{
		public Kind Policy;
		public bool IsEnabled;
		public bool IsSelected3;
		public FlagKind Mode;
		public int MaxIndex;
		public int Index;
	}
}
