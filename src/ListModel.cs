using System.Collections.Generic;
using System.Linq;

namespace DalraVel
{
	/// <summary>
	/// The app's list-screen model: a list for each mode it has, the screen's controls and sources.
	/// </summary>
	public class ListModel : IListModel
	{
		public Dictionary<ListMode, ItemList> Lists { get; } = new Dictionary<ListMode, ItemList>();
		public ListMode Mode { get; set; }
		public bool HasActions { get; set; }
		public bool IsExpanded { get; set; }
		public bool IsSelecting { get; set; }
		public ControlList Controls { get; } = new ControlList();
		public List<SourceItem> Sources { get; } = new List<SourceItem>();

		public bool HasModeThree { get { return Lists.ContainsKey(ListMode.ModeThree); } }
		public bool HasFrequencies { get { return Lists.ContainsKey(ListMode.Frequencies); } }
		public bool HasModeTwo { get { return Lists.ContainsKey(ListMode.ModeTwo); } }
		public bool HasModeFour { get { return Lists.ContainsKey(ListMode.ModeFour); } }

		/// <summary>
		/// The list of a mode; null when the model has none.
		/// </summary>
		public ItemList GetList(ListMode mode)
		{
			ItemList list;
			return Lists.TryGetValue(mode, out list) ? list : null;
		}

		public ListItem FindButton(LabelKind kind)
		{
			return Controls.Items.OfType<LabelItem>().FirstOrDefault(item => item.Kind == kind);
		}

		public ListItem FindControl(ControlKind kind)
		{
			return Controls.Items.FirstOrDefault(item => item.nbpp == kind && !(item is LabelItem));
		}
	}
}
