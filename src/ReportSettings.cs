namespace DalraVel
{
	/// <summary>
	/// The state of the summary side panel (SummaryPanelBuilder).
	/// </summary>
	public class ReportSettings : HostContext
	{
		public bool IsCollapsed { get; set; }
		public int LayoutMode { get; set; }
		public bool HasDiscount { get; set; }
		public double DiscountPercent { get; set; }
		public ReasonInfo DiscountReason { get; set; } = new ReasonInfo();
		public int DiscountedItems { get; set; }
		public bool HasFooter { get; set; }
		public double FooterValue { get; set; }
		public bool HasStatus { get; set; }
		public double StatusValue { get; set; }

		/// <summary>
		/// A discount counts when it is above zero on at least one item.
		/// </summary>
		public void Recalculate()
		{
			HasDiscount = DiscountPercent > 0 && DiscountedItems > 0;
		}
	}
}
