namespace DalraVel
{
	/// <summary>
	/// The changed state of a played page: the session's progress goes into a batch; a commit keeps the
	/// builder's settings as the ones last saved.
	/// </summary>
	public class ClipChanges
	{
		private readonly ClipWrapper clip;
		public double CommittedFontScale;

		public ClipChanges(ClipWrapper clip)
		{
			this.clip = clip;
		}

		public void Fill(ChangeBatch<IDirtyState> batch)
		{
			batch.Add(new HeaderSpec { Description = clip.Module.Session.Progress.ToString(System.Globalization.CultureInfo.InvariantCulture), IsDirty = true });
		}

		public void Commit(object change)
		{
			CommittedFontScale = ((ClipBuilder)clip.Model).FontScale;
		}
	}
}
