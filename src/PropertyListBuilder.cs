/*
 * Sets the values and visibility of a host's list items (labels, numerics, combos, actions) from
 * the current HostControl state and adds each item it touches to a ChangeBatch. Apply calls
 * Control.Prepare and then runs a fixed series of update steps. LoadAsync runs a longer series of
 * per-group steps, optionally refreshes items, then sets read-only and restores position. Most
 * groups share one pattern: a label toggle shown when the control is active and allowed, plus a
 * numeric and an item that share one visibility. That visibility is driven by AppSettings.ShowAll
 * or the group's enabled flag.
 */
namespace DalraVel
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;

	public class PropertyListBuilder : ButtonRuleBase
	{

		/// <summary>
		/// Casts State with "as" on every access, so if State is not a HostControl this is null and
		/// any member access on Control throws NullReferenceException.
		/// </summary>
		private HostControl Control { get { return State as HostControl; } }

		/// <summary>
		/// Same "as" cast applied to Presenter; Restore and Rebalance go through it.
		/// </summary>
		private IPositionManager PositionManager { get { return Presenter as IPositionManager; } }

		public PropertyListBuilder(LayoutHost lpdm) : base(lpdm) { }

		/// <summary>
		/// Prepare runs before every update step, so the steps read state only after it.
		/// </summary>
		public override void Apply(ChangeBatch<ListItem> pcpp)
		{
			Control.Prepare();
			UpdatePrintControls(pcpp);
			UpdatePanelSettings(pcpp);
			UpdateGroupExclusive(pcpp);
			UpdateOptionOne(pcpp);
			UpdateOptionTwo(pcpp);
			UpdateFirstSummary(pcpp);
			UpdateSecondSummary(pcpp);
			UpdateBadgeStates(pcpp);
			UpdateOverlayButtons(pcpp);
			UpdateHeaderButtons(pcpp);
			UpdateCountLabels(pcpp);
		}

		/// <summary>
		/// All steps run synchronously in this order; the trailing await on an empty task started
		/// through Task.Factory.StartNew only yields once before the method completes.
		/// </summary>
		public override async Task LoadAsync(ChangeBatch<ListItem> pcpp, bool fhr)
		{
			UpdateFooterLabels(pcpp);
			UpdateDetailControl(pcpp, true);
			UpdateSaveControls(pcpp);
			UpdateAmountFields(pcpp);
			AddModeRadios(pcpp);
			AddProgressItems(pcpp);
			UpdateModeSelectors(pcpp);
			AddPlayerToggles(pcpp);
			AddRangeItems(pcpp);
			AddLabelledToggles(pcpp);
			// Runs after AddLabelledToggles and may replace an unknown CurrentMode with the
			// default.
			AddModeSelection(pcpp);
			// Re-derives the mode label text, because AddLabelledToggles set it before
			// AddModeSelection could correct CurrentMode.
			UpdateLabelText(pcpp);
			AddHrdmItems(pcpp);
			AddOptionalQmItems(pcpp);
			AddDhlmToggle(pcpp);
			AddQgfpToggle(pcpp);
			AddDgfpToggles(pcpp);
			UpdateFgfpValue(pcpp);
			AddMmgnToggles(pcpp);
			UpdateNmgnValue(pcpp);
			AddRbqnToggles(pcpp);
			UpdateCbqnValue(pcpp);
			AddFrdToggles(pcpp);
			UpdateHrdValue(pcpp);
			UpdateNavigationControls(pcpp);
			UpdateEnabledStates(pcpp);
			AddPageLink(pcpp);
			// RefreshItems runs only when the caller passes fhr as true.
			if (fhr)
			{
				RefreshItems(pcpp);
			}
			// Set after all steps: an inactive control ends up read-only.
			Control.IsReadOnly = !Control.IsActive;
			// Restore comes last, after AddRangeItems has already called Rebalance during the
			// steps.
			PositionManager.Restore();
			await Task.Factory.StartNew(() => { });
		}


		/// <summary>
		/// The label's selected index mirrors Control.Mode. Each progress control is shown only
		/// when active, allowed, and either AlwaysVisible or in its modes. The numeric needs mode 1
		/// or 2; the action needs mode 2 or 3. Mode 2 shows both, while mode 0 shows neither unless
		/// AlwaysVisible is set.
		/// </summary>
		public void AddModeRadios(ChangeBatch<ListItem> pcpp)
		{
			var label = host.GetLabel(LabelKind.ModeRadios);
			var numeric = host.GetNumeric(ControlKind.Progress);
			var action = host.GetAction(ControlKind.Progress) as ActionItem;
			if (label != null)
			{
				label.SelectedIndex = Control.Mode;
				label.ItemVisibility = (Control.IsActive && State.IsAllowed(label) ? Visibility.Visible : Visibility.Collapsed);
				pcpp.Add(label);
			}
			if (numeric != null)
			{
				numeric.ItemVisibility = (Control.IsActive && State.IsAllowed(numeric) && (numeric.AlwaysVisible || Control.Mode == 1 || Control.Mode == 2) ? Visibility.Visible : Visibility.Collapsed);
				pcpp.Add(numeric);
			}
			if (action != null)
			{
				action.ItemVisibility = (Control.IsActive && State.IsAllowed(action) && (action.AlwaysVisible || Control.Mode == 2 || Control.Mode == 3) ? Visibility.Visible : Visibility.Collapsed);
				pcpp.Add(action);
			}
		}

		/// <summary>
		/// When active, computes a progress percentage and writes it to the numeric, the action
		/// text and Control.ProgressPercent. When inactive, it only collapses the three items and
		/// leaves their values as they were.
		/// </summary>
		public void AddProgressItems(ChangeBatch<ListItem> pcpp)
		{
			var numeric = host.GetNumeric(ControlKind.Progress);
			var action = host.GetAction(ControlKind.Progress) as ActionItem;
			var label = host.GetLabel(LabelKind.Counter);
			if (Control.IsActive)
			{
				double percent = 0;
				// With Current null or Total 0 the division is skipped: percent stays 0 and
				// numeric.Value is not updated, but ProgressPercent and the action text still get
				// 0.
				if (Control.Progress.Current != null && Control.Progress.Total != 0L)
				{
					// Multiplying by 100.0 first makes this floating-point division. For example,
					// Current 25 and Total 200 give 12.5.
					percent = Control.Progress.Current.Value * 100.0 / Control.Progress.Total;
					if (numeric != null)
					{
						numeric.Value = percent;
					}
				}
				Control.ProgressPercent = percent;
				if (action != null)
				{
					// "#0.00" keeps at least one integer digit and two decimals, so 12.5 prints as
					// "(12.50) " followed by the stage title, and 0 prints as "(0.00) ".
					action.Text = string.Format("({0}%) {1}", percent.ToString("#0.00"), Control.CurrentStage.Title);
				}
				if (label != null)
				{
					label.Text = Control.Counter.ToString();
				}
			}
			else
			{
				if (numeric != null)
				{
					numeric.ItemVisibility = Visibility.Collapsed;
				}
				if (action != null)
				{
					action.ItemVisibility = Visibility.Collapsed;
				}
				if (label != null)
				{
					label.ItemVisibility = Visibility.Collapsed;
				}
			}
			pcpp.AddRange(new List<ListItem> {
				numeric,
				action,
				label
			});
		}

		/// <summary>
		/// The player toggle's checked state follows PlayerEnabled. The range combo and item share
		/// one visibility: shown when active and allowed, and either ShowAll is on or the player is
		/// enabled.
		/// </summary>
		public void AddPlayerToggles(ChangeBatch<ListItem> pcpp)
		{
			var label = host.GetLabel(LabelKind.Player);
			var combo = host.GetCombo(ControlKind.Range);
			var item = host.GetItem(ControlKind.Range);
			if (label != null)
			{
				label.IsChecked = Control.PlayerEnabled;
				label.ItemVisibility = (Control.IsActive && Control.IsAllowed(label) ? Visibility.Visible : Visibility.Collapsed);
				pcpp.Add(label);
			}
			var visibility = (Control.IsActive && (AppSettings.ShowAll || Control.PlayerEnabled) && State.IsAllowed(label) ? Visibility.Visible : Visibility.Collapsed);
			if (combo != null)
			{
				combo.ItemVisibility = visibility;
				pcpp.Add(combo);
			}
			if (item != null)
			{
				item.ItemVisibility = visibility;
				pcpp.Add(item);
			}
		}

		/// <summary>
		/// Copies the range options and selection into the combo. Rebalance runs even when no combo
		/// exists.
		/// </summary>
		public void AddRangeItems(ChangeBatch<ListItem> pcpp)
		{
			var combo = host.GetCombo(ControlKind.Range);
			if (combo != null)
			{
				combo.Options = Control.RangeOptions;
				combo.SelectedOption = Control.SelectedRange;
				pcpp.Add(combo);
			}
			PositionManager.Rebalance();
		}

		/// <summary>
		/// With ShowAll on, the toggle stays unchecked but the mode name still shows, and the
		/// companion controls stay visible whenever active and allowed. With ShowAll off, text and
		/// visibility depend on ModeEnabled, and the text is empty when it is false.
		/// </summary>
		public void AddLabelledToggles(ChangeBatch<ListItem> pcpp)
		{
			var label = host.GetLabel(LabelKind.Mode);
			var numeric = host.GetNumeric(ControlKind.Mode);
			var item = host.GetItem(ControlKind.Mode);
			if (label != null)
			{
				label.IsChecked = !AppSettings.ShowAll && Control.ModeEnabled;
				label.Text = (AppSettings.ShowAll || Control.ModeEnabled ? Control.CurrentMode.DisplayName : "");
				label.ItemVisibility = (Control.IsActive && State.IsAllowed(label) ? Visibility.Visible : Visibility.Collapsed);
				pcpp.Add(label);
			}
			var visibility = (Control.IsActive && (AppSettings.ShowAll || Control.ModeEnabled) && Control.IsAllowed(label) ? Visibility.Visible : Visibility.Collapsed);
			if (numeric != null)
			{
				numeric.ItemVisibility = visibility;
				pcpp.Add(numeric);
			}
			if (item != null)
			{
				item.ItemVisibility = visibility;
				pcpp.Add(item);
			}
		}

		/// <summary>
		/// IndexOf returning -1 means CurrentMode is not in the catalog. It is then reset to
		/// ModeCatalog.Default, and this write-back changes Control itself. The numeric then holds
		/// that mode's catalog index.
		/// </summary>
		public void AddModeSelection(ChangeBatch<ListItem> pcpp)
		{
			var index = ModeCatalog.IndexOf(Control.CurrentMode);
			if (index == -1)
			{
				Control.CurrentMode = ModeCatalog.Default;
				index = ModeCatalog.IndexOf(Control.CurrentMode);
			}
			var numeric = host.GetNumeric(ControlKind.Mode);
			if (numeric != null)
			{
				numeric.Value = index;
				pcpp.Add(numeric);
			}
		}

		/// <summary>
		/// Same text rule as in AddLabelledToggles, reapplied once CurrentMode is known to be
		/// valid.
		/// </summary>
		public void UpdateLabelText(ChangeBatch<ListItem> pcpp)
		{
			var label = host.GetLabel(LabelKind.Mode);
			if (label != null)
			{
				label.Text = (AppSettings.ShowAll || Control.ModeEnabled ? Control.CurrentMode.DisplayName : "");
				pcpp.Add(label);
			}
		}

		/// <summary>
		/// Copies the primary entry list onto its label, visible only when active and allowed.
		/// </summary>
		public void AddHrdmItems(ChangeBatch<ListItem> pcpp)
		{
			var label = host.GetLabel(LabelKind.PrimaryEntries);
			if (label != null)
			{
				label.Entries = Control.PrimaryEntries;
				label.ItemVisibility = (Control.IsActive && State.IsAllowed(label) ? Visibility.Visible : Visibility.Collapsed);
				pcpp.Add(label);
			}
		}

		/// <summary>
		/// Skipped entirely, with no item added or collapsed, when the optional-entries feature is
		/// off.
		/// </summary>
		public void AddOptionalQmItems(ChangeBatch<ListItem> pcpp)
		{
			if (AppSettings.Features.HasOptionalEntries)
			{
				var label = host.GetLabel(LabelKind.OptionalEntries);
				if (label != null)
				{
					label.Entries = Control.OptionalEntries;
					label.ItemVisibility = (Control.IsActive && State.IsAllowed(label) ? Visibility.Visible : Visibility.Collapsed);
					pcpp.Add(label);
				}
			}
		}

		/// <summary>
		/// A single toggle whose checked state mirrors DetailsEnabled, with no companion controls.
		/// </summary>
		public void AddDhlmToggle(ChangeBatch<ListItem> pcpp)
		{
			var label = host.GetLabel(LabelKind.Details);
			if (label != null)
			{
				label.IsChecked = Control.DetailsEnabled;
				label.ItemVisibility = (Control.IsActive && State.IsAllowed(label) ? Visibility.Visible : Visibility.Collapsed);
				pcpp.Add(label);
			}
		}

		/// <summary>
		/// A single toggle whose checked state mirrors QuickEnabled.
		/// </summary>
		public void AddQgfpToggle(ChangeBatch<ListItem> pcpp)
		{
			var label = host.GetLabel(LabelKind.Quick);
			if (label != null)
			{
				label.IsChecked = Control.QuickEnabled;
				label.ItemVisibility = (Control.IsActive && State.IsAllowed(label) ? Visibility.Visible : Visibility.Collapsed);
				pcpp.Add(label);
			}
		}

		/// <summary>
		/// Same toggle-plus-companions pattern for the delay group, driven by DelayEnabled. With
		/// ShowAll on, the label is unchecked and the companions are visible when active and
		/// allowed.
		/// </summary>
		public void AddDgfpToggles(ChangeBatch<ListItem> pcpp)
		{
			var label = host.GetLabel(LabelKind.Delay);
			var numeric = host.GetNumeric(ControlKind.Delay);
			var item = host.GetItem(ControlKind.Delay);
			if (label != null)
			{
				label.IsChecked = !AppSettings.ShowAll && Control.DelayEnabled;
				label.ItemVisibility = (Control.IsActive && State.IsAllowed(label) ? Visibility.Visible : Visibility.Collapsed);
				pcpp.Add(label);
			}
			var visibility = (Control.IsActive && (AppSettings.ShowAll || Control.DelayEnabled) && Control.IsAllowed(label) ? Visibility.Visible : Visibility.Collapsed);
			if (numeric != null)
			{
				numeric.ItemVisibility = visibility;
				pcpp.Add(numeric);
			}
			if (item != null)
			{
				item.ItemVisibility = visibility;
				pcpp.Add(item);
			}
		}

		/// <summary>
		/// Writes Control.Delay into the delay numeric; its visibility was set by AddDgfpToggles.
		/// </summary>
		public void UpdateFgfpValue(ChangeBatch<ListItem> pcpp)
		{
			var numeric = host.GetNumeric(ControlKind.Delay);
			if (numeric != null)
			{
				numeric.Value = Control.Delay;
				pcpp.Add(numeric);
			}
		}

		/// <summary>
		/// Margin group using the same pattern, driven by MarginEnabled.
		/// </summary>
		public void AddMmgnToggles(ChangeBatch<ListItem> pcpp)
		{
			var label = host.GetLabel(LabelKind.Margin);
			var numeric = host.GetNumeric(ControlKind.Margin);
			var item = host.GetItem(ControlKind.Margin);
			if (label != null)
			{
				label.IsChecked = (!AppSettings.ShowAll && Control.MarginEnabled);
				label.ItemVisibility = (Control.IsActive && State.IsAllowed(label) ? Visibility.Visible : Visibility.Collapsed);
				pcpp.Add(label);
			}
			var visibility = (Control.IsActive && (AppSettings.ShowAll || Control.MarginEnabled) && Control.IsAllowed(label) ? Visibility.Visible : Visibility.Collapsed);
			if (numeric != null)
			{
				numeric.ItemVisibility = visibility;
				pcpp.Add(numeric);
			}
			if (item != null)
			{
				item.ItemVisibility = visibility;
				pcpp.Add(item);
			}
		}

		/// <summary>
		/// Writes Control.Margin into the margin numeric.
		/// </summary>
		public void UpdateNmgnValue(ChangeBatch<ListItem> pcpp)
		{
			var numeric = host.GetNumeric(ControlKind.Margin);
			if (numeric != null)
			{
				numeric.Value = Control.Margin;
				pcpp.Add(numeric);
			}
		}

		/// <summary>
		/// Repeat group using the same pattern, but only when the repeat feature is on; otherwise
		/// none of its items are touched or added.
		/// </summary>
		public void AddRbqnToggles(ChangeBatch<ListItem> pcpp)
		{
			if (AppSettings.Features.HasRepeat)
			{
				var label = host.GetLabel(LabelKind.Repeat);
				var numeric = host.GetNumeric(ControlKind.Repeat);
				var item = host.GetItem(ControlKind.Repeat);
				if (label != null)
				{
					label.IsChecked = !AppSettings.ShowAll && Control.RepeatEnabled;
					label.ItemVisibility = (Control.IsActive && State.IsAllowed(label) ? Visibility.Visible : Visibility.Collapsed);
					pcpp.Add(label);
				}
				var visibility = (Control.IsActive && (AppSettings.ShowAll || Control.RepeatEnabled) && Control.IsAllowed(label) ? Visibility.Visible : Visibility.Collapsed);
				if (numeric != null)
				{
					numeric.ItemVisibility = visibility;
					pcpp.Add(numeric);
				}
				if (item != null)
				{
					item.ItemVisibility = visibility;
					pcpp.Add(item);
				}
			}
		}

		/// <summary>
		/// Gated on the same feature flag as AddRbqnToggles, so the repeat numeric is left alone
		/// when the feature is off.
		/// </summary>
		public void UpdateCbqnValue(ChangeBatch<ListItem> pcpp)
		{
			if (AppSettings.Features.HasRepeat)
			{
				var numeric = host.GetNumeric(ControlKind.Repeat);
				if (numeric != null)
				{
					numeric.Value = Control.RepeatCount;
					pcpp.Add(numeric);
				}
			}
		}

		/// <summary>
		/// Frame group using the same pattern, gated on the frame feature and driven by
		/// FrameEnabled.
		/// </summary>
		public void AddFrdToggles(ChangeBatch<ListItem> pcpp)
		{
			if (AppSettings.Features.HasFrame)
			{
				var label = host.GetLabel(LabelKind.Frame);
				var numeric = host.GetNumeric(ControlKind.Frame);
				var item = host.GetItem(ControlKind.Frame);
				if (label != null)
				{
					label.IsChecked = !AppSettings.ShowAll && Control.FrameEnabled;
					label.ItemVisibility = (Control.IsActive && State.IsAllowed(label) ? Visibility.Visible : Visibility.Collapsed);
					pcpp.Add(label);
				}
				var visibility = (Control.IsActive && (AppSettings.ShowAll || Control.FrameEnabled) && State.IsAllowed(label) ? Visibility.Visible : Visibility.Collapsed);
				if (numeric != null)
				{
					numeric.ItemVisibility = visibility;
					pcpp.Add(numeric);
				}
				if (item != null)
				{
					item.ItemVisibility = visibility;
					pcpp.Add(item);
				}
			}
		}

		/// <summary>
		/// Writes Control.FrameRate into the frame numeric, only when the frame feature is on.
		/// </summary>
		public void UpdateHrdValue(ChangeBatch<ListItem> pcpp)
		{
			if (AppSettings.Features.HasFrame)
			{
				var numeric = host.GetNumeric(ControlKind.Frame);
				if (numeric != null)
				{
					numeric.Value = Control.FrameRate;
					pcpp.Add(numeric);
				}
			}
		}
	}
}
