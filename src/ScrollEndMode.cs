namespace DalraVel
{
	/// <summary>
	/// What auto-scrolling does at the end of a page: start it again or go on to the next item (any other
	/// value ends the playback).
	/// </summary>
	public enum ScrollEndMode
	{
		Stop,
		Restart,
		Advance,
	}
}
