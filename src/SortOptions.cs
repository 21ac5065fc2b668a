namespace DalraVel
{
	/// <summary>
	/// SearchTest's batches (BenchmarkOptions.Controls, logged as "qgfm.*").
	/// </summary>
	public class SortOptions
	{
		public bool CardView, ChartSeriesGroup, SlidePanel, SlideCarousel, ScaledChartView, ElementCollection, RangeSlider, SingleSlider, HelpPanel, ContentRenderer, TextLabel, Utilities;
	}
}
