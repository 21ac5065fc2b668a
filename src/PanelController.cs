/*
 * Turns panel and document state into visibility, check, edit and text settings on the host's
 * controls, and collects each control it touches into a ChangeBatch that the caller applies.
 * LoadAsync runs a fixed chain of Apply and Bind steps. These steps share one batch and read the
 * same Panel and State objects, and when the panel is enabled some of them also drive the queue
 * processor. Apply follows a separate path that calls Panel.Prepare before its update steps. The
 * order in LoadAsync matters because BindNameCatalog can replace Panel.NameEntry, and
 * ApplyNameText then rewrites the name label from the replaced entry.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DalraVel
{
	public class PanelController : ButtonRuleBase
    {
        /// <summary>
        /// Typed view of the inherited State; the as cast yields null when State is not a
        /// PanelState.
        /// </summary>
        private PanelState Panel
        {
            get { return State as PanelState; }
        }

        /// <summary>
        /// Typed view of the inherited Presenter as the queue processor; null when Presenter does
        /// not implement IQueueProcessor.
        /// </summary>
        private IQueueProcessor Processor
        {
            get { return Presenter as IQueueProcessor; }
        }

        /// <summary>
        /// Typed view of the inherited host as a ControlMap, used for the labels fetched by
        /// property rather than by kind.
        /// </summary>
        private ControlMap Controls
        {
            get { return host as ControlMap; }
        }

        public PanelController( LayoutHost layoutHost )
            : base( layoutHost )
        {
        }

        /// <summary>
        /// Runs Panel.Prepare and then eight update steps in a fixed order, all appending to the
        /// same batch.
        /// </summary>
        public override void Apply( ChangeBatch<ListItem> changes )
        {
            Panel.Prepare();

            UpdatePrintControls( changes );
            UpdatePanelSettings( changes );
            UpdateGroupExclusive( changes );
            UpdateOptionOne( changes );
            UpdateOptionTwo( changes );
            UpdateFirstSummary( changes );
            UpdateSecondSummary( changes );
            UpdateBadgeStates( changes );
        }

        /// <summary>
        /// Rebuilds the whole panel, with each step setting control properties and appending those
        /// controls to the batch. Items are refreshed only when refreshItems is true.
        /// </summary>
        public async override Task LoadAsync( ChangeBatch<ListItem> changes, Boolean refreshItems )
        {
            ApplyOutputVisibility( changes );
            ApplyCommandVisibility( changes );
            ApplyHeaderCommandVisibility( changes );
            ApplyPanelMode( changes );
            ApplyHeaderVisibility( changes );
            ApplyNameField( changes );
            BindNameCatalog( changes );
            ApplyNameText( changes );
            ApplyLinkFlag( changes );
            ApplyOptionFlag( changes );
            ApplyCountFlag( changes );
            RefreshCounts( changes );
            ApplyFplmField( changes );
            BindFplmText( changes );
            ApplyLplmField( changes );
            BindMplmText( changes );

            if ( refreshItems )
            {
                RefreshItems( changes );
            }

            // Processor activity and panel collapse are both set to the inverse of
            // State.IsEnabled, so a disabled state gives SetActive(true) and IsCollapsed true.
            // Restore runs only after both are set.
            Processor.SetActive( !State.IsEnabled );
            Panel.IsCollapsed = !State.IsEnabled;

            Processor.Restore();

            // The returned task completes only after this empty task has run on the default task
            // factory.
            await Task.Factory.StartNew( () =>
            {
            } );
        }

        /// <summary>
        /// The output label and the output command share one visibility, decided by whether the
        /// state is enabled and the panel allows the label.
        /// </summary>
        public void ApplyOutputVisibility( ChangeBatch<ListItem> changes )
        {
            LabelItem outputLabel = Controls.OutputLabel;
            ListItem outputCommand = Controls.GetItem(ControlKind.OutputCommand);

            var visibility = State.IsEnabled && Panel.CanShow( outputLabel ) ? Visibility.Visible : Visibility.Collapsed;

            if ( outputLabel != null )
                outputLabel.Visibility = visibility;

            if ( outputCommand != null )
                outputCommand.Visibility = visibility;

            changes.AddRange(new List<ListItem>() { outputLabel, outputCommand});
        }

        /// <summary>
        /// Each of the three command labels gets its own visibility, and the command group is shown
        /// when at least one label is shown. For example, an enabled state where CanShow is true
        /// only for the second label shows the second label and the group and collapses the other
        /// two.
        /// </summary>
        public void ApplyCommandVisibility( ChangeBatch<ListItem> changes )
        {
            LabelItem first = Controls.FirstCommandLabel;
            LabelItem second = Controls.SecondCommandLabel;
            LabelItem third = Controls.ThirdCommandLabel;
            ListItem commandGroup = Controls.GetItem(ControlKind.CommandGroup);

            Boolean showFirst = State.IsEnabled && Panel.CanShow( first );
            Boolean showSecond = State.IsEnabled && Panel.CanShow( second );
            Boolean showThird = State.IsEnabled && Panel.CanShow( third );

            if ( first != null )
                first.Visibility = showFirst ? Visibility.Visible : Visibility.Collapsed;
            if ( second != null )
                second.Visibility = showSecond ? Visibility.Visible : Visibility.Collapsed;
            if ( third != null )
                third.Visibility = showThird ? Visibility.Visible : Visibility.Collapsed;
            if ( commandGroup != null )
                commandGroup.Visibility = ( showFirst | showSecond | showThird ) ? Visibility.Visible : Visibility.Collapsed;

            changes.AddRange(new List<ListItem>() { first, second, third, commandGroup });
        }

        /// <summary>
        /// Applies the same rule as ApplyCommandVisibility to the header title, subtitle and note,
        /// with the header command in the role of the group.
        /// </summary>
        private void ApplyHeaderCommandVisibility( ChangeBatch<ListItem> changes )
        {
            LabelItem title = Controls.HeaderTitleLabel;
            LabelItem subtitle = Controls.HeaderSubtitleLabel;
            LabelItem note = Controls.HeaderNoteLabel;
            ListItem headerCommand = Controls.GetItem(ControlKind.HeaderCommand);

            Boolean showTitle = State.IsEnabled && Panel.CanShow( title );
            Boolean showSubtitle = State.IsEnabled && Panel.CanShow( subtitle );
            Boolean showNote = State.IsEnabled && Panel.CanShow( note );

            if ( title != null )
                title.Visibility = showTitle ? Visibility.Visible : Visibility.Collapsed;
            if ( subtitle != null )
                subtitle.Visibility = showSubtitle ? Visibility.Visible : Visibility.Collapsed;
            if ( note != null )
                note.Visibility = showNote ? Visibility.Visible : Visibility.Collapsed;
            if ( headerCommand != null )
                headerCommand.Visibility = showTitle | showSubtitle | showNote ? Visibility.Visible : Visibility.Collapsed;

            changes.AddRange(new List<ListItem>() { title, subtitle, note, headerCommand });
        }

        /// <summary>
        /// Picks which caption label is shown from Panel.Mode. Only the first document source is
        /// read, and its stats decide hasItems and the caption. For example, OpenCount 0 and
        /// DoneCount 3 give hasItems true and the source title as caption, while 0 and 0 leave the
        /// caption empty.
        /// </summary>
        public void ApplyPanelMode( ChangeBatch<ListItem> changes )
        {
            var stats = new ItemStats();
            var caption = "";
            bool hasItems = false;
            if ( State.IsEnabled )
            {
                var source = State.Document.Sources[0] as ItemSource;

                stats = source.GetStats( false );
                hasItems = stats.OpenCount > 0 || stats.DoneCount > 0;

                if ( hasItems )
                {
                    caption = source.Title;
                }
            }

            // Without items, or with the state disabled, the mode is forced back to Default. The
            // Primary, Secondary and Extended branches are therefore reached only when the state
            // is enabled and the first source has open or done items.
            if ( !hasItems )
            {
                Panel.Mode = PanelMode.Default;
            }

            // When the primary label is not mapped, the fallback label takes its role in every
            // branch below; the extended label falls back the same way.
            LabelItem primary = Controls.PrimaryLabel;
			if (primary == null)
				primary = Controls.PrimaryFallbackLabel;

            LabelItem secondary = Controls.SecondaryLabel;

            LabelItem extended = Controls.ExtendedLabel;
			if (extended == null)
				extended = Controls.ExtendedFallbackLabel;

            LabelItem headerDetail = Controls.HeaderDetailLabel;
            LabelItem extendedDetail = Controls.ExtendedDetailLabel;
            LabelItem extendedNote = Controls.ExtendedNoteLabel;

            switch ( Panel.Mode )
            {
                // In Primary mode the primary label shows the caption as a checked, read-only
                // active label, and the header detail label shares its visibility. The other
                // caption and detail labels are collapsed.
                case PanelMode.Primary:
                    // It is enough for either the primary label or the header detail to be allowed
                    // for both to be shown.
                    var showPrimary = Panel.CanShow( primary ) || Panel.CanShow( headerDetail );
                    if ( primary != null )
                    {
                        primary.IsEditable = false;
                        primary.IsChecked = true;
                        primary.Text = caption;

                        ( primary as ListItem ).Kind = LabelKind.PrimaryActive;
                        primary.Visibility = State.IsEnabled & showPrimary ? Visibility.Visible : Visibility.Collapsed;
                    }

                    if ( secondary != null )
                        ( secondary as ListItem ).Visibility = Visibility.Collapsed;
                    if ( extended != null )
                        ( extended as ListItem ).Visibility = Visibility.Collapsed;
                    if ( headerDetail != null )
                        ( headerDetail as ListItem ).Visibility = State.IsEnabled & showPrimary ? Visibility.Visible : Visibility.Collapsed;
                    if ( extendedDetail != null )
                        ( extendedDetail as ListItem ).Visibility = Visibility.Collapsed;
                    if ( extendedNote != null )
                        ( extendedNote as ListItem ).Visibility = Visibility.Collapsed;
                    break;

                // Secondary mode mirrors Primary for the secondary label, except that the label's
                // Kind is left unchanged.
                case PanelMode.Secondary:
                    var showSecondary = Panel.CanShow( secondary ) || Panel.CanShow( headerDetail );
                    if ( primary != null )
                        ( primary as ListItem ).Visibility = Visibility.Collapsed;

                    if ( secondary != null )
                    {
                        secondary.IsEditable = false;
                        secondary.IsChecked = true;
                        secondary.Text = caption;

                        ( secondary as ListItem ).Visibility = State.IsEnabled & showSecondary ? Visibility.Visible : Visibility.Collapsed;
                    }

                    if ( extended != null )
                        ( extended as ListItem ).Visibility = Visibility.Collapsed;
                    if ( headerDetail != null )
                        ( headerDetail as ListItem ).Visibility = State.IsEnabled & showSecondary ? Visibility.Visible : Visibility.Collapsed;
                    if ( extendedDetail != null )
                        ( extendedDetail as ListItem ).Visibility = Visibility.Collapsed;
                    if ( extendedNote != null )
                        ( extendedNote as ListItem ).Visibility = Visibility.Collapsed;
                    break;

                // In Extended mode the extended label carries the caption, the header detail is
                // collapsed, and the extended detail and note follow the extended label.
                case PanelMode.Extended:
                    if ( primary != null )
                        ( primary as ListItem ).Visibility = Visibility.Collapsed;
                    if ( secondary != null )
                        ( secondary as ListItem ).Visibility = Visibility.Collapsed;

                    if ( extended != null )
                    {
                        extended.IsEditable = false;
                        extended.IsChecked = true;
                        extended.Text = caption;
                        ( extended as ListItem ).Kind = LabelKind.SecondaryActive;
                        extended.Visibility = State.IsEnabled && Panel.CanShow( extended ) ? Visibility.Visible : Visibility.Collapsed;

                    }

                    // Uses the same expression as the extended label's own visibility, so the
                    // detail and note are visible exactly when the extended label is.
                    var extendedVisibility = State.IsEnabled && Panel.CanShow( extended ) ? Visibility.Visible : Visibility.Collapsed;

                    if ( headerDetail != null )
                        ( headerDetail as ListItem ).Visibility = Visibility.Collapsed;
                    if ( extendedDetail != null )
                        ( extendedDetail as ListItem ).Visibility = extendedVisibility;
                    if ( extendedNote != null )
                        ( extendedNote as ListItem ).Visibility = extendedVisibility;
                    break;

                // Default mode and any other mode value: caption labels are cleared, unchecked and
                // shown only when enabled and allowed. They are editable only when the first
                // source has no items, and the detail and note labels are collapsed.
                case PanelMode.Default:
                default:
                    if ( primary != null )
                    {
                        primary.Text = "";
                        ( primary as ListItem ).Kind = LabelKind.PrimaryIdle;
                        primary.Visibility = State.IsEnabled && Panel.CanShow( primary ) ? Visibility.Visible : Visibility.Collapsed;
                        primary.IsChecked = false;
                        primary.IsEditable = !hasItems;
                    }

                    if ( secondary != null )
                    {
                        secondary.Text = "";
                        secondary.Visibility = ( State.IsEnabled && Panel.CanShow( secondary ) ) ? Visibility.Visible : Visibility.Collapsed;
                        secondary.IsChecked = false;
                        secondary.IsEditable = !hasItems;
                    }

                    if ( extended != null )
                    {
                        extended.Text = "";
                        ( extended as ListItem ).Kind = LabelKind.SecondaryIdle;
                        extended.Visibility = State.IsEnabled && Panel.CanShow( extended ) ? Visibility.Visible : Visibility.Collapsed;
                        extended.IsChecked = false;
                        extended.IsEditable = !hasItems;
                    }

                    if ( headerDetail != null )
                        ( headerDetail as ListItem ).Visibility = Visibility.Collapsed;
                    if ( extendedDetail != null )
                        ( extendedDetail as ListItem ).Visibility = Visibility.Collapsed;
                    if ( extendedNote != null )
                        ( extendedNote as ListItem ).Visibility = Visibility.Collapsed;
                    break;
            }

            changes.AddRange(new List<ListItem>() { primary, secondary, extended, headerDetail, extendedDetail, extendedNote });
        }

        /// <summary>
        /// Sets whether the header title and detail can be edited. They are editable only when the
        /// document has no parent, or when there is no document at all.
        /// </summary>
        public void ApplyHeaderVisibility( ChangeBatch<ListItem> changes )
        {
            // A null batch means the call stands alone, so the method builds its own batch and
            // commits it to the host at the end instead of leaving that to the caller.
            Boolean commit = changes == null;

            if ( changes == null )
                changes = new ChangeBatch<ListItem>();

            LabelItem headerTitle = Controls.HeaderTitleLabel;
            LabelItem headerDetail = Controls.HeaderDetailLabel;
            var editable = State.Document != null ? State.Document.Parent == null : true;

			if (headerTitle!=null)
	            headerTitle.IsEditable = editable;
			if (headerDetail!=null)
	            headerDetail.IsEditable = editable;

            changes.AddRange(new List<ListItem>() { headerTitle, headerDetail });

            if ( commit )
                host.Commit( changes );
        }

        /// <summary>
        /// The name label mirrors Panel.HasName in its check and its text. The name list and its
        /// row are shown when the panel is enabled, the label is allowed, and either
        /// AppSettings.ShowAllFields is set or a name is present.
        /// </summary>
        public void ApplyNameField( ChangeBatch<ListItem> changes )
        {
            LabelItem nameLabel = host.GetLabel(LabelKind.Name);
            NumericItem nameList = host.GetNumericItem(ControlKind.NameList);
            ListItem nameItem = host.GetItem(ControlKind.NameList);

            if ( nameLabel != null )
            {
                nameLabel.IsChecked = Panel.HasName;
                nameLabel.Text = Panel.HasName ? Panel.NameEntry.Name : "";
                nameLabel.Visibility = ( Panel.IsEnabled && State.CanShow( nameLabel ) ) ? Visibility.Visible : Visibility.Collapsed;
            }

            Visibility listVisibility = ( Panel.IsEnabled && ( AppSettings.ShowAllFields || Panel.HasName ) && Panel.CanShow( nameLabel ) ) ? Visibility.Visible : Visibility.Collapsed;
            if ( nameList != null )
                nameList.Visibility = listVisibility;
            if ( nameItem != null )
                nameItem.Visibility = listVisibility;

            changes.AddRange(new List<ListItem>() { nameLabel, nameList, nameItem });
        }

        /// <summary>
        /// Selects the name list entry matching Panel.NameEntry. Nothing happens when there is no
        /// entry or its name is null or empty.
        /// </summary>
        public void BindNameCatalog( ChangeBatch<ListItem> changes )
        {
            if ( Panel.NameEntry != null && !String.IsNullOrEmpty( Panel.NameEntry.Name ) )
            {
                NumericItem nameList = host.GetNumericItem(ControlKind.NameList);

                Int32 index = ModeCatalog.IndexOf( Panel.NameEntry );

                // An entry missing from ModeCatalog is replaced by ModeCatalog.Default. The index
                // is looked up again so the list selects the default instead of receiving -1.
                if ( index == -1 )
                {
                    Panel.NameEntry = ModeCatalog.Default;
                    index = ModeCatalog.IndexOf( Panel.NameEntry );
                }

                if ( nameList != null )
                    ( nameList as NumericValue ).SelectedIndex = index;

                changes.Add( nameList );
            }
        }

        /// <summary>
        /// Runs after BindNameCatalog in LoadAsync, so the label text reflects any default entry
        /// put in place there. The processor's Start6 runs only when the panel is enabled.
        /// </summary>
        public void ApplyNameText( ChangeBatch<ListItem> changes )
        {
            if ( Panel.NameEntry != null && !String.IsNullOrEmpty( Panel.NameEntry.Name ) )
            {
                LabelItem nameLabel = host.GetLabel(LabelKind.Name);
                if ( nameLabel != null )
                {
                    nameLabel.Text = Panel.HasName ? Panel.NameEntry.Name : "";
                    changes.Add( nameLabel );
                }

                if ( Panel.IsEnabled )
                    Processor.Start6();
            }
        }

        /// <summary>
        /// Besides setting the link label, copies the link flag into the state of Texts and
        /// refreshes its presenter when Texts exists.
        /// </summary>
        public void ApplyLinkFlag( ChangeBatch<ListItem> changes )
        {
            LabelItem linkLabel = host.GetLabel( LabelKind.Link );

            if ( linkLabel != null )
            {
                linkLabel.IsChecked = Panel.HasLink;
                linkLabel.Visibility = ( Panel.IsEnabled && State.CanShow( linkLabel ) ) ? Visibility.Visible : Visibility.Collapsed;

                changes.Add( linkLabel );
            }

            if ( Texts != null )
            {
                Texts.State.LinkEnabled = Panel.HasLink;
                Texts.Presenter.Refresh();
            }
        }

        /// <summary>
        /// Follows the same pattern as ApplyNameField for the option label, list and row, keyed on
        /// Panel.HasOption.
        /// </summary>
        public void ApplyOptionFlag( ChangeBatch<ListItem> changes )
        {
            LabelItem optionLabel = host.GetLabel(LabelKind.Option);
            NumericItem optionList = host.GetNumericItem(ControlKind.OptionList);
            ListItem optionItem = host.GetItem(ControlKind.OptionList);

            if ( optionLabel != null )
            {
                optionLabel.IsChecked = Panel.HasOption;
                optionLabel.Visibility = ( Panel.IsEnabled && State.CanShow( optionLabel ) ) ? Visibility.Visible : Visibility.Collapsed;
            }

            Visibility listVisibility = ( Panel.IsEnabled && ( AppSettings.ShowAllFields || Panel.HasOption ) && State.CanShow( optionLabel ) ) ? Visibility.Visible : Visibility.Collapsed;
            if ( optionList != null )
                optionList.Visibility = listVisibility;
            if ( optionItem != null )
                optionItem.Visibility = listVisibility;

            changes.AddRange(new List<ListItem>() { optionLabel, optionList, optionItem });
        }

        /// <summary>
        /// Selects Panel.OptionIndex in the option list whose visibility ApplyOptionFlag set.
        /// </summary>
        public void ApplyCountFlag( ChangeBatch<ListItem> changes )
        {
            NumericItem optionList = host.GetNumericItem(ControlKind.OptionList);
            if ( optionList != null )
                ( optionList as NumericValue ).SelectedIndex = Panel.OptionIndex;

            changes.Add( optionList );
        }

        /// <summary>
        /// Touches no controls and leaves the batch as it is. The processor's Stop3 runs only when
        /// the panel is enabled.
        /// </summary>
        public void RefreshCounts( ChangeBatch<ListItem> changes )
        {
            if ( Panel.IsEnabled )
            {
                Processor.Stop3();
            }
        }

        /// <summary>
        /// Follows the same pattern as ApplyNameField for the Fplm label, combo and row, keyed on
        /// Panel.HasFplm.
        /// </summary>
        public void ApplyFplmField( ChangeBatch<ListItem> changes )
        {
            LabelItem fplmLabel = host.GetLabel(LabelKind.Fplm);
            ComboItem fplmList = host.GetComboItem(ControlKind.FplmList);
            ListItem fplmItem = host.GetItem(ControlKind.FplmList);

            if ( fplmLabel != null )
            {
                fplmLabel.IsChecked = Panel.HasFplm;
                fplmLabel.Visibility = ( Panel.IsEnabled && State.CanShow( fplmLabel ) ) ? Visibility.Visible : Visibility.Collapsed;
            }

            var showFplm = Panel.IsEnabled && ( AppSettings.ShowAllFields || Panel.HasFplm ) && Panel.CanShow( fplmLabel );
            var fplmVisibility = showFplm ? Visibility.Visible : Visibility.Collapsed;
            if ( fplmList != null )
                fplmList.Visibility = fplmVisibility;
            if ( fplmItem != null )
                fplmItem.Visibility = fplmVisibility;

            changes.AddRange(new List<ListItem>() { fplmLabel, fplmList, fplmItem });
        }

        /// <summary>
        /// Fills the Fplm combo with the panel's value and hint, then asks the processor to
        /// rebalance when the panel is enabled.
        /// </summary>
        public void BindFplmText( ChangeBatch<ListItem> changes )
        {
            ComboItem fplmList = host.GetComboItem( ControlKind.FplmList );
            if ( fplmList != null )
            {
                fplmList.Value = Panel.FplmValue;
                fplmList.Hint = Panel.FplmHint;
            }
            changes.AddRange(new List<ListItem>() { fplmList });

            if ( Panel.IsEnabled )
            {
                Processor.Rebalance();
            }
        }

        /// <summary>
        /// Follows the same pattern as ApplyFplmField for the Lplm controls, keyed on
        /// Panel.HasLplm.
        /// </summary>
        public void ApplyLplmField( ChangeBatch<ListItem> changes )
        {
            LabelItem lplmLabel = host.GetLabel(LabelKind.Lplm);
            ComboItem lplmList = host.GetComboItem(ControlKind.LplmList);
            var lplmItem = host.GetItem( ControlKind.LplmList );

            if ( lplmLabel != null )
            {
                lplmLabel.IsChecked = Panel.HasLplm;
                lplmLabel.Visibility = ( Panel.IsEnabled && State.CanShow( lplmLabel ) ) ? Visibility.Visible : Visibility.Collapsed;
            }

            var showLplm = Panel.IsEnabled && ( AppSettings.ShowAllFields || Panel.HasLplm ) && Panel.CanShow( lplmLabel );
            var lplmVisibility = showLplm ? Visibility.Visible : Visibility.Collapsed;
            if ( lplmList != null )
                lplmList.Visibility = lplmVisibility;
            if ( lplmItem != null )
                lplmItem.Visibility = lplmVisibility;

            changes.AddRange(new List<ListItem>() { lplmLabel, lplmList, lplmItem  });
        }

        /// <summary>
        /// Fills the Lplm combo from Panel.MplmValue and Panel.MplmHint, then rebalances when
        /// enabled, as BindFplmText does.
        /// </summary>
        public void BindMplmText( ChangeBatch<ListItem> changes )
        {
            ComboItem lplmList = host.GetComboItem( ControlKind.LplmList );
            if ( lplmList != null )
            {
                lplmList.Value = Panel.MplmValue;
                lplmList.Hint = Panel.MplmHint;
            }

            changes.Add( lplmList );

            if ( Panel.IsEnabled )
            {
                Processor.Rebalance();
            }
        }
    }
}
