namespace DalraVel
{
	/// <summary>
	/// A storage choice: its kind, whether it is chosen, its data and its rank (Time; higher sorts first).
	/// </summary>
	public class ResponseEntry
	{
		public ResourceKind Kind;
		public bool IsSelected;
		public object Data;
		public int Time;

		public ResponseEntry()
		{
		}

		public ResponseEntry(ResourceKind kind, bool isSelected, object data, int time)
		{
			Kind = kind;
			IsSelected = isSelected;
			Data = data;
			Time = time;
		}
	}
}
