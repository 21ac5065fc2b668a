namespace DalraVel
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;

	/// <summary>
	/// Controller for the options panel
	/// </summary>
	public class SettingsController : SyncControllerBase
	{
		private bool disposed;

		/// <summary>
		/// Gets the view of the controller
		/// </summary>
		/// <value>
		/// The view
		/// </value>
		public IItemCollector View
		{
			get
			{
				return view as IItemCollector;
			}
		}

		/// <summary>
		/// Gets the model holding the control items
		/// </summary>
		/// <value>
		/// The model
		/// </value>
		public ElementModel Items
		{
			get
			{
				return model as ElementModel;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SettingsController"/> class.
		/// </summary>
		/// <param name="model">The supporting model</param>
		/// <param name="session">The controller's session</param>
		public SettingsController(ElementModel model, IRuntimeSession session)
			: base(model, session, false)
		{
			view = session.Resolver.Resolve<IItemCollector>();
			View.Attach(this);
		}

		/// <summary>
		/// Handles a clicked control item and publishes the resulting changes
		/// </summary>
		/// <param name="command">The clicked item's key</param>
		public async Task ApplyCommandAsync(string command)
		{
			ControlItem item = appContext.GetOrder(command);
			// Items flagged pnbp are ignored, and no batch is published for them.
			if (item.IsDisabled)
			{
				return;
			}

			var changes = new ChangeBatch<ControlItem>();

			switch (item.frgm)
			{
				case ItemKind.Simple:
					AppSettings.rfhm.hdgm = !AppSettings.rfhm.hdgm;
					UpdateSimpleOptions(changes);
					appContext.Hold();
					break;

				case ItemKind.SResponsive:
				case ItemKind.MResponsive:
				case ItemKind.LResponsive:
				case ItemKind.XLResponsive:
					AppSettings.rfhm.qcgm = item.frgm;
					UpdateResponsiveOptions(changes);
					appContext.Activate();
					break;

				case ItemKind.AllowNarrowing:
				case ItemKind.AddScreenBlockAbove:
					AppSettings.rfhm.fdgm = !AppSettings.rfhm.fdgm;
					UpdateNarrowingOptions(changes);
					appContext.Release();
					break;

				case ItemKind.UsePamphlets:
					AppSettings.rfhm.mqmm = !AppSettings.rfhm.mqmm;
					UpdatePamphletsOption(changes);
					appContext.Cancel();
					break;

				case ItemKind.ShowVerifyLinks:
					AppSettings.rfhm.mbh = !AppSettings.rfhm.mbh;
					UpdateVerifyLinksOption(changes);
					break;

				case ItemKind.RegenerateNavigation:
					AppSettings.mpbn.lfl = true;
					await appContext.SubmitAsync();
					break;

				case ItemKind.ShowForbiddenActions:
					AppSettings.rfhm.qhqn = !AppSettings.rfhm.qhqn;
					UpdateForbiddenActionsOption(changes);
					break;

				case ItemKind.DFS:
				case ItemKind.BFS:
				case ItemKind.HA:
				case ItemKind.UCS:
				case ItemKind.A:
				case ItemKind.A11h1:
				case ItemKind.A11h2:
				case ItemKind.A11h3:
				case ItemKind.A12h1:
				case ItemKind.A12h2:
				case ItemKind.A13h1:
				case ItemKind.A13h2:
				case ItemKind.A13h3:
				case ItemKind.A14h1:
					// Tapping the algorithm that is already selected clears the choice back to
					// Default; tapping another one selects it.
					if (AppSettings.rfhm.ghqn == item.frgm)
					{
						AppSettings.rfhm.ghqn = ItemKind.Default;
					}
					else
					{
						AppSettings.rfhm.ghqn = item.frgm;
					}

					UpdateSearchAlgorithmOptions(changes);
					appContext.Load();
					break;

				case ItemKind.ShowNumberingPath:
					AppSettings.rfhm.bqrp = !AppSettings.rfhm.bqrp;
					UpdateNumberingPathOption(changes);
					break;

				case ItemKind.UseSubnodes:
				case ItemKind.UsePrebuiltPath:
					// Tapping the path mode that is already selected does nothing, so the
					// path-mode update and the Unlock call only run on a real change.
					if (AppSettings.rfhm.mprp != item.frgm)
					{
						AppSettings.rfhm.mprp = item.frgm;
						UpdatePathModeOptions(changes);
						appContext.Unlock();
					}

					break;

				case ItemKind.NTR:
				case ItemKind.NR:
				case ItemKind.NDFS:
				case ItemKind.NBFS:
				case ItemKind.NHA:
				case ItemKind.NUCS:
				case ItemKind.NA:
				case ItemKind.NA11h1:
				case ItemKind.NA11h2:
				case ItemKind.NA11h3:
				case ItemKind.NA12h1:
				case ItemKind.NA12h2:
				case ItemKind.NA13h1:
				case ItemKind.NA13h2:
				case ItemKind.NA13h3:
				case ItemKind.NA14h1:
				case ItemKind.NA14h2:
				case ItemKind.NA14h3:
				case ItemKind.NA15h1:
					// Initialize and Dispose bracket the awaited call; the same pattern is used
					// for every session step that awaits.
					appContext.Initialize();
					await appContext.WaitAsync(AppSettings.GetWaitTime(item.frgm));
					appContext.Dispose();
					break;

				case ItemKind.StartSearchScreen:
					AppSettings.rfhm.gngm();
					UpdateSearchScreenOptions(changes);
					break;

				case ItemKind.DepartName:
					((IPipelineSource)appContext).Pump(false);
					item.IsChecked = AppSettings.lrnm.rfl.plbp;
					changes.gdl(item);
					break;

				case ItemKind.Cancel:
					appContext.Refresh2();
					break;

				case ItemKind.BackToList:
					appContext.Reset();
					break;

				case ItemKind.NCancel:
					appContext.Clear4();
					break;

				case ItemKind.NShowFrom:
					AppSettings.pfhm.cdnn = !AppSettings.pfhm.cdnn;
					appContext.SetVisible(AppSettings.pfhm.cdnn);
					UpdateShowFromOption(changes);
					break;

				case ItemKind.NShowFromDept:
					AppSettings.pfhm.pdnn = !AppSettings.pfhm.pdnn;
					UpdateShowFromDeptOption(changes, appContext.CreateQuery());
					break;

				case ItemKind.NShowFromName:
					AppSettings.pfhm.hdnn = !AppSettings.pfhm.hdnn;
					UpdateShowFromNameOption(changes, appContext.CreateQuery());
					break;

				case ItemKind.NShowRemainingTimeInSpace:
					AppSettings.pfhm.mdnn = !AppSettings.pfhm.mdnn;
					UpdateTimeInSpaceOption(changes, appContext.CreateQuery());
					break;

				case ItemKind.NShowRemainingTimeToComplete:
					AppSettings.pfhm.dfnn = !AppSettings.pfhm.dfnn;
					UpdateTimeToCompleteOption(changes, appContext.CreateQuery());
					break;

				case ItemKind.NDone:
					// nggn is the parent group of the tapped item, so NDone closes whichever
					// panel, show-from or deeper-info, it belongs to.
					if (item.nggn == ItemKind.NShowFrom)
					{
						AppSettings.pfhm.cdnn = false;
						appContext.SetVisible(AppSettings.pfhm.cdnn);
						UpdateShowFromOption(changes);
					}

					if (item.nggn == ItemKind.NShowDeeperInfo)
					{
						AppSettings.pfhm.pqmn = false;
						UpdateDeeperInfoOption(changes);
					}

					break;

				case ItemKind.NContinue:
					// For the show-from panel, NContinue closes the panel without calling
					// SetVisible, unlike NDone.
					if (item.nggn == ItemKind.NShowFrom)
					{
						AppSettings.pfhm.cdnn = false;
						UpdateShowFromOption(changes);
						appContext.Unlock2();
					}

					if (item.nggn == ItemKind.NShowDeeperInfo)
					{
						await appContext.ReadAsync();
					}

					break;

				// The Initialize option toggles: if it is on it is simply turned off; otherwise
				// the session runs the open step and the flag is set only after that await
				// completes.
				case ItemKind.Initialize:
					if (AppSettings.rfhm.nrmp)
					{
						AppSettings.rfhm.nrmp = false;
					}
					else
					{
						appContext.Initialize();
						await appContext.OpenAsync2();
						appContext.Dispose();
						AppSettings.rfhm.nrmp = true;
					}

					UpdateInitializeOptions(changes);
					break;

				case ItemKind.NInitializeStart:
					appContext.Initialize();
					await appContext.CloseAsync();
					appContext.Dispose();
					break;

				case ItemKind.BackToStart:
					appContext.Initialize();
					await appContext.WaitAsync(0);
					appContext.Dispose();
					break;

				case ItemKind.DNavigateTo:
					AppSettings.pfhm.dmlp = !AppSettings.pfhm.dmlp;
					UpdateNavigateToOption(changes);
					break;

				case ItemKind.DAtStart:
				case ItemKind.DAtEnd:
					// DAtEnd sets dmdm to true and DAtStart sets it to false, so the tap picks a
					// side rather than toggling.
					AppSettings.pfhm.dmdm = item.frgm == ItemKind.DAtEnd;
					UpdateDirectionOptions(changes, appContext.CreateQuery());
					appContext.Pause();
					break;

				case ItemKind.NShowDeeperInfo:
					AppSettings.pfhm.pqmn = !AppSettings.pfhm.pqmn;
					UpdateDeeperInfoOption(changes);
					break;

				case ItemKind.StartPosition:
					AppSettings.pfhm.qcnn = !AppSettings.pfhm.qcnn;
					UpdateStartPositionOption(changes);
					break;

				case ItemKind.EndPosition:
					AppSettings.pfhm.crnn = !AppSettings.pfhm.crnn;
					UpdateEndPositionOption(changes);
					break;

				case ItemKind.NChangePosition:
					AppSettings.pfhm.ncnn = !AppSettings.pfhm.ncnn;
					UpdateChangePositionOption(changes);
					break;

				case ItemKind.StartPositionNorth:
				case ItemKind.StartPositionEast:
				case ItemKind.StartPositionSouth:
				case ItemKind.StartPositionWest:
				case ItemKind.EndPositionEast:
				case ItemKind.EndPositionNorth:
					appContext.Apply(AppSettings.gfnp(item.frgm));
					UpdatePositionMarkers(changes);
					break;
			}

			// When AppSettings.bfbp is set, the collected changes are dropped rather than
			// published.
			if (!AppSettings.bfbp)
			{
				View.Publish(changes);
			}
		}

		/// <summary>
		/// Handles a clicked control item and publishes an empty change set
		/// </summary>
		/// <param name="command">The clicked item's key</param>
		public async Task ReapplyCommandAsync(string command)
		{
			ControlItem item = appContext.GetOrder(command);
			if (item.IsDisabled)
			{
				return;
			}

			var changes = new ChangeBatch<ControlItem>();

			// Awaiting an empty task only yields once before an empty batch is published.
			await Task.Factory.StartNew(() => { return; });

			View.Publish(changes);
		}

		/// <summary>
		/// Passes a device toggle on to the session
		/// </summary>
		/// <param name="device">The device</param>
		/// <param name="skipGroup">Skip the device group</param>
		public void ApplyDeviceToggle(DeviceHandle device, bool skipGroup)
		{
			appContext.SetCommand(device, skipGroup);
		}

		/// <summary>
		/// Passes a device value on to the session
		/// </summary>
		/// <param name="device">The device</param>
		/// <param name="skipGroup">Skip the device group</param>
		public void ApplyDeviceValue(DeviceHandle device, bool skipGroup)
		{
			appContext.ClearCommand(device, skipGroup);
		}

		/// <summary>
		/// Passes a level on to the session
		/// </summary>
		/// <param name="value">The level</param>
		/// <param name="skipGroup">Skip the device group</param>
		public void SetLevelFlagged(double value, bool skipGroup)
		{
			appContext.SetLevel(value, skipGroup);
		}

		/// <summary>
		/// Passes a level on to the session
		/// </summary>
		/// <param name="value">The level</param>
		public void SetLevel(double value)
		{
			appContext.SetLevel(value);
		}

		/// <summary>
		/// Passes an offset on to the session
		/// </summary>
		/// <param name="value">The offset</param>
		public void SetOffset(double value)
		{
			appContext.Adjust(value);
		}

		/// <summary>
		/// Passes a rate on to the session
		/// </summary>
		/// <param name="value">The rate</param>
		/// <param name="skipGroup">Skip the device group</param>
		public void SetGainFlagged(double value, bool skipGroup)
		{
			appContext.SetRate(value, skipGroup);
		}

		/// <summary>
		/// Sets the checked state of the depart name option and publishes it
		/// </summary>
		/// <param name="isChecked">Whether the option is checked</param>
		public void SetOptionChecked(bool isChecked)
		{
			var changes = new ChangeBatch<ControlItem>();
			// Find returns null when no DepartName item exists, and the next line would then
			// throw.
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.DepartName);

			item.IsChecked = isChecked;
			changes.gdl(item);

			View.Publish(changes);
		}

		/// <summary>
		/// Updates the UI to the new data used for navigation, direction choice and initialization options
		/// </summary>
		/// <param name="summary">Data for decision filtering</param>
		public void RefreshSummary(ReadingSummary summary)
		{
			var changes = new ChangeBatch<ControlItem>();

			UpdateNavigationButtons(changes, summary);
			UpdateDirectionOptions(changes, summary);
			UpdateShowFromDeptOption(changes, summary);
			UpdateShowFromNameOption(changes, summary);
			UpdateTimeInSpaceOption(changes, summary);
			UpdateTimeToCompleteOption(changes, summary);
			UpdateInitializeOptions(changes);

			View.Publish(changes);
		}

		/// <summary>
		/// Updates the main panel and then the UI in its entirety
		/// </summary>
		/// <param name="summary">Data for decision filtering</param>
		public void ResetAndRefresh(ReadingSummary summary)
		{
			// The main panel order is rebuilt first so that the full refresh publishes the new
			// states.
			UpdateMainPanel();
			RefreshAll(summary);
		}

		/// <summary>
		/// Used to restore the intro state of the UI
		/// </summary>
		public void RefreshPanel()
		{
			((IComponentHost)View).Load();
		}

		/// <summary>
		/// Used to update the UI in its entirety
		/// </summary>
		/// <param name="summary">Data for Main UI Panels</param>
		public void RefreshAll(ReadingSummary summary)
		{
			var changes = new ChangeBatch<ControlItem>();

			UpdateSimpleOptions(changes);
			UpdatePamphletsOption(changes);
			UpdateVerifyLinksOption(changes);
			UpdateRegenerateNavigationOption(changes);
			UpdateForbiddenActionsOption(changes);
			UpdateSearchAlgorithmOptions(changes);
			UpdateNumberingPathOption(changes);
			UpdatePathModeOptions(changes);
			UpdateInitializeOptions(changes);
			UpdateDeeperInfoOption(changes);
			UpdateSearchScreenOptions(changes);
			UpdateStartPositionOption(changes);
			UpdateEndPositionOption(changes);
			UpdateChangePositionOption(changes);
			UpdateNavigationButtons(changes, summary);
			UpdateNavigateToOption(changes);
			UpdateDirectionOptions(changes, summary);
			UpdatePositionMarkers(changes);
			UpdateShowFromOption(changes);
			UpdateShowFromDeptOption(changes, summary);
			UpdateShowFromFloorOption(changes);
			UpdateShowFromNameOption(changes, summary);
			UpdateShowFromBuildingOption(changes);
			UpdateTimeInSpaceOption(changes, summary);
			UpdateTimeToCompleteOption(changes, summary);

			// The batch is published before the view is detached and given its opacity.
			View.Publish(changes);

			((IComponentHost)View).Detach();
			((IComponentHost)View).SetOpacity(AppSettings.rfhm.mfdp());
		}

		// Updates the state and order of the main panel items
		private void UpdateMainPanel()
		{
			// Numbering starts at AppSettings.hqmn; the search-screen item takes the first number
			// and each record in flqm takes the next. Example: hqmn 5 and two records give orders
			// 5, 6 and 7.
			int order = AppSettings.hqmn;
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.StartSearchScreen);

			item.State = ItemState.Normal;
			item.brnn = order++;

			foreach (ItemRecord record in AppSettings.rfhm.flqm)
			{
				ControlItem panelItem = Items.lfnn.Find(x => x.frgm == AppSettings.ToItemKind(record.Key));

				panelItem.State = record.hrdm;
				// A panel item whose record is Active is hidden; every other state is shown.
				panelItem.Visibility = record.hrdm == ItemState.Active ? Visibility.Hide : Visibility.Show;
				panelItem.brnn = order++;
			}
		}

		private void UpdateSimpleOptions(ChangeBatch<ControlItem> changes)
		{
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.Simple);

			// fqmn gates the whole block of simple options; children are shown only when both it
			// and the simple toggle hdgm are on.
			item.Visibility = AppSettings.rfhm.fqmn ? Visibility.Show : Visibility.Hide;
			item.IsChecked = AppSettings.rfhm.hdgm;

			var children = Items.lfnn.FindAll(x => x.nggn == ItemKind.Simple || x.nggn == ItemKind.AutomaticDetection);

			foreach (ControlItem child in children)
			{
				child.Visibility = AppSettings.rfhm.fqmn && AppSettings.rfhm.hdgm ? Visibility.Show : Visibility.Hide;
				changes.gdl(child);
			}

			// Responsive and narrowing items depend on the same flags, so they are refreshed
			// together with the simple option.
			UpdateResponsiveOptions(changes);
			UpdateNarrowingOptions(changes);
			changes.gdl(item);
		}

		private void UpdateNarrowingOptions(ChangeBatch<ControlItem> changes)
		{
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.AddScreenBlockAbove);
			ControlItem other = Items.lfnn.Find(x => x.frgm == ItemKind.AllowNarrowing);
			bool isOpen = AppSettings.rfhm.fqmn && AppSettings.rfhm.hdgm;

			// Exactly one of the two narrowing buttons is visible while the block is open, picked
			// by fdgm; both are hidden when it is closed.
			item.Visibility = isOpen && AppSettings.rfhm.fdgm ? Visibility.Show : Visibility.Hide;
			other.Visibility = isOpen && !AppSettings.rfhm.fdgm ? Visibility.Show : Visibility.Hide;
			changes.gdl(item);
			changes.gdl(other);
		}

		private void UpdateResponsiveOptions(ChangeBatch<ControlItem> changes)
		{
			var children = Items.lfnn.FindAll(x => x.nggn == ItemKind.AutomaticDetection);

			foreach (ControlItem child in children)
			{
				child.State = AppSettings.rfhm.qcgm == child.frgm ? ItemState.Active : ItemState.Normal;
				changes.gdl(child);
			}
		}

		private void UpdatePamphletsOption(ChangeBatch<ControlItem> changes)
		{
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.UsePamphlets);

			item.Visibility = AppSettings.rfhm.fqmn ? Visibility.Show : Visibility.Hide;
			item.IsChecked = AppSettings.rfhm.mqmm;

			changes.gdl(item);
		}

		private void UpdateVerifyLinksOption(ChangeBatch<ControlItem> changes)
		{
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.ShowVerifyLinks);

			item.Visibility = AppSettings.rfhm.fqmn ? Visibility.Show : Visibility.Hide;
			item.IsChecked = AppSettings.rfhm.mbh;

			changes.gdl(item);
		}

		private void UpdateRegenerateNavigationOption(ChangeBatch<ControlItem> changes)
		{
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.RegenerateNavigation);

			item.Visibility = AppSettings.rfhm.fqmn ? Visibility.Show : Visibility.Hide;

			changes.gdl(item);
		}

		private void UpdateForbiddenActionsOption(ChangeBatch<ControlItem> changes)
		{
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.ShowForbiddenActions);

			item.Visibility = AppSettings.rfhm.fqmn ? Visibility.Show : Visibility.Hide;
			item.IsChecked = AppSettings.rfhm.qhqn;

			var children = Items.lfnn.FindAll(x => x.nggn == ItemKind.ShowForbiddenActions);

			foreach (ControlItem child in children)
			{
				child.Visibility = AppSettings.rfhm.fqmn && AppSettings.rfhm.qhqn ? Visibility.Show : Visibility.Hide;
				changes.gdl(child);
			}

			changes.gdl(item);
		}

		private void UpdateSearchAlgorithmOptions(ChangeBatch<ControlItem> changes)
		{
			// The children are selected by the ShowForbiddenActions parent group, so the
			// marked-active item is whichever child of that group matches AppSettings.rfhm.ghqn.
			var children = Items.lfnn.FindAll(x => x.nggn == ItemKind.ShowForbiddenActions);

			foreach (ControlItem child in children)
			{
				child.State = AppSettings.rfhm.ghqn == child.frgm ? ItemState.Active : ItemState.Normal;
				changes.gdl(child);
			}
		}

		private void UpdateNumberingPathOption(ChangeBatch<ControlItem> changes)
		{
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.ShowNumberingPath);

			item.Visibility = AppSettings.rfhm.fqmn ? Visibility.Show : Visibility.Hide;
			item.IsChecked = AppSettings.rfhm.bqrp;

			var children = Items.lfnn.FindAll(x => x.nggn == ItemKind.ShowNumberingPath);

			foreach (ControlItem child in children)
			{
				child.Visibility = AppSettings.rfhm.fqmn && AppSettings.rfhm.bqrp ? Visibility.Show : Visibility.Hide;
				changes.gdl(child);
			}

			changes.gdl(item);
		}

		private void UpdatePathModeOptions(ChangeBatch<ControlItem> changes)
		{
			var children = Items.lfnn.FindAll(x => x.nggn == ItemKind.ShowNumberingPath && x.qcpn == ItemGroup.List);

			foreach (ControlItem child in children)
			{
				child.State = AppSettings.rfhm.mprp == child.frgm ? ItemState.Active : ItemState.Normal;
				changes.gdl(child);
			}
		}

		private void UpdateInitializeOptions(ChangeBatch<ControlItem> changes)
		{
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.Initialize);
			ControlItem other = Items.lfnn.Find(x => x.frgm == ItemKind.NInitializeStart);

			// Initialize shows when grbp is set and rhdm has entries; NInitializeStart shows only
			// when rhdm is empty, so the two never appear together.
			item.Visibility = AppSettings.pfhm.grbp && AppSettings.pdhm.rhdm.Count > 0 ? Visibility.Show : Visibility.Hide;
			item.IsChecked = AppSettings.rfhm.nrmp;
			other.Visibility = AppSettings.hmcp && AppSettings.rfhm.nrmp && AppSettings.pdhm.rhdm.Count == 0 ? Visibility.Show : Visibility.Hide;

			changes.gdl(item);
			changes.gdl(other);
		}

		private void UpdateDeeperInfoOption(ChangeBatch<ControlItem> changes)
		{
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.NShowDeeperInfo);
			bool isAvailable = AppSettings.hmcp && AppSettings.pfhm.grbp;

			item.Visibility = isAvailable ? Visibility.Show : Visibility.Hide;
			item.IsChecked = AppSettings.pfhm.pqmn;
			Visibility childVisibility = isAvailable && AppSettings.pfhm.pqmn ? Visibility.Show : Visibility.Hide;

			var children = Items.lfnn.FindAll(x => x.nggn == ItemKind.NShowDeeperInfo);

			foreach (ControlItem child in children)
			{
				child.Visibility = childVisibility;
				changes.gdl(child);
			}

			changes.gdl(item);
		}

		private void UpdateSearchScreenOptions(ChangeBatch<ControlItem> changes)
		{
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.StartSearchScreen);

			item.IsChecked = AppSettings.rfhm.gqmn;
			item.Visibility = AppSettings.rfhm.fqmn ? Visibility.Show : Visibility.Hide;

			ControlItem backToStart = Items.lfnn.Find(x => x.frgm == ItemKind.BackToStart);

			backToStart.Visibility = AppSettings.hmcp && AppSettings.pfhm.grbp ? Visibility.Show : Visibility.Hide;

			// At most one active cancel-or-back button is handled; it is hidden, and it is added
			// to the batch only if one exists.
			ControlItem activeButton = Items.lfnn.Find(x => x.nggn == ItemKind.CancelOrBackToListButton && x.State == ItemState.Active);

			if (activeButton != null)
			{
				activeButton.Visibility = Visibility.Hide;
			}

			var innerButtons = Items.lfnn.FindAll(x => x.nggn == ItemKind.CancelOrBackToListButton && (x.State == ItemState.FirstInnerScreen || x.State == ItemState.InnerScreen));

			for (int i = 0; i < innerButtons.Count; i++)
			{
				innerButtons[i].Visibility = AppSettings.rfhm.gqmn && AppSettings.rfhm.fqmn ? Visibility.Show : Visibility.Hide;
			}

			ControlItem cancelButton = Items.lfnn.Find(x => x.frgm == ItemKind.SearchCancel && x.nggn == ItemKind.CancelOrBackToListButton);

			// Find returns null when no SearchCancel item is in the CancelOrBackToListButton
			// group, and this line would then throw.
			cancelButton.Visibility = AppSettings.rfhm.gqmn && AppSettings.rfhm.fqmn ? Visibility.Show : Visibility.Hide;

			changes.gdl(item);
			changes.gdl(backToStart);

			if (activeButton != null)
			{
				changes.gdl(activeButton);
			}

			changes.nbl(innerButtons);
			changes.gdl(cancelButton);
		}

		private void UpdateStartPositionOption(ChangeBatch<ControlItem> changes)
		{
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.StartPosition);

			item.IsChecked = AppSettings.pfhm.qcnn;
			item.Visibility = AppSettings.pfhm.grbp ? Visibility.Show : Visibility.Hide;

			changes.gdl(item);
			Visibility childVisibility = AppSettings.pfhm.qcnn && AppSettings.pfhm.grbp ? Visibility.Show : Visibility.Hide;

			var children = Items.lfnn.FindAll(x => x.nggn == ItemKind.StartPosition);

			foreach (ControlItem child in children)
			{
				child.Visibility = childVisibility;
				changes.gdl(child);
			}
		}

		private void UpdateEndPositionOption(ChangeBatch<ControlItem> changes)
		{
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.EndPosition);

			item.IsChecked = AppSettings.pfhm.crnn;
			item.Visibility = AppSettings.pfhm.grbp ? Visibility.Show : Visibility.Hide;

			changes.gdl(item);
			Visibility childVisibility = AppSettings.pfhm.crnn && AppSettings.pfhm.grbp ? Visibility.Show : Visibility.Hide;

			var children = Items.lfnn.FindAll(x => x.nggn == ItemKind.EndPosition);

			foreach (ControlItem child in children)
			{
				child.Visibility = childVisibility;

				// Linked children also carry the end-position value in nrhm, and any attached hqdm
				// item takes the same visibility as its child.
				if (child is LinkedItem)
				{
					(child as LinkedItem).nrhm = AppSettings.pfhm.qbc;

					if (child.hqdm != null)
					{
						child.hqdm.Visibility = child.Visibility;
					}
				}

				changes.gdl(child);
			}
		}

		private void UpdateChangePositionOption(ChangeBatch<ControlItem> changes)
		{
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.NChangePosition);

			item.IsChecked = AppSettings.pfhm.ncnn;
			item.Visibility = AppSettings.pfhm.grbp ? Visibility.Show : Visibility.Hide;

			changes.gdl(item);
			Visibility childVisibility = AppSettings.pfhm.ncnn && AppSettings.pfhm.grbp ? Visibility.Show : Visibility.Hide;

			var children = Items.lfnn.FindAll(x => x.nggn == ItemKind.NChangePosition);

			foreach (ControlItem child in children)
			{
				child.Visibility = childVisibility;

				if (child is LinkedItem)
				{
					(child as LinkedItem).nrhm = AppSettings.pfhm.nrc;

					if (child.hqdm != null)
					{
						child.hqdm.Visibility = child.Visibility;
					}
				}

				changes.gdl(child);
			}
		}

		private void UpdateNavigateToOption(ChangeBatch<ControlItem> changes)
		{
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.DNavigateTo);

			// The button mirrors AppSettings.pfhm.dmlp, the value that the DNavigateTo tap
			// toggles, so the checked state follows the tap.
			item.IsChecked = AppSettings.pfhm.dmlp;
			item.Visibility = AppSettings.hmcp && !AppSettings.pfhm.grbp ? Visibility.Show : Visibility.Hide;

			changes.gdl(item);
			// Every refresh of this option calls Resume on the session, including the one done by
			// RefreshAll.
			appContext.Resume();
		}

		private void UpdateDirectionOptions(ChangeBatch<ControlItem> changes, ReadingSummary summary)
		{
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.DAtStart);
			ControlItem other = Items.lfnn.Find(x => x.frgm == ItemKind.DAtEnd);

			int total = 0;

			// A null summary leaves the total at zero, which hides both direction buttons and
			// skips the enable step that would dereference the summary.
			if (summary != null)
			{
				total = summary.qfdm + summary.bhdm + summary.pfdm;
			}

			bool isAvailable = AppSettings.hmcp && !AppSettings.pfhm.grbp && total > 0;

			// Only one of the pair is shown at a time: DAtStart appears while AppSettings.pfhm.dmdm
			// is true and DAtEnd while it is false.
			item.Visibility = isAvailable && AppSettings.pfhm.dmdm ? Visibility.Show : Visibility.Hide;
			other.Visibility = isAvailable && !AppSettings.pfhm.dmdm ? Visibility.Show : Visibility.Hide;

			if (isAvailable)
			{
				// Each button is disabled when the counts it does not cover are zero. Example:
				// qfdm 3, bhdm 0, pfdm 0 gives a total of 3, DAtStart disabled and DAtEnd enabled.
				item.nccn(summary.bhdm + summary.pfdm == 0);
				other.nccn(summary.qfdm + summary.pfdm == 0);
			}

			changes.gdl(item);
			changes.gdl(other);
		}

		private void UpdateNavigationButtons(ChangeBatch<ControlItem> changes, ReadingSummary summary)
		{
			ControlItem departName = Items.lfnn.Find(x => x.frgm == ItemKind.DepartName);
			ControlItem cancel = Items.lfnn.Find(x => x.frgm == ItemKind.Cancel);
			ControlItem backToList = Items.lfnn.Find(x => x.frgm == ItemKind.BackToList);
			ControlItem navigationCancel = Items.lfnn.Find(x => x.frgm == ItemKind.NCancel);
			ControlItem showFrom = Items.lfnn.Find(x => x.frgm == ItemKind.NShowFrom);

			int total = 0;

			if (summary != null)
			{
				total = summary.qfdm + summary.bhdm + summary.pfdm;
			}

			bool isAvailable = AppSettings.hmcp && !AppSettings.pfhm.grbp && total > 0;
			Visibility visibility = isAvailable ? Visibility.Show : Visibility.Hide;

			departName.Visibility = visibility;
			cancel.Visibility = visibility;
			backToList.Visibility = visibility;
			navigationCancel.Visibility = visibility;
			showFrom.Visibility = visibility;

			if (isAvailable)
			{
				// Each button is disabled when the counts other than its own are zero; showFrom is
				// disabled only when all three are zero, which cannot happen inside this branch
				// because the total is then above zero.
				cancel.nccn(summary.bhdm + summary.pfdm == 0);
				backToList.nccn(summary.qfdm + summary.pfdm == 0);
				navigationCancel.nccn(summary.qfdm + summary.bhdm == 0);
				showFrom.nccn(summary.qfdm + summary.bhdm + summary.pfdm == 0);
			}

			changes.gdl(departName);
			changes.gdl(cancel);
			changes.gdl(backToList);
			changes.gdl(navigationCancel);

			// While the show-from panel is open, its own item is not added here; if the counts
			// have dropped to zero the panel is closed and UpdateShowFromOption adds the item
			// instead.
			if (AppSettings.pfhm.cdnn)
			{
				if (total == 0)
				{
					AppSettings.pfhm.cdnn = false;
					UpdateShowFromOption(changes);
				}

				// Returning early keeps the show-from item from being added to the batch twice.
				return;
			}

			changes.gdl(showFrom);
		}

		private void UpdatePositionMarkers(ChangeBatch<ControlItem> changes)
		{
			ItemKind selectedKind = AppSettings.pbnp(AppSettings.brc);
			// Default means no marker is selected, so marker states are left unchanged.
			if (selectedKind != ItemKind.Default)
			{
				UpdatePositionMarkers(selectedKind, changes);
			}
		}

		private void UpdateShowFromOption(ChangeBatch<ControlItem> changes)
		{
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.NShowFrom);

			item.IsChecked = AppSettings.pfhm.cdnn;

			var children = Items.lfnn.FindAll(x => x.nggn == ItemKind.NShowFrom);

			for (int i = 0; i < children.Count; i++)
			{
				children[i].Visibility = AppSettings.pfhm.cdnn && AppSettings.hmcp ? Visibility.Show : Visibility.Hide;
			}

			changes.gdl(item);
			changes.nbl(children);
			// Every refresh of the show-from option calls Clear3, whether it comes from a tap,
			// RefreshAll or the navigation update.
			appContext.Clear3();
		}

		private void UpdateShowFromDeptOption(ChangeBatch<ControlItem> changes, ReadingSummary summary)
		{
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.NShowFromDept);
			// The summary is dereferenced without a null check, so callers must pass a non-null
			// summary here, unlike the direction and navigation updates.
			bool isAvailable = AppSettings.hmcp && !AppSettings.pfhm.grbp && summary.qfdm + summary.bhdm + summary.pfdm > 0;

			item.Visibility = isAvailable ? Visibility.Show : Visibility.Hide;
			item.IsChecked = AppSettings.pfhm.pdnn;

			var children = Items.lfnn.FindAll(x => x.nggn == ItemKind.NShowFromDept);

			for (int i = 0; i < children.Count; i++)
			{
				children[i].Visibility = isAvailable && AppSettings.pfhm.pdnn ? Visibility.Show : Visibility.Hide;
			}

			changes.gdl(item);
			changes.nbl(children);
		}

		private void UpdateShowFromFloorOption(ChangeBatch<ControlItem> changes)
		{
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.NShowFromFloor);

			changes.gdl(item);
		}

		private void UpdateShowFromBuildingOption(ChangeBatch<ControlItem> changes)
		{
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.NShowFromBuilding);

			changes.gdl(item);
		}

		private void UpdateShowFromNameOption(ChangeBatch<ControlItem> changes, ReadingSummary summary)
		{
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.NShowFromName);
			// The summary is dereferenced without a null check, so a null summary throws here.
			bool isAvailable = AppSettings.hmcp && !AppSettings.pfhm.grbp && summary.qfdm + summary.bhdm + summary.pfdm > 0;

			item.Visibility = isAvailable ? Visibility.Show : Visibility.Hide;
			item.IsChecked = AppSettings.pfhm.hdnn;

			var children = Items.lfnn.FindAll(x => x.nggn == ItemKind.NShowFromName);

			for (int i = 0; i < children.Count; i++)
			{
				children[i].Visibility = isAvailable && AppSettings.pfhm.hdnn ? Visibility.Show : Visibility.Hide;
			}

			changes.gdl(item);
			changes.nbl(children);
		}

		private void UpdateTimeInSpaceOption(ChangeBatch<ControlItem> changes, ReadingSummary summary)
		{
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.NShowRemainingTimeInSpace);
			bool isAvailable = AppSettings.hmcp && !AppSettings.pfhm.grbp;

			item.Visibility = isAvailable ? Visibility.Show : Visibility.Hide;
			item.IsChecked = AppSettings.pfhm.mdnn;

			// The disable flag is always false here, so the item is always enabled and the
			// children depend only on availability and mdnn.
			bool isDisabled = false;

			item.nccn(isDisabled);

			var children = Items.lfnn.FindAll(x => x.nggn == ItemKind.NShowRemainingTimeInSpace);

			for (int i = 0; i < children.Count; i++)
			{
				children[i].Visibility = isAvailable && AppSettings.pfhm.mdnn && !isDisabled ? Visibility.Show : Visibility.Hide;

				if (children[i] is LinkedItem)
				{
					(children[i] as LinkedItem).nrhm = AppSettings.pfhm.bcf;

					if (children[i].hqdm != null)
					{
						children[i].hqdm.Visibility = children[i].Visibility;
					}
				}
			}

			changes.gdl(item);
			changes.nbl(children);
		}

		private void UpdateTimeToCompleteOption(ChangeBatch<ControlItem> changes, ReadingSummary summary)
		{
			ControlItem item = Items.lfnn.Find(x => x.frgm == ItemKind.NShowRemainingTimeToComplete);
			bool isAvailable = AppSettings.hmcp && !AppSettings.pfhm.grbp;

			item.Visibility = isAvailable ? Visibility.Show : Visibility.Hide;
			item.IsChecked = AppSettings.pfhm.dfnn;

			// The disable flag is always false here, so the item is always enabled and the
			// children depend only on availability and dfnn.
			bool isDisabled = false;

			item.nccn(isDisabled);

			var children = Items.lfnn.FindAll(x => x.nggn == ItemKind.NShowRemainingTimeToComplete);

			for (int i = 0; i < children.Count; i++)
			{
				children[i].Visibility = isAvailable && AppSettings.pfhm.dfnn && !isDisabled ? Visibility.Show : Visibility.Hide;

				if (children[i] is LinkedItem)
				{
					(children[i] as LinkedItem).nrhm = AppSettings.pfhm.ngg;

					if (children[i].hqdm != null)
					{
						children[i].hqdm.Visibility = children[i].Visibility;
					}
				}
			}

			changes.gdl(item);
			changes.nbl(children);
		}

		private void UpdatePositionMarkers(ItemKind selectedKind, ChangeBatch<ControlItem> changes)
		{
			var children = Items.lfnn.FindAll(x => x.nggn == ItemKind.StartPosition);

			foreach (ControlItem child in children)
			{
				if (child.frgm == selectedKind)
				{
					// The selected marker is marked Last when gpbp is set and First otherwise; all
					// other markers go back to Normal.
					if (AppSettings.gpbp)
					{
						child.State = ItemState.Last;
					}
					else
					{
						child.State = ItemState.First;
					}
				}
				else
				{
					child.State = ItemState.Normal;
				}

				changes.gdl(child);
			}
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Repeated Dispose calls return at once, so the view is disposed only once.
			if (disposed)
			{
				return;
			}

			if (disposing)
			{
				// The view is disposed only on an explicit Dispose, not from a finalizer.
				View.Dispose();
			}

			disposed = true;

			// Call base class implementation.
			base.Dispose(disposing);
		}
	}
}
