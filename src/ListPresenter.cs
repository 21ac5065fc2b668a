/*
 * Drives a list panel that switches between four modes. It turns the host's list model into
 * batches of button and control changes and sends them to a view it resolves from the session.
 * Public calls such as Refresh, ExecuteCommandAsync and the add, remove and update methods change
 * the model's lists or flags. They then recompute button state and publish it. Refresh must settle
 * the mode first, because every button update reads it. The item lists belong to the host's model
 * and are read through Model on each access, while the view and the wrapped source controllers are
 * owned here and released in Dispose.
 */
using System;
using System.Threading.Tasks;

using System.Collections.Generic;
using DalraVel;

namespace DalraVel
{
	public class ListPresenter : IDisposable
	{
		private bool disposed;

		/// <summary>
		/// Registered in Subscribe and unregistered in Unsubscribe; its summary is written to
		/// ErrorLog during disposal.
		/// </summary>
		private EventBinder eventBinder;

		public object AppObject
		{
			get
			{
				return appContext.Value;
			}
		}

		/// <summary>
		/// Not cached: each read goes through host.Model, so it always reflects the host's current
		/// model.
		/// </summary>
		public IListModel Model
		{
			get
			{
				return host.Model.ListModel;
			}
		}

		public LayoutHost Host
		{
			get
			{
				return host;
			}
		}

		public IInstrumentFeed View
		{
			get
			{
				return view;
			}
		}

		public List<SyncControllerBase> Items
		{
			get
			{
				return items;
			}
		}

		/// <summary>
		/// Each tab-button property looks the button up again on every read; a missing button casts
		/// to null, so callers null-check before use.
		/// </summary>
		private LabelItem ModeThreeButton
		{
			get
			{
				return (LabelItem)Model.FindButton(LabelKind.ModeThreeTab);
			}
		}

		private LabelItem FrequenciesButton
		{
			get
			{
				return (LabelItem)Model.FindButton(LabelKind.FrequenciesTab);
			}
		}

		private LabelItem ModeTwoButton
		{
			get
			{
				return (LabelItem)Model.FindButton(LabelKind.ModeTwoTab);
			}
		}

		private LabelItem ModeFourButton
		{
			get
			{
				return (LabelItem)Model.FindButton(LabelKind.ModeFourTab);
			}
		}

		private IRuntimeSession appContext;

		private LayoutHost host;

		private IInstrumentFeed view;

		/// <summary>
		/// Wrapped source controllers owned by this presenter and disposed one by one in
		/// Dispose(bool).
		/// </summary>
		private List<SyncControllerBase> items;

		public event EventHandler<ToggleEventArgs> ToggleRequested;

		public event EventHandler<PositionEventArgs> PositionChanged;

		public event EventHandler<SelectionEventArgs> SelectionChanged;

		public event EventHandler<EventArgs> Refreshed;

         /// <summary>
         /// Order matters: host must be set before WrapItems, because Model reads
         /// host.Model.ListModel, and the view is attached before Subscribe so the Faulted handler
         /// always has a view to forward to.
         /// </summary>
         public ListPresenter(LayoutHost layoutHost, IRuntimeSession session)
         {
             eventBinder = new EventBinder();
             appContext = session;
             host = layoutHost;
             items = ColumnFactory.WrapItems(Model.Sources, appContext);
             view = appContext.Resolver.Resolve<IInstrumentFeed>();
             view.Attach(this);
             Subscribe();
         }

         /// <summary>
         /// NormalizeMode runs first because all three button updates read Model.Mode;
         /// UpdateCommands then publishes a second, separate batch for the action and check
         /// buttons.
         /// </summary>
         public void Refresh()
         {
             NormalizeMode();
             ChangeBatch<ListItem> batch = new ChangeBatch<ListItem>();
             UpdateModeButtons(batch);
             UpdateExpandButtons(batch);
             UpdateModeThreeVisibility(batch);
             view.Publish(batch);
             UpdateCommands();
         }

		/// <summary>
		/// An unavailable mode is reset to None, then None is replaced by the first available mode
		/// in the order ModeThree, Frequencies, ModeTwo, ModeFour. Example: Mode is Frequencies
		/// with HasFrequencies false, HasModeThree false and HasModeTwo true, so it becomes None
		/// and then ModeTwo. If no mode is available, it stays None.
		/// </summary>
		private void NormalizeMode()
		{
			if (Model.Mode == ListMode.ModeThree && !Model.HasModeThree)
			{
				Model.Mode = ListMode.None;
			}
			if (Model.Mode == ListMode.Frequencies && !Model.HasFrequencies)
			{
				Model.Mode = ListMode.None;
			}
			if (Model.Mode == ListMode.ModeTwo && !Model.HasModeTwo)
			{
				Model.Mode = ListMode.None;
			}
			if (Model.Mode == ListMode.ModeFour && !Model.HasModeFour)
			{
				Model.Mode = ListMode.None;
			}
			if (Model.Mode == ListMode.None)
			{
				if (Model.HasModeThree)
				{
					Model.Mode = ListMode.ModeThree;
				}
				else if (Model.HasFrequencies)
				{
					Model.Mode = ListMode.Frequencies;
				}
				else if (Model.HasModeTwo)
				{
					Model.Mode = ListMode.ModeTwo;
				}
				else if (Model.HasModeFour)
				{
					Model.Mode = ListMode.ModeFour;
				}
			}
		}

		/// <summary>
		/// Only available tabs are updated, each marked selected when it matches the mode. The send
		/// buttons are shown only in ModeTwo or ModeFour. Send and SendAlternate are touched only
		/// when found, while SendAll is always updated.
		/// </summary>
		private void UpdateModeButtons(ChangeBatch<ListItem> batch)
		{
			if (Model.HasModeThree)
			{
				ModeThreeButton.IsSelected = (Model.Mode == ListMode.ModeThree);
				batch.Add(ModeThreeButton);
			}
			if (Model.HasFrequencies)
			{
				FrequenciesButton.IsSelected = (Model.Mode == ListMode.Frequencies);
				batch.Add(FrequenciesButton);
			}
			if (Model.HasModeTwo)
			{
				ModeTwoButton.IsSelected = (Model.Mode == ListMode.ModeTwo);
				batch.Add(ModeTwoButton);
			}
			if (Model.HasModeFour)
			{
				ModeFourButton.IsSelected = (Model.Mode == ListMode.ModeFour);
				batch.Add(ModeFourButton);
			}
			LabelItem sendButton = (LabelItem)Model.FindButton(LabelKind.Send);
			LabelItem sendAlternateButton = (LabelItem)Model.FindButton(LabelKind.SendAlternate);
			LabelItem sendAllButton = (LabelItem)Model.FindButton(LabelKind.SendAll);
			Visibility visibility = (Model.Mode == ListMode.ModeTwo || Model.Mode == ListMode.ModeFour) ? Visibility.Visible : Visibility.Collapsed;
			if (sendButton != null)
			{
				sendButton.Display = visibility;
				batch.Add(sendButton);
			}
			if (sendAlternateButton != null)
			{
				sendAlternateButton.Display = visibility;
				batch.Add(sendAlternateButton);
			}
			sendAllButton.Display = visibility;
			batch.AddRange(new List<ListItem>
			{
				sendAllButton
			});
			view.Start();
		}

		/// <summary>
		/// Truth table: not expanded and not read-only shows only Expand; expanded and not
		/// read-only shows Collapse and HidePanel; read-only shows only HidePanel, whatever the
		/// expanded state. Refreshed is raised after view.Refresh, on every call, including toggles
		/// from ExecuteCommandAsync.
		/// </summary>
		private void UpdateExpandButtons(ChangeBatch<ListItem> batch)
		{
			LabelItem expandButton = (LabelItem)Model.FindButton(LabelKind.Expand);
			LabelItem collapseButton = (LabelItem)Model.FindButton(LabelKind.Collapse);
			LabelItem hideButton = (LabelItem)Model.FindButton(LabelKind.HidePanel);
			expandButton.Display = ((Model.IsExpanded || AppSettings.IsReadOnly) ? Visibility.Collapsed : Visibility.Visible);
			collapseButton.Display = ((Model.IsExpanded && !AppSettings.IsReadOnly) ? Visibility.Visible : Visibility.Collapsed);
			hideButton.Display = ((Model.IsExpanded || AppSettings.IsReadOnly) ? Visibility.Visible : Visibility.Collapsed);
			batch.AddRange(new List<ListItem>
			{
				expandButton,
				collapseButton,
				hideButton
			});
			view.Refresh();
			if (this.Refreshed != null)
			{
				this.Refreshed(this, new EventArgs());
			}
		}

		/// <summary>
		/// ShowPanel and the ModeThree and Frequencies tabs share one visibility: visible only when
		/// the ModeThree list exists and holds at least one item.
		/// </summary>
		private void UpdateModeThreeVisibility(ChangeBatch<ListItem> batch)
		{
			LabelItem showButton = (LabelItem)Model.FindButton(LabelKind.ShowPanel);
			LabelItem modeThreeButton = ModeThreeButton;
			LabelItem frequenciesButton = FrequenciesButton;
			ItemList list = Model.GetList(ListMode.ModeThree);
			Visibility display = (list != null && list.Items.Count > 0) ? Visibility.Visible : Visibility.Collapsed;
			showButton.Display = display;
			batch.Add(showButton);
			if (modeThreeButton != null)
			{
				modeThreeButton.Display = display;
				batch.Add(modeThreeButton);
			}
			if (frequenciesButton != null)
			{
				frequenciesButton.Display = display;
				batch.Add(frequenciesButton);
			}
		}

		/// <summary>
		/// The select button is looked up under both kinds because its Kind flips between SelectOff
		/// and SelectOn below. With nothing checked, selecting is forced off and the button
		/// disabled. Example: 3 checked while selecting gives SelectOn, badge "3", and visible
		/// Delete, CancelSelection and selection bar.
		/// </summary>
		private void UpdateSelectionButtons(ChangeBatch<ListItem> batch)
		{
			int count = Model.GetList(Model.Mode).Items.FindAll((ListItem2 item) => item.IsChecked).Count;
			bool noneChecked = count == 0;
			LabelItem selectButton = (LabelItem)Model.FindButton(LabelKind.SelectOff);
			if (selectButton == null)
			{
				selectButton = (LabelItem)Model.FindButton(LabelKind.SelectOn);
			}
			if (noneChecked)
			{
				Model.IsSelecting = false;
				selectButton.IsDisabled = true;
			}
			else
			{
				selectButton.IsDisabled = false;
			}
			selectButton.IsSelected = Model.IsSelecting;
			selectButton.Kind = (Model.IsSelecting ? LabelKind.SelectOn : LabelKind.SelectOff);
			selectButton.Badge = (Model.IsSelecting ? count.ToString() : "");
			LabelItem deleteButton = (LabelItem)Model.FindButton(LabelKind.Delete);
			LabelItem cancelButton = (LabelItem)Model.FindButton(LabelKind.CancelSelection);
			ListItem selectionBar = Model.FindControl(ControlKind.SelectionBar);
			Visibility display = (noneChecked || !Model.IsSelecting) ? Visibility.Collapsed : Visibility.Visible;
			deleteButton.Display = display;
			cancelButton.Display = display;
			selectionBar.Display = display;
			batch.AddRange(new List<ListItem>
			{
				selectButton,
				deleteButton,
				cancelButton,
				selectionBar
			});
		}

		/// <summary>
		/// Counts the checked items in the current mode's list. An empty list makes both
		/// noneChecked and allChecked true, so CheckAll and UncheckAll are both disabled.
		/// </summary>
		public void UpdateCommands()
		{
			ChangeBatch<ListItem> batch = new ChangeBatch<ListItem>();
			ItemList list = Model.GetList(Model.Mode);
			int count = list.Items.FindAll((ListItem2 item) => item.IsChecked).Count;
			bool noneChecked = count == 0;
			bool allChecked = count == list.Items.Count;
			// Action buttons are left untouched when the model has no actions.
			if (Model.HasActions)
			{
				LabelItem sendButton = (LabelItem)Model.FindButton(LabelKind.Send);
				LabelItem sendAlternateButton = (LabelItem)Model.FindButton(LabelKind.SendAlternate);
				LabelItem sendAllButton = (LabelItem)Model.FindButton(LabelKind.SendAll);
				if (sendButton != null)
				{
					sendButton.IsDisabled = noneChecked;
					batch.Add(sendButton);
				}
				if (sendAlternateButton != null)
				{
					sendAlternateButton.IsDisabled = noneChecked;
					batch.Add(sendAlternateButton);
				}
				// SendAll needs at least one checked item, and without ModeThree at most one.
				// Example: HasModeThree false with 2 checked disables it; with 1 checked it is
				// enabled.
				bool noModeThree = !Model.HasModeThree;
				sendAllButton.IsDisabled = (noneChecked || (noModeThree && count > 1));
				batch.AddRange(new List<ListItem>
				{
					sendAllButton
				});
			}
			LabelItem checkAllButton = (LabelItem)Model.FindButton(LabelKind.CheckAll);
			checkAllButton.IsDisabled = allChecked;
			LabelItem uncheckAllButton = (LabelItem)Model.FindButton(LabelKind.UncheckAll);
			uncheckAllButton.IsDisabled = noneChecked;
			uncheckAllButton.Badge = (noneChecked ? "" : count.ToString());
			// Selection buttons are added to the same batch, so everything goes out in the single
			// Publish below.
			UpdateSelectionButtons(batch);
			batch.AddRange(new List<ListItem>
			{
				checkAllButton,
				uncheckAllButton
			});
			view.Publish(batch);
		}

		/// <summary>
		/// In ModeThree the whole list is handed to host.ClearAsync, checked or not. In other modes
		/// each checked item is removed through the host. The i-- re-reads slot i, which relies on
		/// each host removal taking that item out of list.Items.
		/// </summary>
		private async Task DeleteCheckedAsync(ChangeBatch<ListItem> batch)
		{
			ItemList list = Model.GetList(Model.Mode);
			if (Model.Mode == ListMode.ModeThree)
			{
				await host.ClearAsync(list);
			}
			else
			{
				for (int i = 0; i < list.Items.Count; i++)
				{
					if (list.Items[i].IsChecked)
					{
						if (Model.Mode == ListMode.Frequencies)
						{
							host.RemoveFrequency(((DimensionValue)(list.Items[i])).Value);
							i--;
						}
						else if (Model.Mode == ListMode.ModeTwo)
						{
							host.RemoveEntry(((ItemRef)(list.Items[i])).Code);
							i--;
						}
						else if (Model.Mode == ListMode.ModeFour)
						{
							host.RemoveKeyedEntry(((ItemRef)(list.Items[i])).Code);
							i--;
						}
					}
				}
			}
		}

		/// <summary>
		/// Keeps the Frequencies list ascending by Value by inserting before the first larger
		/// value, so equal values go after existing ones. Example: with 10, 20, 30, adding 20
		/// inserts at index 2, before 30. When nothing is larger, the entry is appended. Duplicates
		/// are not rejected.
		/// </summary>
		public void AddFrequency(FrequencyInfo frequency)
		{
			DimensionValue entry = new DimensionValue
			{
				Value = frequency.Value,
				Text = frequency.Text,
				Format = AppSettings.GetFormat(host.Model.GroupId)
			};
			ItemList list = Model.GetList(ListMode.Frequencies);
			bool inserted = false;
			for (int i = 0; i < list.Items.Count; i++)
			{
				if (((DimensionValue)(list.Items[i])).Value > frequency.Value)
				{
					list.Items.Insert(i, entry);
					inserted = true;
					break;
				}
			}
			if (!inserted)
			{
				list.Items.Add(entry);
			}
			list.NotifyChanged();
			view.SubmitLimit(entry);
		}

		/// <summary>
		/// Removes only the first entry with this value. The list notification, the view calls and
		/// the command refresh happen only if something was removed.
		/// </summary>
		public void RemoveFrequency(decimal value)
		{
			ItemList list = Model.GetList(ListMode.Frequencies);
			bool removed = false;
			for (int i = 0; i < list.Items.Count; i++)
			{
				if (((DimensionValue)(list.Items[i])).Value == value)
				{
					list.Items.RemoveAt(i);
					removed = true;
					break;
				}
			}
			if (removed)
			{
				list.NotifyChanged();
				view.SetQuantity(value);
				view.CancelAll();
				UpdateCommands();
			}
		}

		/// <summary>
		/// Only the Text of the first matching entry changes, so the sort order by Value is
		/// unaffected.
		/// </summary>
		public void UpdateFrequency(FrequencyInfo frequency)
		{
			ItemList list = Model.GetList(ListMode.Frequencies);
			for (int i = 0; i < list.Items.Count; i++)
			{
				if (((DimensionValue)(list.Items[i])).Value == frequency.Value)
				{
					list.Items[i].Text = frequency.Text;
					view.SubmitStop((DimensionValue)(list.Items[i]));
					break;
				}
			}
		}

		public void ApplyChangeToModeTwo(ItemUpdateArgs e)
		{
			// Changes for another group are ignored; the item's group key is parsed and compared
			// with the host's group id.
			if (host.Model.GroupId == AppSettings.ParseGroupId(e.Item.GroupKey))
			{
				if (e.IsAdded)
				{
					ItemList list = Model.GetList(ListMode.ModeTwo);
					// Items are de-duplicated by Code, and a new unchecked ItemRef is built
					// instead of storing e.Item, then the list is re-sorted by Code.
					if (!list.Items.Exists((ListItem2 existing) => ((ItemRef)existing).Code == ((ItemRef)e.Item).Code))
					{
						ItemRef entry = new ItemRef
						{
							Code = ((ItemRef)e.Item).Code,
							Text = e.Item.Text,
							Mode = ListMode.ModeTwo,
							IsChecked = false
						};
						list.Items.Add(entry);
						list.Items.Sort(new Comparison<ListItem2>(CompareByCode));
						list.NotifyChanged();
						view.SubmitMarket(entry);
					}
				}
				else
				{
					ItemList list2 = Model.GetList(ListMode.ModeTwo);
					bool removed = false;
					for (int i = 0; i < list2.Items.Count; i++)
					{
						if (((ItemRef)(list2.Items[i])).Code == ((ItemRef)e.Item).Code)
						{
							list2.Items.RemoveAt(i);
							removed = true;
							break;
						}
					}
					if (removed)
					{
						list2.NotifyChanged();
						view.ModifyOrder(e.Item);
						UpdateCommands();
					}
				}
			}
		}

		private int CompareByOrder(ListItem2 x, ListItem2 y)
		{
			return ((ItemRef)x).SortIndex.CompareTo(((ItemRef)y).SortIndex);
		}

		private int CompareByCode(ListItem2 x, ListItem2 y)
		{
			return ((ItemRef)x).Code.CompareTo(((ItemRef)y).Code);
		}

		/// <summary>
		/// Sorts by Rank descending: rank 5 comes before rank 2. List.Sort is not stable, so items
		/// of equal rank may change order.
		/// </summary>
		private int CompareByRank(ListItem2 x, ListItem2 y)
		{
			global::ItemKind first = (global::ItemKind)x;
			global::ItemKind second = (global::ItemKind)y;
			if (first.Rank > second.Rank)
			{
				return -1;
			}
			if (first.Rank < second.Rank)
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// Same flow as ApplyChangeToModeTwo, except the entry keeps the incoming Rank and the list
		/// is ordered by CompareByRank.
		/// </summary>
		public void ApplyChangeToModeFour(KeyedItemUpdateArgs e)
		{
			if (host.Model.GroupId == AppSettings.ParseGroupId(e.Item.GroupKey))
			{
				if (e.IsAdded)
				{
					ItemList list = Model.GetList(ListMode.ModeFour);
					if (!list.Items.Exists((ListItem2 existing) => ((ItemRef)existing).Code == ((ItemRef)e.Item).Code))
					{
						global::ItemKind entry = new global::ItemKind
						{
							Code = ((ItemRef)e.Item).Code,
							Text = e.Item.Text,
							Rank = ((global::ItemKind)e.Item).Rank,
							Mode = ListMode.ModeFour,
							IsChecked = false
						};
						list.Items.Add(entry);
						list.Items.Sort(new Comparison<ListItem2>(CompareByRank));
						list.NotifyChanged();
						view.ReplaceOrder(entry);
					}
				}
				else
				{
					ItemList list2 = Model.GetList(ListMode.ModeFour);
					bool removed = false;
					for (int i = 0; i < list2.Items.Count; i++)
					{
						if (((ItemRef)(list2.Items[i])).Code == ((ItemRef)e.Item).Code)
						{
							list2.Items.RemoveAt(i);
							removed = true;
							break;
						}
					}
					if (removed)
					{
						list2.NotifyChanged();
						view.CancelOrder(e.Item);
						UpdateCommands();
					}
				}
			}
		}

		/// <summary>
		/// Does nothing unless the model has a ModeThree list; only the first item with a matching
		/// Code is removed.
		/// </summary>
		public void RemoveFromModeThree(ItemRef item)
		{
			if (Model.HasModeThree)
			{
				ItemList list = Model.GetList(ListMode.ModeThree);
				bool removed = false;
				for (int i = 0; i < list.Items.Count; i++)
				{
					if (((ItemRef)(list.Items[i])).Code == item.Code)
					{
						list.Items.RemoveAt(i);
						removed = true;
						break;
					}
				}
				if (removed)
				{
					list.NotifyChanged();
					view.PlaceBracket(item);
					UpdateCommands();
				}
			}
		}

		/// <summary>
		/// Stores the given item instance itself and orders the list by SortIndex. UpdateCommands
		/// runs even when the Code is already present.
		/// </summary>
		public void AddToModeThree(ItemRef item)
		{
			if (Model.HasModeThree)
			{
				ItemList list = Model.GetList(ListMode.ModeThree);
				if (!list.Items.Exists((ListItem2 existing) => ((ItemRef)existing).Code == item.Code))
				{
					list.Items.Add(item);
					list.Items.Sort(new Comparison<ListItem2>(CompareByOrder));
					list.NotifyChanged();
					view.PlaceOrder(item);
				}
				UpdateCommands();
			}
		}

		public void Activate()
		{
			view.Clear();
		}

		public void Deactivate()
		{
			view.Flatten();
		}

		public void SaveSetting(string key, string value)
		{
			appContext.SetTag(key, value);
		}

		public void SaveFrequency(decimal value, string text)
		{
			appContext.ReplaceOrder(host.Model.CurrentNode, value, text);
		}

		/// <summary>
		/// Disabled buttons are ignored. Most branches fill the local batch, published once at the
		/// end, while UpdateCommands calls publish their own batches.
		/// </summary>
		public async Task ExecuteCommandAsync(string key)
		{
			LabelItem button = (LabelItem)Model.Controls.Items.Find((ListItem b) => b.Key == key);
			if (!button.IsDisabled)
			{
				ChangeBatch<ListItem> batch = new ChangeBatch<ListItem>();
				switch (button.Kind)
				{
				case LabelKind.Expand:
				case LabelKind.Collapse:
					Model.IsExpanded = !Model.IsExpanded;
					UpdateExpandButtons(batch);
					break;
				case LabelKind.FrequenciesTab:
				case LabelKind.ModeTwoTab:
				case LabelKind.ModeThreeTab:
				case LabelKind.ModeFourTab:
					// Clicking the tab that is already selected changes nothing.
					if (!button.IsSelected)
					{
						Model.Mode = ModeFromKind(button.Kind);
						UpdateModeButtons(batch);
						UpdateCommands();
					}
					break;
				case LabelKind.CancelSelection:
					Model.IsSelecting = false;
					UpdateSelectionButtons(batch);
					break;
				case LabelKind.Delete:
					await DeleteCheckedAsync(batch);
					view.Stop();
					UpdateCommands();
					break;
				case LabelKind.HidePanel:
					if (this.ToggleRequested != null)
					{
						this.ToggleRequested(this, new ToggleEventArgs(false));
					}
					break;
				case LabelKind.ShowPanel:
					if (this.ToggleRequested != null)
					{
						this.ToggleRequested(this, new ToggleEventArgs(true));
					}
					break;
				case LabelKind.Send:
					await ProcessCheckedAsync(false, true);
					break;
				case LabelKind.SendAlternate:
					await ProcessCheckedAsync(false, false);
					break;
				case LabelKind.SendAll:
					await ProcessCheckedAsync(true, true);
					break;
				case LabelKind.CheckAll:
					SetAllChecked(true);
					break;
				case LabelKind.UncheckAll:
					SetAllChecked(false);
					break;
				case LabelKind.SelectOff:
				case LabelKind.SelectOn:
					Model.IsSelecting = !Model.IsSelecting;
					UpdateSelectionButtons(batch);
					break;
				}
				// ShowPanel publishes nothing, because its branch only raises ToggleRequested.
				if (button.Kind != LabelKind.ShowPanel)
				{
					view.Publish(batch);
				}
			}
		}

		public void RaisePositionChanged(int position)
		{
			if (this.PositionChanged != null)
			{
				this.PositionChanged(this, new PositionEventArgs(position));
			}
		}

		public void RaiseSelectionChanged(int position)
		{
			if (this.SelectionChanged != null)
			{
				this.SelectionChanged(this, new SelectionEventArgs(position));
			}
		}

		/// <summary>
		/// useAll and forward are passed straight to the host: Send uses (false, true),
		/// SendAlternate (false, false), SendAll (true, true).
		/// </summary>
		private async Task ProcessCheckedAsync(bool useAll, bool forward)
		{
			ItemList list = Model.GetList(Model.Mode);
			await host.ProcessAsync(useAll, forward, list);
			view.Stop();
			UpdateCommands();
		}

		/// <summary>
		/// Any kind that is not a tab maps to None.
		/// </summary>
		private ListMode ModeFromKind(LabelKind kind)
		{
			ListMode result = ListMode.None;
			if (kind == LabelKind.FrequenciesTab)
			{
				result = ListMode.Frequencies;
			}
			if (kind == LabelKind.ModeTwoTab)
			{
				result = ListMode.ModeTwo;
			}
			if (kind == LabelKind.ModeThreeTab)
			{
				result = ListMode.ModeThree;
			}
			if (kind == LabelKind.ModeFourTab)
			{
				result = ListMode.ModeFour;
			}
			return result;
		}

		private void SetAllChecked(bool isChecked)
		{
			// Affects only the current mode's list; the other lists keep their check state.
			foreach (ListItem2 current in Model.GetList(Model.Mode).Items)
			{
				current.IsChecked = isChecked;
			}
			view.Stop();
			UpdateCommands();
		}

		private void Subscribe()
		{
			appContext.Faulted += new EventHandler<ItemEventArgs>(OnFaulted);
			eventBinder.Register("fpm");
		}

		private void Unsubscribe()
		{
			// Removing a new delegate works because C# delegates for the same method on the same
			// target compare equal.
			appContext.Faulted -= new EventHandler<ItemEventArgs>(OnFaulted);
			eventBinder.Unregister("fpm");
		}

		private void OnFaulted(object sender, ItemEventArgs e)
		{
			view.CloseOrder(e.Item);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Managed cleanup runs once and only when disposing is true; the finalizer path only sets
		/// the flag. The binder summary is logged before the view and the owned controllers are
		/// disposed.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				if (disposing)
				{
					Unsubscribe();
					ErrorLog.Write(eventBinder.GetSummary());
					view.Dispose();
					for (int i = 0; i < items.Count; i++)
					{
						items[i].Dispose();
					}
				}
				disposed = true;
			}
		}

		~ListPresenter()
		{
			Dispose(false);
		}
	}
}
