using System;

namespace DalraVel
{
	/// <summary>
	/// A timed clip of a list: its id and neighbours, its number, times and text, and whether it is active
	/// (shown now) or the anchor of the list.
	/// </summary>
	public class NodeInfo
	{
		public string Id;
		public string PreviousId;
		public string NextId;
		public int Number;
		public int Index;
		public TimeSpan Start;
		public TimeSpan End;
		public string Text;
		public string Label;
		public int ParentId;
		public int GroupId;
		public int Layer;
		public bool IsActive;
		public bool IsAnchor;

		public bool HasPrevious { get { return !string.IsNullOrEmpty(PreviousId); } }
		public bool HasNext { get { return !string.IsNullOrEmpty(NextId); } }

		public NodeInfo Clone()
		{
			return (NodeInfo)MemberwiseClone();
		}
	}
}
