using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The state of a player/properties screen (PropertyListBuilder).
	/// </summary>
	public class HostControl : HostContext
	{
		public bool IsActive { get; set; }
		public bool IsReadOnly { get; set; }
		public int Mode { get; set; }
		public ProgressInfo Progress { get; set; } = new ProgressInfo();
		public double ProgressPercent { get; set; }
		public SourceItem CurrentStage { get; set; } = new SourceItem();
		public int Counter { get; set; }
		public bool PlayerEnabled { get; set; }
		public List<string> RangeOptions { get; set; } = new List<string>();
		public string SelectedRange { get; set; }
		public bool ModeEnabled { get; set; }
		public ModeEntry CurrentMode { get; set; }
		public List<string> PrimaryEntries { get; set; } = new List<string>();
		public List<string> OptionalEntries { get; set; } = new List<string>();
		public bool DetailsEnabled { get; set; }
		public bool QuickEnabled { get; set; }
		public bool DelayEnabled { get; set; }
		public double Delay { get; set; }
		public bool MarginEnabled { get; set; }
		public double Margin { get; set; }
		public bool RepeatEnabled { get; set; }
		public int RepeatCount { get; set; }
		public bool FrameEnabled { get; set; }
		public double FrameRate { get; set; }

		/// <summary>
		/// The counter shows how many steps are done.
		/// </summary>
		public void Prepare()
		{
			Counter = (int)(Progress.Current ?? 0);
		}
	}
}
