/*
 * Keeps one HostContext's item list (ldpp.Items) in step with an ILogWriter view and an
 * EditorWrapper layout, and re-raises item-level events to subscribers. The constructor builds
 * columns and layout from the context and the owner's npqm, resolves the view and hooks the
 * layout's Stopped event. Each stop then flips rnbp and rebuilds the layout. Record actions change
 * items through the document's cgcn, echo them to the view with WriteEntry and spread along the
 * kinds that AppSettings.lqmp links. Dispose removes the hook and disposes the view, columns and
 * layout.
 */
using System;
using System.Collections.Generic;

namespace DalraVel
{
	public class DocumentController : IDisposable
	{
		#region Events

		#region Mode Publishers
		public event EventHandler<EventArgs> Loaded;
		public event EventHandler<EventArgs> Unloaded;
		#endregion

		#region Header Publishers
		public event EventHandler<EventArgs> Expanding;
		public event EventHandler<EventArgs> Collapsing;
		#endregion

		#region Slider Publishers
		public event EventHandler<EventArgs> ValueChanged;
		public event EventHandler<EventArgs> CheckedChanged;
		#endregion

		#region Input Publishers
		public event EventHandler<EventInfo> CellChanging;
		public event EventHandler<EventInfo> CellChanged;
		public event EventHandler<EventInfo> RowAdding;
		public event EventHandler<EventInfo> RowAdded;
		public event EventHandler<EventInfo> RowRemoving;
		public event EventHandler<EventInfo> RowRemoved;
		public event EventHandler<EventInfo> Validating;
		#endregion
		
		#endregion

		public LayoutHost OwnerWorkspace {
			get {
				return this.workspace;
			}
		}

		public HostContext Document {
			get {
				return this.document;
			}
		}

		public ILogWriter View {
			get {
				return this.view;
			}
		}

		public List<SyncControllerBase> Columns {
			get {
				return this.columns;
			}
		}

		public EditorWrapper Layout {
			get {
				return this.layout;
			}
		}

		/// <summary>
		/// Order matters here. The document must be set before columns and layout read its Sources
		/// and fpfp. The view is attached before Subscribe, so a rebuild started by Stopped always
		/// has a view to publish to.
		/// </summary>
		public DocumentController (LayoutHost owner, HostContext context)
		{
			this.binder = new EventBinder ();
			this.document = context;
			this.workspace = owner;
			this.columns = ColumnFactory.WrapItems (this.document.Sources, owner.npqm);
			this.layout = new EditorWrapper (this.document.fpfp, owner.npqm);
			this.view = owner.npqm.Resolver.Resolve<ILogWriter> ();
			this.view.Attach (this);
			this.Subscribe ();
		}

		/// <summary>
		/// Subscribe adds this handler and Unsubscribe removes it. Removing a new delegate works
		/// because delegates with the same target and method compare equal.
		/// </summary>
		void rlp (object sender, EventArgs e)
		{
			this.ToggleMode ();
		}

		/// <summary>
		/// One new batch is passed to workspace.lqdm.Apply and then to workspace.hchn; the view is
		/// closed only after both.
		/// </summary>
		public void SaveChanges ()
		{
			ChangeBatch<ListItem> tempObjectsToAdd = new ChangeBatch<ListItem> ();
			this.workspace.lqdm.Apply (tempObjectsToAdd);
			this.workspace.hchn (tempObjectsToAdd);
			this.view.Close ();
		}

		public void RebuildLayout ()
		{
			ChangeBatch<ListItem> tempObjectsToUpdate = new ChangeBatch<ListItem> ();

			// Entries of kind epl are left out. Every other entry gets dhfp = rnbp && !cgbp: rnbp
			// true with cgbp false gives true, and rnbp false makes every dhfp false.
			List<ListItem> filteredObjects = this.document.ldpp.Items.FindAll (entry => entry.Kind != LabelKind.epl);

			foreach (ListItem item in filteredObjects) {
				item.dhfp = (this.document.rnbp && !item.cgbp);
				tempObjectsToUpdate.gdl (item);
			}

			// The batch is published before the layout changes. The layout's enabled state then
			// follows rnbp, and it is measured and refreshed.
			this.view.Publish (tempObjectsToUpdate);
			this.Layout.Connector.Model.rrh.bgbp = this.document.rnbp;
			this.Layout.SetEnabled (this.document.rnbp);
			this.Layout.Connector.View.Measure ();
			this.Layout.RefreshView (true, true, false);
		}

		public void RemoveRecord (ListItem item)
		{
			// The view is told before the removal. List.Remove drops only the first equal entry
			// and does nothing if the item is absent, though Append has already run.
			this.view.Append (item);
			this.document.ldpp.Items.Remove (item);
		}

		public void InsertRecordAfter (ListItem item, ListItem previous)
		{
			// No break: Count is read each pass, and every entry matching previous.Key gets the
			// item inserted after it. With no match nothing is inserted and the view isn't told.
			for (int i = 0; i < this.document.ldpp.Items.Count; i++) {
				if (this.document.ldpp.Items [i].Key == previous.Key) {
					this.view.Replace (item, previous);
					this.document.ldpp.Items.Insert (i + 1, item);
				}
			}
		}

		public void OnCellChanging (ComboItem sender, EventInfo e)
		{
			// Each On* raiser checks for subscribers and passes the ComboItem through as sender,
			// not this controller.
			if (this.CellChanging != null) {
				this.CellChanging (sender, e);
			}
		}

		public void OnCellChanged (ComboItem sender, EventInfo e)
		{
			if (this.CellChanged != null) {
				this.CellChanged (sender, e);
			}
		}

		public void OnRowAdding (ComboItem sender, EventInfo e)
		{
			if (this.RowAdding != null) {
				this.RowAdding (sender, e);
			}
		}

		public void OnRowAdded (ComboItem sender, EventInfo e)
		{
			if (this.RowAdded != null) {
				this.RowAdded (sender, e);
			}
		}

		public void OnRowRemoving (ComboItem sender, EventInfo e)
		{
			if (this.RowRemoving != null) {
				this.RowRemoving (sender, e);
			}
		}

		public void OnRowRemoved (ComboItem sender, EventInfo e)
		{
			if (this.RowRemoved != null) {
				this.RowRemoved (sender, e);
			}
		}

		public void OnValidating (ComboItem sender, EventInfo e)
		{
			if (this.Validating != null) {
				this.Validating (sender, e);
			}
		}

		public void SetChecked (string key, bool isChecked)
		{
			// The lookup and the gmhn write happen only when CheckedChanged has subscribers; with
			// none, the item stays unchanged. Find returns the first entry with a matching key.
			if (this.CheckedChanged != null) {
				NumericValue item = (this.document.ldpp.Items.Find (entry => entry.Key == key) as NumericValue);
				item.gmhn = isChecked;
				this.CheckedChanged (item, new EventArgs ());
			}
		}

		public void ApplyRecordAction (string key)
		{
			ListItem item = this.document.ldpp.Items.Find (entry => entry.Key == key);

			// Null lookups and items of kind epc or epl are ignored. Any other item goes through
			// fqgm and is written to the view before its kind-specific follow-up.
			if (item != null && item.Kind != LabelKind.epc && item.Kind != LabelKind.epl) {
				this.document.fqgm (item);
				this.view.WriteEntry (item);

				// epq and epp are partners: changing either sets the other, plus the etm entries
				// from GetNumeric and GetItem, to this item's cgbp.
				if (item.Kind == LabelKind.epq) {
					ListItem partner = this.document.ldpp.Items.Find (entry => entry.Kind == LabelKind.epp);
					NumericItem numeric = this.document.GetNumeric (ControlKind.etm);
					ListItem related = this.document.GetItem (ControlKind.etm);

					this.document.cgcn (partner, item.cgbp);
					this.document.cgcn (numeric, item.cgbp);
					this.document.cgcn (related, item.cgbp);
				} else if (item.Kind == LabelKind.epp) {
					ListItem partner = this.document.ldpp.Items.Find (entry => entry.Kind == LabelKind.epq);
					NumericItem numeric = this.document.GetNumeric (ControlKind.etm);
					ListItem related = this.document.GetItem (ControlKind.etm);

					this.document.cgcn (partner, item.cgbp);
					this.document.cgcn (numeric, item.cgbp);
					this.document.cgcn (related, item.cgbp);
				} else if (item.Kind == LabelKind.epps) {
					// For epps, a fresh NewRecord of kind epfs under control kind dtn gets the
					// item's cgbp, and the state then spreads from the item's own kind.
					NewRecord related = new NewRecord 
						{
							Kind = LabelKind.epfs,
							nbpp = ControlKind.dtn
						};
						
					this.document.cgcn (related, item.cgbp);
						
					this.PropagateState (item.Kind, item.cgbp);
				} else if (item.Kind == LabelKind.epfs) {
					// For epfs, the mirror record has kind epps, and propagation starts from epps
					// with the cgbp read back from that new record after cgcn.
					NewRecord counterpart = new NewRecord 
						{ 
							Kind = LabelKind.epps,
							nbpp = ControlKind.dtn
						};
						
					this.document.cgcn (counterpart, item.cgbp);
						
					this.PropagateState (counterpart.Kind, counterpart.cgbp);
				} else {
					this.PropagateState (item.Kind, item.cgbp);
				}
			}
		}

		public void OnExpanding (string key)
		{
			// As in SetValue and SetChecked, the label is looked up only when someone listens.
			if (this.Expanding != null) {
				LabelItem label = (this.document.ldpp.Items.Find (entry => entry.Key == key) as LabelItem);
				// Labels with IsDisabled set raise no Expanding event.
				if (!label.IsDisabled)
					this.Expanding (label, new EventArgs ());
			}
		}

		public void OnCollapsing (string key)
		{
			if (this.Collapsing != null) {
				LabelItem label = (this.document.ldpp.Items.Find (entry => entry.Key == key) as LabelItem);
				if (!label.IsDisabled)
					this.Collapsing (label, new EventArgs ());
			}
		}

		public void SetValue (string key, double value)
		{
			if (this.ValueChanged != null) {
				NumericValue item = (this.document.ldpp.Items.Find (entry => entry.Key == key) as NumericValue);
				item.Value = value;
				this.ValueChanged (item, new EventArgs ());
			}
		}

		public void ExecuteAction (string key)
		{
			// There is no subscriber check here: lmgm runs on the first matching entry, and the
			// single-item batch is always published.
			ActionRecord action = (this.document.ldpp.Items.Find (entry => entry.Key == key) as ActionRecord);
			action.lmgm ();

			this.view.Publish (new ChangeBatch<ListItem> (action));
		}

		public void OnLoaded ()
		{
			if (this.Loaded != null) {
				this.Loaded (this, new EventArgs ());
			}
		}

		public void OnUnloaded ()
		{
			if (this.Unloaded != null) {
				this.Unloaded (this, new EventArgs ());
			}
		}

		/// <summary>
		/// rrh keeps one saved rnbn per mode. Switching on stores the current rnbn in bnhn and
		/// restores hmhn if it is set; switching off stores rnbn in hmhn and restores bnhn. On the
		/// first switch on, hmhn is null, so rnbn stays as it is.
		/// </summary>
		void ToggleMode ()
		{
			this.document.rnbp = !this.document.rnbp;

			if (this.document.rnbp) {
				this.Layout.Connector.Model.rrh.bnhn = this.Layout.Connector.Model.rrh.rnbn.Clone ();

				if (this.Layout.Connector.Model.rrh.hmhn != null) {
					this.Layout.Connector.Model.rrh.rnbn = this.Layout.Connector.Model.rrh.hmhn.Clone ();
				}
			} else {
				this.Layout.Connector.Model.rrh.hmhn = this.Layout.Connector.Model.rrh.rnbn.Clone ();

				if (this.Layout.Connector.Model.rrh.bnhn != null) {
					this.Layout.Connector.Model.rrh.rnbn = this.Layout.Connector.Model.rrh.bnhn.Clone ();
				}
			}

			this.RebuildLayout ();
		}

		void PropagateState (LabelKind kind, bool state)
		{
			// lqmp maps a label kind to the control kind whose entries follow it, and null ends
			// the chain. Each matching entry gets the state, is written to the view, and then
			// passes the state on from its own kind, depth first.
			ControlKind? tempRank = AppSettings.lqmp (kind);

			if (tempRank.HasValue) {
				List<ListItem> otherItems = this.document.ldpp.Items.FindAll (entry => entry.nbpp == tempRank);

				foreach (ListItem item in otherItems) {
					this.document.cgcn (item, state);
					this.view.WriteEntry (item);
					this.PropagateState (item.Kind, state);
				}
			}
		}

		void Subscribe ()
		{
			if (this.layout != null) {
				this.layout.Stopped += new EventHandler<EventArgs> (this.rlp);
				this.binder.mpgp ("rlp");
			}
		}

		void Unsubscribe ()
		{
			if (this.layout != null) {
				this.layout.Stopped -= new EventHandler<EventArgs> (this.rlp);
				this.binder.gpgp ("rlp");
			}
		}

		public void Dispose ()
		{
			this.Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
			if (disposed) {
				return;
			}

			if (disposing) {
				// Unsubscribe runs first, so Stopped no longer reaches rlp during teardown. The
				// pmdp result goes to ErrorLog.mbdm, and then view, columns and layout are
				// disposed in that order.
				this.Unsubscribe ();

				ErrorLog.mbdm (this.binder.pmdp ());

				if (this.view != null) {
					this.view.Dispose ();
				}

				if (this.columns != null) {
					foreach (SyncControllerBase column in this.columns) {
						column.Dispose ();
					}
				}

				if (this.layout != null) {
					this.layout.Dispose ();
				}
			}

			// The flag is set on both paths; the finalizer path (disposing false) touches no other
			// object.
			this.disposed = true;
		}

		~DocumentController ()
		{
			this.Dispose (false);
		}

		EventBinder binder;
		HostContext document;
		LayoutHost workspace;
		ILogWriter view;
		List<SyncControllerBase> columns;
		EditorWrapper layout;
		bool disposed;
	}
}
