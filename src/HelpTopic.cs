namespace DalraVel
{
	/// <summary>
	/// A topic of the help overlay; its name is the key of its text in the text table.
	/// </summary>
	public enum HelpTopic
	{
		None,
		Guide,
	}
}
