/*
 * Builds a summary panel by looking up list items on the host by kind, setting their visibility,
 * values and text from a ReportSettings, and queuing them in a ChangeBatch. Apply recalculates the
 * settings and then runs a fixed series of update steps. LoadAsync runs a longer series,
 * optionally refreshes, derives IsCollapsed from IsExpanded and restores the real-time source.
 * Each step skips lookups that return null. Settings and RealTimeSource come from `as` casts of
 * State and Presenter, so they are null when those objects are of another type.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DalraVel
{
    public class SummaryPanelBuilder : ButtonRuleBase
    {
        private ReportSettings Settings
        {
            get { return State as ReportSettings; }
        }

        private IRealTimeSource RealTimeSource
        {
            get { return Presenter as IRealTimeSource; }
        }
        public SummaryPanelBuilder(LayoutHost layoutHost)	:base (layoutHost)
        {
        }

        public override void Apply(ChangeBatch<ListItem> changes)
        {
            // Recalculate runs before every step, so each step reads the recalculated settings.
            Settings.Recalculate();
            UpdatePrintControls(changes);
            UpdatePanelSettings(changes);
            UpdateGroupExclusive(changes);
            UpdateOptionOne(changes);
            UpdateOptionTwo(changes);
            UpdateFirstSummary(changes);
            UpdateSecondSummary(changes);
            UpdateBadgeStates(changes);
            UpdateOverlayButtons(changes);
            UpdateHeaderButtons(changes);
            UpdateCountLabels(changes);
        }

        public override async Task LoadAsync(ChangeBatch<ListItem> changes, bool refresh)
        {
            UpdateFooterLabels(changes);
            UpdateDetailControl(changes, true);
            UpdateSaveControls(changes);
            UpdateAmountFields(changes);
            UpdateDetailLabels(changes);
            // Later steps overwrite earlier ones: AddTotalsRow resets the discount value's
            // visibility from HasDiscount, and AddSummaryRow and AddNotes queue the footer and
            // status values a second time.
            AddDetailFields(changes);
            AddTotalsRow(changes);
            AddFooterRows(changes);
            AddSummaryRow(changes);
            AddStatusFields(changes);
            AddNotes(changes);
            UpdateNavigationControls(changes);
            UpdateEnabledStates(changes);
            AddPageLink(changes);
            // The refresh flag only decides whether RefreshItems runs.
            if (refresh)
                RefreshItems(changes);

            // Keeps IsCollapsed as the negation of IsExpanded after the steps above.
            Settings.IsCollapsed = !Settings.IsExpanded;
            RealTimeSource.Restore();

            // Every step above runs synchronously on the caller, and only this empty task is
            // awaited.
            await Task.Factory.StartNew(
               () =>
               {

               });

        }

        private void UpdateDetailLabels(ChangeBatch<ListItem> changes)
        {

            LabelItem header = host.FindLabel(LabelKind.DetailHeader);
            LabelItem footer = host.FindLabel(LabelKind.DetailFooter);
            // Each label is visible only while the panel is expanded and State allows that item;
            // otherwise it is set to Gone.
            if (header !=null )
            {
                header.Visibility = Settings.IsExpanded && State.IsAllowed(header) ? Visibility.Visible : Visibility.Gone;
                changes.Add(header);
            }
            if (footer != null)
            {
                footer.Visibility = Settings.IsExpanded && State.IsAllowed(footer) ? Visibility.Visible : Visibility.Gone;
                changes.Add(footer);
            }
        }

        public void AddDetailFields(ChangeBatch<ListItem> changes)
        {
            LabelItem modeLabel = host.FindLabel(LabelKind.LayoutSelector);
            NumericItem discountValue = host.FindNumeric(ControlKind.Discount);
            ActionItem discountAction = host.FindControl(ControlKind.Discount) as ActionItem;

            if (modeLabel != null)
            {
                // The selector label carries the current LayoutMode.
                modeLabel.SelectedMode = Settings.LayoutMode;
                modeLabel.Visibility = Settings.IsExpanded && State.IsAllowed(modeLabel) ? Visibility.Visible : Visibility.Gone;
                changes.Add(modeLabel);
            }

            if (discountValue != null)
            {
                // The value shows in modes 1 and 2 and the action in modes 2 and 3; for example,
                // mode 3 shows only the action. AlwaysVisible overrides the mode, but expansion
                // and permission are still required.
                discountValue.Visibility = Settings.IsExpanded && State.IsAllowed(discountValue) && (discountValue.AlwaysVisible || Settings.LayoutMode == 1 || Settings.LayoutMode == 2) ? Visibility.Visible : Visibility.Gone;
                changes.Add(discountValue);

            }
            if (discountAction != null)
            {
                discountAction.Visibility = Settings.IsExpanded && State.IsAllowed(discountAction) && (discountAction.AlwaysVisible || Settings.LayoutMode == 2 || Settings.LayoutMode == 3) ? Visibility.Visible : Visibility.Gone;
                changes.Add(discountAction);

            }
        }

        public void AddTotalsRow(ChangeBatch<ListItem> changes)
        {
            NumericItem discountValue = host.FindNumeric(ControlKind.Discount);
            ActionItem discountText = host.FindControl(ControlKind.Discount) as ActionItem;
            LabelItem discountCount = host.FindLabel(LabelKind.DiscountCount);

            // The default is Gone, and values and text change only when HasDiscount is set.
            // Without a discount, the items keep their previous content but are hidden.
            Visibility visibility = Visibility.Gone;
            if (Settings.HasDiscount)
            {
                visibility = Visibility.Visible;
                if (discountValue != null)
                {
                    discountValue.Value = Settings.DiscountPercent;
                }
                if (discountText != null)
                {
                    // With DiscountPercent 5 the text starts "(5.00%) ", and 0.5 gives "0.50".
                    // DiscountReason is dereferenced here, so it must be set whenever HasDiscount
                    // is true.
                    discountText.Text = string.Format("({0}%) {1}", Settings.DiscountPercent.ToString("#0.00"), Settings.DiscountReason.Description);
                }
                if (discountCount != null)
                {
                    discountCount.Text = Settings.DiscountedItems.ToString();
                }
            }

            if (discountValue != null)
            {
                discountValue.Visibility = visibility;
            }
            if (discountText != null)
            {
                discountText.Visibility = visibility;
            }
            if (discountCount != null)
            {
                discountCount.Visibility = visibility;
            }

            // All three items are queued in either case, so hiding them is published too.
            changes.AddRange(new List<ListItem> { discountValue, discountText, discountCount });
        }

        public void AddFooterRows(ChangeBatch<ListItem> changes)
        {

            LabelItem footerToggle = host.FindLabel(LabelKind.FooterToggle);
            NumericItem footerValue = host.FindNumeric(ControlKind.Footer);
            ListItem footerItem = host.FindItem(ControlKind.Footer);

            if (footerToggle != null)
            {
                // The toggle is checked only when ShowAllSections is off and a footer exists. With
                // ShowAllSections on, it stays unchecked while the footer rows can still show.
                footerToggle.IsChecked = !AppSettings.ShowAllSections && Settings.HasFooter;
                footerToggle.Visibility = Settings.IsExpanded && State.IsAllowed(footerToggle) ? Visibility.Visible : Visibility.Gone;
                changes.Add(footerToggle);
            }

            // The footer value and item share one visibility. For example, expanded,
            // ShowAllSections off and HasFooter on gives Visible if the toggle is allowed.
            Visibility visibility = Settings.IsExpanded && ((AppSettings.ShowAllSections || Settings.HasFooter) && Settings.IsAllowed(footerToggle)) ? Visibility.Visible : Visibility.Gone;
            if (footerValue != null)
            {
                footerValue.Visibility = visibility;
                changes.Add(footerValue);
            }

            if (footerItem != null)
            {
                footerItem.Visibility = visibility;
                changes.Add(footerItem);
            }

        }

        public void AddSummaryRow(ChangeBatch<ListItem> changes)
        {
            NumericItem footerValue = host.FindNumeric(ControlKind.Footer);

            if (footerValue != null)
            {
                footerValue.Value = Settings.FooterValue;
                // With a null batch, the value is applied to the host at once as a one-item batch,
                // so the method can be called outside LoadAsync.
                if (changes == null)
                {
                    host.ApplyChanges(new ChangeBatch<ListItem>(new List<ListItem> { footerValue }));
                }
                else
                {                    
                    changes.Add(footerValue);

                }
            }
        }

        public void AddStatusFields(ChangeBatch<ListItem> changes)
        {

            LabelItem statusToggle = host.FindLabel(LabelKind.StatusToggle);
            NumericItem statusValue = host.FindNumeric(ControlKind.Status);
            ListItem statusItem = host.FindItem(ControlKind.Status);

            if (statusToggle != null)
            {
                // Unlike the footer toggle, this one mirrors HasStatus regardless of
                // ShowAllSections.
                statusToggle.IsChecked = Settings.HasStatus;
                statusToggle.Visibility = Settings.IsExpanded && Settings.IsAllowed(statusToggle) ? Visibility.Visible : Visibility.Gone;
                changes.Add(statusToggle);
            }

            // Follows the same rule as the footer rows, but the permission check here goes through
            // State.
            Visibility visibility = Settings.IsExpanded && ((AppSettings.ShowAllSections || Settings.HasStatus) && State.IsAllowed(statusToggle)) ? Visibility.Visible : Visibility.Gone;
            if (statusValue != null)
            {
                statusValue.Visibility = visibility;
                changes.Add(statusValue);
            }

            if (statusItem != null)
            {
                statusItem.Visibility = visibility;
                changes.Add(statusItem);
            }
        }

        public void AddNotes(ChangeBatch<ListItem> changes)
        {
            NumericItem statusValue = host.FindNumeric(ControlKind.Status);

            if (statusValue != null)
            {
                // Sets the value on the item whose visibility AddStatusFields already set, and
                // queues it again.
                statusValue.Value = Settings.StatusValue;
                changes.Add(statusValue);
            }

            // Runs on every call, after the status value is queued but before the batch is
            // applied.
            RealTimeSource.Start4();
        }
    }
}
