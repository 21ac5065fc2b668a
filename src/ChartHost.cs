using System.Linq;
using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// The screen that hosts the menu (ChartOrderManager) on the chart's main view: the menu's session, the
	/// Android context, the two panes (the entries' and the trail's, each an element shown by a pane), and the
	/// links the menu queued. It attaches the menu and shows its frames, executes the menu's leaves, and takes
	/// its slider and dial edits into the app's settings and effects.
	/// </summary>
	public class ChartHost
	{
		public SessionContext Session = new SessionContext();
		public object Context;
		public ElementWrapper PrimaryPresenter;
		public ElementWrapper SecondaryPresenter;
		public SourceItem[] Queue = new SourceItem[0];
		public ChartOrderManager Menu = new ChartOrderManager();

		public ChartHost(object context, ContainerFrame owner)
		{
			Context = context;
			PrimaryPresenter = CreatePane(Session.PrimaryLayout, context);
			SecondaryPresenter = CreatePane(Session.SecondaryLayout, context);
			Menu.Owner = owner;
			Menu.Attach(this);
			owner.AddChild((HybridViewBase)Menu.PrimaryView);
			owner.AddChild((HybridViewBase)Menu.SecondaryView);
		}

		/// <summary>
		/// An element shown by a pane (a SessionBinder) of its own; also the scene screen's toolbar and axis pane.
		/// </summary>
		public static ElementWrapper CreatePane(ElementSource layout, object context)
		{
			ElementWrapper element = new ElementWrapper(layout, context);
			SessionBinder pane = new SessionBinder();
			pane.Attach(element);
			element.Item = pane;
			return element;
		}

		/// <summary>
		/// A user's menu opens at the level it showed last (Persist), else at home.
		/// </summary>
		public void LoadUser()
		{
			Session.UserRoot = Find(Session.HomeRoot, ContentLoaders.MenuLevel) ?? Session.HomeRoot;
		}

		private static MenuNode Find(MenuNode node, string key)
		{
			if (node.Key == key)
			{
				return node;
			}
			return node.Children.Select(child => Find(child, key)).FirstOrDefault(found => found != null);
		}

		public void Persist()
		{
			ContentLoaders.MenuLevel = Menu.SelectedKey;
		}

		/// <summary>
		/// A live entry is shown afresh at each sync.
		/// </summary>
		public void SyncItem(MenuNode item)
		{
			item.Data.IsDirty = true;
		}

		/// <summary>
		/// The panes' backgrounds and tiles follow the app's colours (toolbar) and their places the session's (controls).
		/// </summary>
		public void UpdateToolbar()
		{
			(PrimaryPresenter.Item as PaneView).Refresh();
			(SecondaryPresenter.Item as PaneView).Refresh();
		}

		public void UpdateControls()
		{
			(PrimaryPresenter.Item as PaneView).UpdateLayout();
			(SecondaryPresenter.Item as PaneView).UpdateLayout();
		}

		/// <summary>
		/// Closing a link or confirm menu drops the queued links and goes back home.
		/// </summary>
		public Task CloseAsync()
		{
			Queue = new SourceItem[0];
			Menu.BuildItems(Session.HomeRoot.Children, true);
			return Task.CompletedTask;
		}

		/// <summary>
		/// A link entry queues its link; the info toggle turns the info strip on or off, and the positive and
		/// negative entries flip the chart's polarity. The menu then shows the new state.
		/// </summary>
		public Task ExecuteAsync(MenuNode item)
		{
			if (item.Mode == ItemMode.Entry)
			{
				Queue = Queue.Concat(new[] { item.Link }).ToArray();
			}
			else if (item.Kind == OrderKind.InfoToggle)
			{
				ContentLoaders.Info.IsOn = !ContentLoaders.Info.IsOn;
			}
			else if (item.Kind == OrderKind.PositiveItem || item.Kind == OrderKind.NegativeItem)
			{
				ContentLoaders.Context.Options.IsPositive = !ContentLoaders.Context.Options.IsPositive;
			}
			Menu.UpdateLayout();
			return Task.CompletedTask;
		}

		/// <summary>
		/// Dragging the root card moves the menu to the finger.
		/// </summary>
		public void MoveItem(object item, Point position)
		{
			Session.Layout.Bounds.Location = position.Clone();
			Menu.RefreshAll(true, false);
		}

		public void BeginEdit(MenuNode item)
		{
			(item.Data as StopOrderSpec).IsEdited = true;
		}

		/// <summary>
		/// A slider's value goes to the setting it sets (the cell size, level, rate or offset); the final one ends
		/// the edit and the menu shows it.
		/// </summary>
		public void UpdateValue(MenuNode item, double value, bool final)
		{
			StopOrderSpec spec = item.Data as StopOrderSpec;
			if (spec.Mode == FlipMode.Scale)
			{
				ContentLoaders.CellSize = (int)value;
			}
			else if (spec.Mode == FlipMode.Level)
			{
				ContentLoaders.DefaultLevel = value;
			}
			else if (spec.Mode == FlipMode.Step)
			{
				ContentLoaders.Rate = value;
			}
			else if (spec.Mode == FlipMode.Offset)
			{
				ContentLoaders.Offset = value;
			}
			if (final)
			{
				spec.IsEdited = false;
				spec.IsDragging = false;
				Menu.UpdateLayout();
			}
		}

		/// <summary>
		/// A dial's effect becomes the app's first or second effect (its fill kept) and the dial's own, so that
		/// later syncs show it.
		/// </summary>
		public void UpdateEffect(MenuNode item, Effect effect, ChangedEventArgs args, bool final)
		{
			Effect target = args.Mode == FlipMode.Primary ? ContentLoaders.FirstEffect : ContentLoaders.SecondEffect;
			target.Setup = effect.Setup;
			target.Value = effect.Value;
			target.Angle = effect.Angle;
			LimitOrderSpec spec = item.Data as LimitOrderSpec;
			spec.Setup = effect.Setup;
			spec.HandleValue = effect.Angle;
			spec.FrameValue = effect.Value;
			spec.RootValue = target.Opacity;
			spec.IsEdited = !final;
		}
	}
}
