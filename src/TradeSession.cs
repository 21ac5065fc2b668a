using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The state of an order form (OrderFormController).
	/// </summary>
	public class TradeSession : HostContext
	{
		public bool IsIdle { get; set; }
		public bool IsActive { get; set; }
		public bool CanEdit { get; set; }
		public bool CanDelete { get; set; }
		public bool CanBuy { get; set; }
		public bool CanSell { get; set; }
		public string Caption { get; set; }
		public ActiveSide CurrentSide { get; set; }
		public SideKind Side { get; set; }
		public double Bid { get; set; }
		public double Ask { get; set; }
		public List<string> Pages { get; set; } = new List<string>();
		public int PageIndex { get; set; } = 1;
		public ModeKind Mode { get; set; }
		public bool IsLimit { get; set; }
		public double Limit { get; set; }
		public Instrument Instrument { get; set; }
		public PhaseState Phase { get; set; }
		public bool BidSelected { get; set; }
		public bool AskSelected { get; set; }
		public StatusCode Status { get; set; }
		public bool IsLocked { get; set; }
		public bool IsPending { get; set; }
		public bool ShowTitle { get; set; }
		public AccountInfo Account { get; set; } = new AccountInfo();

		/// <summary>
		/// The page index is kept within the pages (1 when there are none).
		/// </summary>
		public void Prepare()
		{
			PageIndex = System.Math.Max(1, System.Math.Min(PageIndex, Pages.Count));
		}
	}
}
