namespace DalraVel
{
	/// <summary>
	/// The kind of a media file, by its extension; absolute asks for no particular kind.
	/// </summary>
	public enum MediaKind
	{
		Unknown,
		Video,
		Audio,
		Image,
		Text,
		Html,
		absolute,
		// 001 widgets:
		Preset,
		Duration,
		DurationTotal,
		Percent,
		PercentTotal,
		Loading,
		// ExportTest: the kinds of a page of a schedule.
		TwoDirPlus,
		N,
	}
}
