namespace DalraVel
{
	/// <summary>
	/// A text row of an element; FindIntegerCommand finds it by Status Code121. The model's rows
	/// are built under this name: the name LabelItem belongs to the screens' list item (part 002).
	/// </summary>
	public class LabelItemBase : EntityBase
	{
		public Kind Policy;
		public FlagKind Mode;
		public int Rank;
		public bool Wrap;
		public string Text;
		public int MaxLength;

		public LabelItemBase()
		{
			Status = ResultCode.Code121;
		}
	}
}
