namespace DalraVel
{
	/// <summary>
	/// A styled row (a weight and spread between two anchors); FindStyledItem finds it by Status
	/// Code10. Presentation's HeadStop and TailStop hold the weight and spread that the Text and
	/// Number rows start from.
	/// </summary>
	public class StyledItem : EntityBase
	{
		public ChannelKind Scope;
		public int Rank;
		public ChangeKind Phase2;
		public FlagKind StartAnchor;
		public FlagKind EndAnchor;
		public double Weight;
		public double Spread;
		public double EndOffset;

		public StyledItem()
		{
			Status = ResultCode.Code10;
		}
	}
}
