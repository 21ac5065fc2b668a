namespace DalraVel
{
	/// <summary>
	/// FilterTest's batches (BenchmarkOptions.Enabled, logged as "gnpm.*").
	/// </summary>
	public class FilterOptions
	{
		public bool ViewHost, BorderedFrame2, ContainerFrame, ImageCell, LinearPanel2, BusyIndicator, BorderedFrame, ContentHost, ScrollPanel, LinearPanel, ShadowedTextLabel, TextInputField, TimerNotifier, VideoPlayer, BrowserView, ViewUtils;
	}
}
