namespace DalraVel
{
	/// <summary>
	/// The screen a state belongs to (HostContext.frgm) and the status of a presenter.
	/// </summary>
	public enum ScreenKind
	{
		Default, Summary, Practice, Review, season, trial, LogOff, Glasses, Loaded, Undefined
	}
}
