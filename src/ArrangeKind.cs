namespace DalraVel
{
	/// <summary>
	/// The end a page or a list is built from: Beginning (Start) reads forward, End reads backward.
	/// </summary>
	public enum ArrangeKind
	{
		Beginning,
		End,
		Start = Beginning,
	}
}
