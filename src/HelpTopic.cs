namespace DalraVel
{
	/// <summary>
	/// A topic of the help overlay; its name is the key of its text in the text table (pqmm, the instruction).
	/// Guide, which no table holds, is what HelpPanel's visibility asks about.
	/// </summary>
	public enum HelpTopic
	{
		None,
		Guide,
		pqmm,
	}
}
