using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The options panel's model: its entries.
	/// </summary>
	public class ElementModel : SourceItem
	{
		public List<ControlItem> lfnn { get; } = new List<ControlItem>();

		/// <summary>
		/// The app's options panel: an entry for each option and step that SettingsController handles,
		/// under the group it belongs to. An entry's key is its kind, after its group's kind and a dot
		/// when it has a group.
		/// </summary>
		public static ElementModel CreateOptions()
		{
			ElementModel model = new ElementModel();
			model.Add(ItemKind.None, ItemKind.Simple, ItemKind.UsePamphlets, ItemKind.ShowVerifyLinks,
				ItemKind.RegenerateNavigation, ItemKind.ShowForbiddenActions, ItemKind.ShowNumberingPath,
				ItemKind.StartSearchScreen, ItemKind.BackToStart, ItemKind.DepartName, ItemKind.Cancel,
				ItemKind.BackToList, ItemKind.NCancel, ItemKind.NShowFrom, ItemKind.NShowDeeperInfo,
				ItemKind.NShowRemainingTimeInSpace, ItemKind.NShowRemainingTimeToComplete, ItemKind.Initialize,
				ItemKind.NInitializeStart, ItemKind.DNavigateTo, ItemKind.DAtStart, ItemKind.DAtEnd,
				ItemKind.StartPosition, ItemKind.EndPosition, ItemKind.NChangePosition, ItemKind.NTR, ItemKind.NR,
				ItemKind.NDFS, ItemKind.NBFS, ItemKind.NHA, ItemKind.NUCS, ItemKind.NA, ItemKind.NA11h1,
				ItemKind.NA11h2, ItemKind.NA11h3, ItemKind.NA12h1, ItemKind.NA12h2, ItemKind.NA13h1,
				ItemKind.NA13h2, ItemKind.NA13h3, ItemKind.NA14h1, ItemKind.NA14h2, ItemKind.NA14h3, ItemKind.NA15h1);
			model.Add(ItemKind.Simple, ItemKind.AutomaticDetection, ItemKind.AllowNarrowing, ItemKind.AddScreenBlockAbove);
			model.Add(ItemKind.AutomaticDetection, ItemKind.SResponsive, ItemKind.MResponsive, ItemKind.LResponsive,
				ItemKind.XLResponsive);
			model.Add(ItemKind.ShowForbiddenActions, ItemKind.DFS, ItemKind.BFS, ItemKind.HA, ItemKind.UCS, ItemKind.A,
				ItemKind.A11h1, ItemKind.A11h2, ItemKind.A11h3, ItemKind.A12h1, ItemKind.A12h2, ItemKind.A13h1,
				ItemKind.A13h2, ItemKind.A13h3, ItemKind.A14h1);
			model.Add(ItemKind.ShowNumberingPath, ItemKind.UseSubnodes, ItemKind.UsePrebuiltPath);
			model.Add(ItemKind.CancelOrBackToListButton, ItemKind.SearchCancel);
			model.Add(ItemKind.NShowFrom, ItemKind.NShowFromDept, ItemKind.NShowFromName, ItemKind.NShowFromFloor,
				ItemKind.NShowFromBuilding, ItemKind.NDone, ItemKind.NContinue);
			model.Add(ItemKind.NShowDeeperInfo, ItemKind.NDone, ItemKind.NContinue);
			model.Add(ItemKind.StartPosition, ItemKind.StartPositionNorth, ItemKind.StartPositionEast,
				ItemKind.StartPositionSouth, ItemKind.StartPositionWest);
			model.Add(ItemKind.EndPosition, ItemKind.EndPositionNorth, ItemKind.EndPositionEast);
			model.lfnn.FindAll(item => item.nggn == ItemKind.ShowNumberingPath).ForEach(item => item.qcpn = ItemGroup.List);
			return model;
		}

		private void Add(ItemKind group, params ItemKind[] kinds)
		{
			foreach (ItemKind kind in kinds)
			{
				ControlItem item = group == ItemKind.EndPosition ? new LinkedItem() : new ControlItem();
				item.frgm = kind;
				item.nggn = group;
				item.Key = group == ItemKind.None ? kind.ToString() : group + "." + kind;
				lfnn.Add(item);
			}
		}
	}
}
