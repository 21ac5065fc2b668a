using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The options panel's model: its entries.
	/// </summary>
	public class ElementModel : SourceItem
	{
		public List<ControlItem> lfnn { get; } = new List<ControlItem>();
	}
}
