using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// A screen host: the screen's state (lmmn) with its controls, its session (npqm), its rule (the
	/// processor slot, which each host names its own way), its presenter (mpfm) and the service it is
	/// registered with. The rules find the controls through it and publish their changes through it;
	/// the hosts override the lifecycle hooks they use.
	/// </summary>
	public abstract class LayoutHost
	{
		private NodeProcessorBase processor;
		private ModelObserver observer;

		protected LayoutHost(HostContext context, IRuntimeSession session)
		{
			lmmn = context;
			npqm = session;
			nrpp = new PolicyTable(context.ldpp.Items);
			cbrn = this;
			Model = new HostModel();
		}

		/// <summary>
		/// Raised with each batch of changes that the host publishes to its screen.
		/// </summary>
		public event EventHandler<ChangeBatch<ListItem>> Committed;

		public HostContext lmmn { get; private set; }
		public IRuntimeSession npqm { get; private set; }
		public ILifecycleComponent mpfm { get; set; }
		public PolicyTable nrpp { get; private set; }
		public Localizer bmgp { get; set; }

		/// <summary>
		/// The host that holds the container tree of generated rows: this host unless another is set.
		/// </summary>
		public LayoutHost cbrn { get; set; }

		/// <summary>
		/// Whether the screen's page link is on.
		/// </summary>
		public bool lfbp { get; set; }

		public HostModel Model { get; set; }

		public string Key
		{
			get { return lmmn.Key; }
		}

		public Visibility State
		{
			get { return lmmn.State; }
		}

		public bool IsExpanded
		{
			get { return lmmn.IsExpanded; }
		}

		public bool IsAvailable
		{
			get { return lmmn.IsAvailable; }
		}

		public ScreenLayout Layout
		{
			get { return lmmn.Layout; }
		}

		// The rule slot, under the names the hosts give it.
		public NodeProcessorBase Processor { get { return processor; } set { processor = value; } }
		public NodeProcessorBase Rules { get { return processor; } set { processor = value; } }
		public NodeProcessorBase ButtonRule { get { return processor; } set { processor = value; } }
		public NodeProcessorBase Link { get { return processor; } set { processor = value; } }
		public ButtonRuleBase lqdm { get { return processor as ButtonRuleBase; } }

		// The service slot, under the names the hosts give it.
		public ModelObserver Observer { get { return observer; } set { observer = value; } }
		public ContainerService Container { get { return observer as ContainerService; } set { observer = value; } }
		public PeerRegistry Registry { get { return observer as PeerRegistry; } set { observer = value; } }
		public ConnectionMonitor Monitor { get { return observer as ConnectionMonitor; } set { observer = value; } }

		// The controls of the screen by kind, under the names the rules use.
		public LabelItem GetLabel(LabelKind kind, string key = null) { return lmmn.GetLabel(kind, key); }
		public LabelItem FindLabel(LabelKind kind) { return lmmn.GetLabel(kind); }
		public NumericItem GetNumeric(ControlKind kind, string key = null) { return lmmn.GetNumeric(kind, key); }
		public NumericItem GetNumericItem(ControlKind kind) { return lmmn.GetNumeric(kind); }
		public NumericItem FindNumeric(ControlKind kind) { return lmmn.GetNumeric(kind); }
		public ComboItem GetCombo(ControlKind kind, string key = null) { return lmmn.GetCombo(kind, key); }
		public ComboItem GetComboItem(ControlKind kind) { return lmmn.GetCombo(kind); }
		public ActionItem GetAction(ControlKind kind, string key = null) { return lmmn.GetAction(kind, key); }
		public ActionItem FindControl(ControlKind kind) { return lmmn.GetAction(kind); }
		public ListItem GetItem(ControlKind kind, string key = null) { return lmmn.GetItem(kind, key); }
		public ListItem FindItem(ControlKind kind) { return lmmn.GetItem(kind); }

		/// <summary>
		/// Publishes a batch of changes to the screen: to the presenter when it takes batches, and to
		/// the Committed listeners.
		/// </summary>
		public void Commit(ChangeBatch<ListItem> changes)
		{
			IEventSource receiver = mpfm as IEventSource;
			if (receiver != null)
			{
				receiver.Commit(changes);
			}
			if (Committed != null)
			{
				Committed(this, changes);
			}
		}

		public void hchn(ChangeBatch<ListItem> changes)
		{
			Commit(changes);
		}

		public void ApplyChanges(ChangeBatch<ListItem> changes)
		{
			Commit(changes);
		}

		/// <summary>
		/// A value that is still being dragged is previewed: pending, published, run by the presenter.
		/// </summary>
		public void Preview(NumericItem item)
		{
			item.IsPending = true;
			Commit(new ChangeBatch<ListItem>(item));
			if (mpfm != null)
			{
				mpfm.ExecuteAsync(item);
			}
		}

		/// <summary>
		/// A final value is published and run by the presenter.
		/// </summary>
		public void Commit(NumericItem item)
		{
			Commit(new ChangeBatch<ListItem>(item));
			if (mpfm != null)
			{
				mpfm.ExecuteAndWaitAsync(item);
			}
		}

		/// <summary>
		/// The presenter handles the event of a control from now on.
		/// </summary>
		public void AddEvent(ComboItem item, EventInfo info)
		{
			if (mpfm != null)
			{
				mpfm.OnEvent(item, info);
			}
		}

		/// <summary>
		/// The presenter stops handling the event.
		/// </summary>
		public void RemoveEvent(ComboItem item, EventInfo info)
		{
			if (mpfm != null)
			{
				mpfm.OnStop(info);
			}
		}

		/// <summary>
		/// Sends the checked entries of a list (all of them with useAll), first to last or, backwards,
		/// last to first, through the session.
		/// </summary>
		public Task ProcessAsync(bool useAll, bool forward, ItemList list)
		{
			List<ListItem2> entries = list.Items.Where(entry => useAll || entry.IsChecked).ToList();
			if (!forward)
			{
				entries.Reverse();
			}
			foreach (ListItem2 entry in entries)
			{
				npqm.Dispatch(entry);
			}
			return Task.CompletedTask;
		}

		/// <summary>
		/// Empties a list.
		/// </summary>
		public Task ClearAsync(ItemList list)
		{
			list.Items.Clear();
			list.NotifyChanged();
			return Task.CompletedTask;
		}

		/// <summary>
		/// Takes the first entry of a value out of the Frequencies list.
		/// </summary>
		public void RemoveFrequency(decimal value)
		{
			RemoveFirst(ListMode.Frequencies, entry => ((DimensionValue)entry).Value == value);
		}

		/// <summary>
		/// Takes the first entry of a code out of the ModeTwo list.
		/// </summary>
		public void RemoveEntry(string code)
		{
			RemoveFirst(ListMode.ModeTwo, entry => ((ItemRef)entry).Code == code);
		}

		/// <summary>
		/// Takes the first entry of a code out of the ModeFour list.
		/// </summary>
		public void RemoveKeyedEntry(string code)
		{
			RemoveFirst(ListMode.ModeFour, entry => ((ItemRef)entry).Code == code);
		}

		private void RemoveFirst(ListMode mode, Predicate<ListItem2> match)
		{
			ItemList list = Model.ListModel.GetList(mode);
			int index = list.Items.FindIndex(match);
			if (index >= 0)
			{
				list.Items.RemoveAt(index);
				list.NotifyChanged();
			}
		}

		/// <summary>
		/// A hook that runs before the menu's model is reset.
		/// </summary>
		public virtual void crl()
		{
		}

		/// <summary>
		/// The presenter refreshes the screen.
		/// </summary>
		public virtual void Refresh()
		{
			if (mpfm != null)
			{
				mpfm.Refresh();
			}
		}

		public virtual void Update()
		{
			Refresh();
		}

		/// <summary>
		/// The presenter's tick.
		/// </summary>
		public virtual void OnTick()
		{
			if (mpfm != null)
			{
				mpfm.Tick();
			}
		}

		// The lifecycle hooks of the hosts; they do nothing unless a host overrides them.
		public virtual Task ActivateAsync(bool value)
		{
			return Task.CompletedTask;
		}

		protected virtual Task ApplyAsync()
		{
			return Task.CompletedTask;
		}

		public virtual void BindItem(NumericValue value)
		{
		}

		protected virtual Task BuildRequestAsync()
		{
			return Task.CompletedTask;
		}

		protected virtual void Cleanup()
		{
		}

		protected virtual Task CloseAsync()
		{
			return Task.CompletedTask;
		}

		protected virtual Task CommitAsync()
		{
			return Task.CompletedTask;
		}

		protected virtual Task ConnectAsync()
		{
			return Task.CompletedTask;
		}

		public virtual Task ConnectAsync(bool value)
		{
			return Task.CompletedTask;
		}

		public virtual void Deactivate()
		{
		}

		public virtual void Flush()
		{
		}

		protected virtual Task FlushAsync()
		{
			return Task.CompletedTask;
		}

		public virtual Task HandleAsync(LabelItem item)
		{
			return Task.CompletedTask;
		}

		public virtual Task HandleEventAsync(LabelItem item)
		{
			return Task.CompletedTask;
		}

		public virtual void HandleInput(object sender, EventInfo info)
		{
		}

		public virtual Task HandleMessageAsync(LabelItem item)
		{
			return Task.CompletedTask;
		}

		public virtual void HandleRelease(object sender, EventInfo info)
		{
		}

		protected virtual void Initialize()
		{
		}

		protected virtual Task InitializeAsync()
		{
			return Task.CompletedTask;
		}

		protected virtual Task LoadAsync()
		{
			return Task.CompletedTask;
		}

		public virtual void OnAccept(NumericValue value)
		{
		}

		protected virtual void OnBlur()
		{
		}

		protected virtual void OnClose()
		{
		}

		protected virtual void OnClosed()
		{
		}

		protected virtual void OnDisconnected()
		{
		}

		protected virtual void OnDispose()
		{
		}

		protected virtual void OnEnter()
		{
		}

		protected virtual void OnError()
		{
		}

		public virtual void OnError(object sender, EventInfo info)
		{
		}

		protected virtual void OnExit()
		{
		}

		protected virtual void OnFocus()
		{
		}

		protected virtual void OnHide()
		{
		}

		protected virtual void OnInitialize()
		{
		}

		public virtual void OnItemChanged(NumericValue value)
		{
		}

		public virtual void OnItemUpdated(NumericValue value)
		{
		}

		protected virtual void OnLoad()
		{
		}

		public virtual void OnMessageReceived(object sender, EventInfo info)
		{
		}

		public virtual void OnMessageSent(object sender, EventInfo info)
		{
		}

		protected virtual void OnOpen()
		{
		}

		public virtual void OnPacket(object sender, EventInfo info)
		{
		}

		public virtual void OnPause()
		{
		}

		public virtual void OnRelease(NumericValue value)
		{
		}

		protected virtual void OnReset()
		{
		}

		protected virtual void OnResume()
		{
		}

		public virtual void OnRowAdded(object sender, EventInfo info)
		{
		}

		public virtual void OnRowRemoved(object sender, EventInfo info)
		{
		}

		protected virtual void OnSave()
		{
		}

		protected virtual void OnShow()
		{
		}

		public virtual void OnStart()
		{
		}

		public virtual void OnStop()
		{
		}

		public virtual void OnSubscribed(NumericValue value)
		{
		}

		protected virtual void OnTimeout()
		{
		}

		public virtual void OnUnsubscribed(NumericValue value)
		{
		}

		protected virtual Task PauseAsync()
		{
			return Task.CompletedTask;
		}

		protected virtual Task ProcessAsync(ExecutionNode node, List<ExecutionNode> nodes)
		{
			return Task.CompletedTask;
		}

		public virtual Task ProcessAsync(bool value)
		{
			return Task.CompletedTask;
		}

		public virtual Task ProcessItemAsync(LabelItem item)
		{
			return Task.CompletedTask;
		}

		protected virtual Task ReadAsync()
		{
			return Task.CompletedTask;
		}

		protected virtual void Rebuild()
		{
		}

		protected virtual void ReleaseResources()
		{
		}

		public virtual void Reset()
		{
		}

		protected virtual Task ResolveAsync(ExecutionNode node, List<ExecutionNode> nodes)
		{
			return Task.CompletedTask;
		}

		protected virtual Task ResumeAsync()
		{
			return Task.CompletedTask;
		}

		protected virtual Task SaveAsync()
		{
			return Task.CompletedTask;
		}

		protected virtual Task SendAsync(ExecutionNode node, List<ExecutionNode> nodes)
		{
			return Task.CompletedTask;
		}

		protected virtual Task ShutdownAsync()
		{
			return Task.CompletedTask;
		}

		public virtual void Start()
		{
		}

		protected virtual Task StartAsync()
		{
			return Task.CompletedTask;
		}

		public virtual Task StartAsync(bool value)
		{
			return Task.CompletedTask;
		}

		public virtual void Stop()
		{
		}

		protected virtual Task StopAsync()
		{
			return Task.CompletedTask;
		}

		protected virtual void Suspend()
		{
		}

		protected virtual void Teardown()
		{
		}

		public virtual void UnbindItem(NumericValue value)
		{
		}

		protected virtual Task UnloadAsync()
		{
			return Task.CompletedTask;
		}

		protected virtual void Validate()
		{
		}

		protected virtual Task ValidateAsync(ExecutionNode node, List<ExecutionNode> nodes)
		{
			return Task.CompletedTask;
		}

		protected virtual Task WriteAsync()
		{
			return Task.CompletedTask;
		}
	}
}
