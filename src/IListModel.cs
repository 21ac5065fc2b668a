using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The model of the tabbed list screen (ListPresenter): its lists, the shown one, its buttons and
	/// sources.
	/// </summary>
	public interface IListModel
	{
		ListMode Mode { get; set; }
		bool HasModeThree { get; }
		bool HasFrequencies { get; }
		bool HasModeTwo { get; }
		bool HasModeFour { get; }
		bool HasActions { get; }
		bool IsExpanded { get; set; }
		bool IsSelecting { get; set; }
		ListItem FindButton(LabelKind kind);
		ListItem FindControl(ControlKind kind);
		ItemList GetList(ListMode mode);
		ControlList Controls { get; }
		List<SourceItem> Sources { get; }
	}
}
