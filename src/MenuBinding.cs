/*
 * Drives a menu whose labels and item tree live in the MenuRoot reached through the LayoutHost.
 * The constructor wraps Model.Sources into SyncControllerBase connectors and resolves an
 * ISessionView. When Model.drdn is false it becomes its own Sink with the view as Receiver;
 * otherwise both stay null until they are set from outside. Commands and model updates change
 * LabelItem state through Sink, gather the changed items in a ChangeBatch and hand it to
 * Receiver.Commit. Item lookups search the Model.mhgp tree depth-first by cqcp, and the check and
 * tool state is read from Model.mhgp[0] as an ItemSource.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DalraVel
{
	public class MenuBinding : IMenuItem, IDisposable
	{
		#region Variables
		private EventBinder binder;
		private IRuntimeSession session;
		private LayoutHost host;
		private ISessionView view;
		private List<SyncControllerBase> connectors;
		private bool disposed;
		#endregion

		#region Events
		public event EventHandler<EventArgs> Started;
		#region Specific events
		public event EventHandler<ItemEventArgs2> ItemToggled;
		public event EventHandler<EventArgs> ItemApplied;
		#endregion
		#endregion

		#region Properties
		/// <summary>
		/// Each label property looks up Model.GetLabel by kind on every read; the later button
		/// properties always return null.
		/// </summary>
		public LabelItem NewItem { get { return Model.GetLabel(LabelKind.ALT); } }
		public LabelItem OpenItem { get { return Model.GetLabel(LabelKind.TOP); } }
		public LabelItem SaveItem { get { return Model.GetLabel(LabelKind.LAT); } }
		public LabelItem CutItem { get { return Model.GetLabel(LabelKind.BLD); } }
		public LabelItem CopyItem { get { return Model.GetLabel(LabelKind.BBD); } }
		public LabelItem PasteItem { get { return Model.GetLabel(LabelKind.BTD); } }
		public LabelItem FirstToggle { get { return Model.GetLabel(LabelKind.BFV); } }
		public LabelItem SecondToggle { get { return Model.GetLabel(LabelKind.BSV); } }
		#region Buttons
		public LabelItem ApplyItem { get { return Model.GetLabel(LabelKind.PFI); } }
		public LabelItem UndoItem { get { return null; } }
		public LabelItem RedoItem { get { return null; } }
		public LabelItem PrintItem { get { return null; } }
		public LabelItem ZoomInItem { get { return null; } }
		public LabelItem ZoomOutItem { get { return null; } }
		public LabelItem FindItem { get { return null; } }
		public LabelItem ReplaceItem { get { return null; } }
		public LabelItem SelectAllItem { get { return null; } }
		public LabelItem HelpItem { get { return null; } }
		#endregion
		public IRuntimeSession Container { get { return session; } }
		public MenuRoot Model { get { return host.lmmn.hlgp; } }
		public LayoutHost Host { get { return host; } }
		public ISessionView Inner { get { return view; } }
		public List<SyncControllerBase> Connectors { get { return connectors; } }
		/// <summary>
		/// UpdateToolState uses Sink and Receiver without a null check, so both need to be set
		/// before it runs.
		/// </summary>
		public IMenuItem Sink { get; set; }
		public IEventSource Receiver { get; set; }
		#endregion

		#region Constructor
		public MenuBinding(LayoutHost host, IRuntimeSession session)
		{
			binder = new EventBinder();
			this.session = session;
			this.host = host;
			// Connectors are built before the view is resolved; Dispose disposes each of them.
			connectors = ColumnFactory.WrapItems(Model.Sources, this.session);
			view = this.session.Resolver.Resolve<ISessionView>();
			// Attach runs before Subscribe, so an Opened event raised inside Attach does not reach
			// pbm.
			view.Attach(this);
			if (!Model.drdn)
			{
				Sink = this;
				Receiver = view;
			}
			Subscribe();
		}
		#endregion

		#region Methods
		/// <summary>
		/// Two batches go out: UpdateToolState commits its own cut, copy, paste and apply batch
		/// first, then the batch filled by ApplyViewMode is committed.
		/// </summary>
		public void Commit()
		{
			if (Receiver != null)
			{
				ChangeBatch<ListItem> batch = new ChangeBatch<ListItem>();
				ApplyViewMode(batch);
				UpdateToolState();
				Receiver.Commit(batch);
			}
		}

		private void ApplyViewMode(ChangeBatch<ListItem> batch)
		{
			// New is active when mlbp or bfbp is set, Open is inactive only when mlbp is set and
			// bfbp is clear, and Save is active only when both are clear. For example, mlbp true
			// and bfbp false give New active and Open and Save inactive.
			if (!Model.drdn)
			{
				Sink.NewItem.Visibility = Model.mlbp || AppSettings.bfbp ? Visibility.ACT : Visibility.INA;
				Sink.OpenItem.Visibility = Model.mlbp && !AppSettings.bfbp ? Visibility.INA : Visibility.ACT;
				Sink.SaveItem.Visibility = Model.mlbp || AppSettings.bfbp ? Visibility.INA : Visibility.ACT;
				batch.nbl(new List<ListItem>()
					{
						Sink.NewItem,
						Sink.OpenItem,
						Sink.SaveItem
					});
				view.Refresh();
				// Raised only when a handler is subscribed.
				if (ItemApplied != null)
					ItemApplied(this, new EventArgs());
			}
		}

		#region User Input
		public async Task ExecuteCommand(string command)
		{
			// The label is found by Key in Model.ldpp.Items; a disabled label ends the command
			// without any commit.
			LabelItem item = Model.ldpp.Items.Find(candidate => candidate.Key == command) as LabelItem;
			if (item.IsDisabled)
				return;
			var batch = new ChangeBatch<ListItem>();
			switch (item.Kind)
			{
				case LabelKind.ALT:
				case LabelKind.TOP:
					// New and Open both flip mlbp and put the three recomputed visibilities into
					// the batch.
					Model.mlbp = !Model.mlbp;
					ApplyViewMode(batch);
					break;
				case LabelKind.LAT:
					// Save, Cut and Paste raise ItemToggled with the flag pairs (false, false),
					// (false, true) and (true, true) and add nothing to the batch.
					if (ItemToggled != null)
						ItemToggled(this, new ItemEventArgs2(false, false));
					break;
				case LabelKind.BLD:
					if (ItemToggled != null)
						ItemToggled(this, new ItemEventArgs2(false, true));
					break;
				case LabelKind.BBD:
					// Copy has the host run crl before the model is reset.
					host.crl();
					ResetModel();
					break;
				case LabelKind.BTD:
					if (ItemToggled != null)
						ItemToggled(this, new ItemEventArgs2(true, true));
					break;
				case LabelKind.BFV:
					// Both toggle kinds change the check through the first source, recompute which
					// toggles are disabled and queue both toggle labels.
					ApplyCheck(Sink.FirstToggle, Sink.SecondToggle);
					batch.nbl(new List<ListItem>()
						{
							Sink.FirstToggle,
							Sink.SecondToggle
						});
					break;
				case LabelKind.BSV:
					RevertCheck(Sink.FirstToggle, Sink.SecondToggle);
					batch.nbl(new List<ListItem>()
						{
							Sink.FirstToggle,
							Sink.SecondToggle
						});
					break;
				case LabelKind.PFI:
					ResetModel();
					break;
				default:
					// Other kinds await an empty task and leave the batch empty.
					await Task.Factory.StartNew(() => { });
					break;
			}
			// The batch is committed even when it holds no items.
			if (Receiver != null)
				Receiver.Commit(batch);
		}

		public ItemSource FindCheckBox(string id)
		{
			// Flips pmfp on the matching ItemSource and sets its dhgp kind to FLA when pmfp is now
			// set or FLB when it is cleared. Returns null when no item matches or the match is not
			// an ItemSource.
			ItemSource item = FindListItem(Model.mhgp, id) as ItemSource;
			if (item != null)
			{
				item.pmfp = !item.pmfp;
				item.dhgp.Kind = item.pmfp ? LabelKind.FLA : LabelKind.FLB;
			}
			return item;
		}
		public global::ListItem ToggleListItem(string id)
		{
			global::ListItem item = FindListItem(Model.mhgp, id);
			if (item != null)
			{
				// IOU items alternate between Off and On; other items go from On to Off, from Off
				// to Partial, and from Partial or any other state to On.
				if (item is IOU)
					item.lrdn = item.lrdn == ToggleState.Off ? ToggleState.On : ToggleState.Off;
				else
					item.lrdn = item.lrdn == ToggleState.On ? ToggleState.Off : item.lrdn == ToggleState.Off ? ToggleState.Partial : ToggleState.On;
				// The grdn kind follows the new state: OFI for Off, EYA for Partial, EYB
				// otherwise.
				item.grdn.Kind = item.lrdn == ToggleState.Off ? LabelKind.OFI : item.lrdn == ToggleState.Partial ? LabelKind.EYA : LabelKind.EYB;
			}
			return item;
		}
		public global::ListItem SwapListItem(global::ListItem selected)
		{
			global::ListItem item = Model.lggp;
			// Selecting the item that is already selected (same cqcp) clears the selection, and
			// anything else replaces it; the previous selection is returned, possibly null.
			if (item != null && item.cqcp == selected.cqcp)
				Model.lggp = null;
			else
				Model.lggp = selected;
			if (Model.drdn)
				(host as ControlMap).mqdm.ccqp(null);
			return item;
		}
		#endregion

		#region Events for Models
		public void UpdateToolState()
		{
			// Counts come from the first source's rmd(false). Any open or done entry enables cut,
			// copy, paste and apply, and sets apply's text to that source's Title; otherwise the
			// text is empty.
			ItemStats stats = (Model.mhgp[0] as ItemSource).rmd(false);
			bool hasContent = stats.OpenCount > 0 || stats.DoneCount > 0;
			string label = "";
			if (hasContent)
				label = (Model.mhgp[0] as ItemSource).Title;
			var batch = new ChangeBatch<ListItem>();
			LabelItem cut = Sink.CutItem, copy = Sink.CopyItem, paste = Sink.PasteItem;
			if (cut != null)
				cut.IsDisabled = !hasContent;
			if (copy != null)
				copy.IsDisabled = !hasContent;
			if (paste != null)
				paste.IsDisabled = !hasContent;
			batch.nbl(new List<ListItem>()
				{
					cut, copy, paste
				});
			LabelItem apply = Sink.ApplyItem;
			if (apply != null)
			{
				apply.IsDisabled = !hasContent;
				apply.Text = label;
				// apply is added on its own through gdl, after the three-item list.
				batch.gdl(apply);
			}
			if (Model.drdn)
				(host as ControlMap).mqdm.hfb(batch);
			Receiver.Commit(batch);
		}

		public void UpdateToggles(LabelItem first, LabelItem second)
		{
			// Both toggles are enabled first, then the first source's rng disables the first
			// (AtStart), the second (AtEnd) or both (Single); any other mode leaves both enabled.
			first.IsDisabled = false;
			second.IsDisabled = false;
			switch ((Model.mhgp[0] as ItemSource).rng)
			{
				case SelectionMode2.AtStart:
					first.IsDisabled = true;
					break;
				case SelectionMode2.AtEnd:
					second.IsDisabled = true;
					break;
				case SelectionMode2.Single:
					first.IsDisabled = true;
					second.IsDisabled = true;
					break;
			}
		}

		public global::ListItem FindListItem(string id)
		{
			return FindListItem(Model.mhgp, id);
		}
		#endregion

		#region Events for Views
		public void Close()
		{
			view.Minimize();
		}
		public void ResetModel()
		{
			// Resets the model with dqhm and refreshes the tool labels, then calls Show followed
			// by Hide on the view.
			Model.dqhm();
			UpdateToolState();
			view.Show();
			view.Hide();
		}
		#region Buttons
		public void ApplyCheck(LabelItem first, LabelItem second)
		{
			(Model.mhgp[0] as ItemSource).fmc();
			view.Focus();
			UpdateToggles(first, second);
		}
		public void RevertCheck(LabelItem first, LabelItem second)
		{
			(Model.mhgp[0] as ItemSource).rbln();
			view.Focus();
			UpdateToggles(first, second);
		}
		#endregion
		public async Task<bool> MatchAsync(global::ListItem item, string name)
		{
			bool result = true;
			// Names that differ only in case match at once; otherwise the result of
			// AppSettings.nrqm.mnfn decides. For example, "Alpha" against "ALPHA" returns true
			// without awaiting.
			if (item.qcmn.ToLower() != name.ToLower())
			{
				bool matched = await AppSettings.nrqm.mnfn(item, name);
				result = matched;
			}
			return result;
		}
		#endregion
		#endregion

		#region Subroutines
		#region Specific subroutines
		private global::ListItem FindListItem(List<global::ListItem> items, string id)
		{
			global::ListItem found = null;
			// Depth-first pre-order search: each item is checked before its qqc children, and the
			// first match stops the search. For a root list A, C where A has child B, the order is
			// A, B, B's children, then C.
			foreach (global::ListItem item in items)
			{
				if (item.cqcp == id)
				{
					found = item;
					break;
				}
				global::ListItem child = FindListItem(item.qqc, id);
				if (child != null)
				{
					found = child;
					break;
				}
			}
			return found;
		}
		#endregion
		#region Destructor
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					// Handlers are removed and binder is logged before the view and every
					// connector are disposed; the disposed flag keeps a second call from repeating
					// this.
					Unsubscribe();
					ErrorLog.mbdm(binder.pmdp());
					((IDisposable)view).Dispose();
					for (int i = 0; i < connectors.Count; i++)
						connectors[i].Dispose();
				}
				disposed = true;
			}
		}

		~MenuBinding()
		{
			Dispose(false);
		}
		#endregion
		#endregion

		#region Routines
		#region Management
		private void Subscribe()
		{
			// Only Opened is handled; binder records it as pbm.
			view.Opened += pbm;
			binder.mpgp("pbm");
		}
		private void Unsubscribe()
		{
			view.Opened -= pbm;
			binder.gpgp("pbm");
		}
		#endregion

		#region Events management
		private void pbm(object sender, EventArgs e)
		{
			// On Opened, Started is raised first; then, when drdn is clear, both toggles are
			// recomputed and committed in a batch of their own.
			if (Started != null)
				Started(this, new EventArgs());
			if (!Model.drdn)
			{
				UpdateToggles(Sink.FirstToggle, Sink.SecondToggle);
				Receiver.Commit(new ChangeBatch<ListItem>(new List<ListItem>()
					{
						Sink.FirstToggle,
						Sink.SecondToggle
					}));
			}
		}
		#endregion
		#endregion
	}
}
