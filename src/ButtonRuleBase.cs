/*
 * An abstract base for rules that put UI items on screen. It reads flags from the host's
 * HostContext (State) and sets check, visibility, text, value or disabled state on label, numeric,
 * combo and list items that it fetches from the host by kind. It records each touched item into a
 * ChangeBatch, through gdl for one item or nbl for a list. Subclasses supply Apply and the
 * two-argument LoadAsync, and the public LoadAsync overloads call them in a fixed order. Methods
 * that accept a null batch build their own batch and pass it to host.hchn when they finish; when
 * the caller supplies a batch, the caller owns it. UpdateOptionOne, UpdateOptionTwo and
 * UpdateGroupExclusive call one another to keep cmf and drf in line with pnf.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DalraVel
{
    public abstract class ButtonRuleBase : NodeProcessorBase, IProgressLoader
    {
        /// <summary>
        /// Set once in the constructor to the same LayoutHost passed to the base class; every
        /// accessor and lookup below goes through it.
        /// </summary>
        protected LayoutHost host;

        /// <summary>
        /// Implemented by subclasses; the one-argument LoadAsync runs it before the incremental
        /// load.
        /// </summary>
        public abstract void Apply(ChangeBatch<ListItem> changes);

        /// <summary>
        /// isFullLoad is false when called from LoadAsync(changes) and true when called from
        /// LoadAsync().
        /// </summary>
        public abstract Task LoadAsync(ChangeBatch<ListItem> changes, bool isFullLoad);

        /// <summary>
        /// Each accessor below reads its host member again on every call rather than caching it.
        /// </summary>
        protected HostContext State
        {
            get { return host.lmmn; }
        }

        protected ILifecycleComponent Presenter
        {
            get { return host.mpfm; }
        }

        protected IRuntimeSession Restrictions
        {
            get { return host.npqm; }
        }

        protected PolicyTable Policies
        {
            get { return host.nrpp; }
        }

        protected Localizer Texts
        {
            get { return host.bmgp; }
        }

        protected ButtonRuleBase(LayoutHost layoutHost) : base(layoutHost)
        {
            host = layoutHost;
        }

        /// <summary>
        /// The order matters: Apply, then the incremental load, then RefreshItems, so Plus
        /// visibility and propagation see the state the load left. The caller's batch is not handed
        /// to host.hchn here.
        /// </summary>
        public async Task LoadAsync(ChangeBatch<ListItem> changes)
        {
            Apply(changes);
            await LoadAsync(changes, false);
            RefreshItems(changes);
        }

        /// <summary>
        /// A full load works on a fresh batch and hands it to host.hchn itself; Apply and
        /// RefreshItems are not run on this path.
        /// </summary>
        public async Task LoadAsync()
        {
            ChangeBatch<ListItem> changes = new ChangeBatch<ListItem>();
            await LoadAsync(changes, true);
            host.hchn(changes);
        }

        public void AddCounterText(ChangeBatch<ListItem> changes)
        {
            // The counter label shows pch as text and is shown only when bpcp is set and hrfp
            // accepts the label; a missing label leaves the batch untouched.
            LabelItem zbh = (LabelItem)host.GetLabel(LabelKind.ButtonHelp);
            if (zbh != null)
            {
                zbh.Text = State.pch.ToString();
                zbh.Visibility = State.bpcp && State.hrfp(zbh) ? Visibility.Visible : Visibility.Gone;
                changes.gdl(zbh);
            }
        }

        public void AddPageLink(ChangeBatch<ListItem> changes)
        {
            // A null batch means the method runs on its own and must submit the result through
            // host.hchn; a batch passed in is left for the caller to submit.
            bool firstCall = (changes == null);
            if(changes == null)
            {
                changes = new ChangeBatch<ListItem>();
            }
            LabelItem bus = (LabelItem)host.GetLabel(LabelKind.ButtonUndoSuggestions);
            if (bus != null)
            {
                bus.IsChecked = host.lfbp;
                bus.Visibility = State.rpbp && State.hrfp(bus) ? Visibility.Visible : Visibility.Gone;
                changes.gdl(bus);
            }
            if(firstCall)
            {
                host.hchn(changes);
            }
        }
        
        /// <summary>
        /// Looks for the primary button under Submit, then Next, then TryAnother, and retypes the
        /// first one found. gldm of 0 selects Submit; otherwise hbpn selects Next, else TryAnother.
        /// For example, gldm = 2 with hbpn false turns a Submit item into TryAnother.
        /// </summary>
        private LabelItem FindButtonWidgetGroup()
        {
            LabelItem tb = (LabelItem)host.GetLabel(LabelKind.ButtonSubmit);

            if(tb == null)
            {
                tb = (LabelItem)host.GetLabel(LabelKind.ButtonNext);
            }
            if(tb == null)
            {
                tb = (LabelItem)host.GetLabel(LabelKind.ButtonTryAnother);
            }

            if(tb != null)
            {
                LabelKind wis = (State.gldm == 0 ? LabelKind.ButtonSubmit : (State.hbpn ? LabelKind.ButtonNext : LabelKind.ButtonTryAnother));
                if(tb.Kind != wis)
                {
                    tb.Kind = wis;
                }
            }
            return tb;
        }

        public void UpdateOverlayButtons(ChangeBatch<ListItem> changes)
        {
            // The lookup also retypes the button, so this call can change its Kind as a side
            // effect.
            LabelItem tb = FindButtonWidgetGroup();
            if (tb != null)
            {
                // bfbp forces the button unchecked, while the detail controls below are shown
                // whenever bfbp is set.
                tb.IsChecked = !AppSettings.bfbp && State.nldm;
                tb.Visibility = (State.hrfp(tb) ? Visibility.Visible : Visibility.Gone);
            }

            changes.gdl(tb);

            LabelItem tsmb = (LabelItem)host.GetLabel(LabelKind.TextSuggestionMoreButton);
            NumericItem st = (NumericItem)host.GetNumeric(ControlKind.SegmentThreshold);
            ListItem wst = (ListItem)host.GetItem(ControlKind.SegmentThreshold);

            // One visibility value drives the more-button, the threshold numeric and its list
            // item, and it is gated on hrfp of the numeric st; with bfbp set all three show
            // regardless of nldm.
            Visibility sstv = (AppSettings.bfbp || (State.hrfp(st) && State.nldm)) ? Visibility.Visible : Visibility.Gone;
            if (tsmb != null)
            {
                tsmb.Visibility = sstv;
            }
            if (st != null)
            {
                st.Visibility = sstv;
            }
            if (wst != null)
            {
                wst.Visibility = sstv;
            }

            // Lookups that returned null stay in the list handed to nbl.
            changes.nbl(new List<ListItem>() { tsmb, st, wst });
        }

        public void UpdateHeaderButtons(ChangeBatch<ListItem> changes)
        {
            // Checked state follows hbpn, which is also the flag FindButtonWidgetGroup uses to
            // pick between Next and TryAnother.
            LabelItem tsmb = (LabelItem)host.GetLabel(LabelKind.TextSuggestionMoreButton);
            if (tsmb != null)
            {
                tsmb.IsChecked = State.hbpn;
            }

            changes.nbl(new List<ListItem>() { tsmb, FindButtonWidgetGroup() });
        }

        /// <summary>
        /// The threshold value is gldm, the same number that decides whether the primary button is
        /// Submit; pldm becomes the button text.
        /// </summary>
        public void UpdateCountLabels(ChangeBatch<ListItem> changes)
        {
            NumericItem st = (NumericItem)host.GetNumeric(ControlKind.SegmentThreshold);
            LabelItem tb = FindButtonWidgetGroup();
            if (st != null)
            {
                st.Value = State.gldm;
            }
            if (tb != null)
            {
                tb.Text = State.pldm.ToString();
            }

            changes.nbl(new List<ListItem>() { st, tb });
        }

        /// <summary>
        /// With llbp set, every Plus item is hidden. Otherwise a Plus item shows when it is checked
        /// or when any non-Plus item with the same rdrn is Visible; an unchecked Plus whose
        /// siblings are all Gone becomes Gone.
        /// </summary>
        private void UpdatePlusVisibility(ChangeBatch<ListItem> changes)
        {
            List<ListItem> pltls = State.ldpp.Items.FindAll(entry => entry.Kind == LabelKind.Plus);
            foreach (ListItem pltl in pltls)
            {
                if(State.llbp)
                {
                    pltl.Visibility = Visibility.Gone;
                }
                else
                {
                    bool parentVisible = State.ldpp.Items.Count(entry => entry.Kind != LabelKind.Plus && entry.rdrn == pltl.rdrn && entry.Visibility == Visibility.Visible) > 0;
                    pltl.Visibility = (((LabelItem)pltl).IsChecked || parentVisible) ? Visibility.Visible : Visibility.Gone;
                }
                changes.gdl(pltl);
            }
        }

        public void RefreshItems(ChangeBatch<ListItem> changes)
        {
            // Visibility is settled first because PropagateToItems copies each item's current
            // Visibility into pmhn.
            UpdatePlusVisibility(changes);

            // Propagation is skipped under llbp, matching the check inside PropagateToItems.
            if (!State.llbp)
            {
                foreach (ListItem plus in State.ldpp.Items.FindAll(entry => entry.Kind == LabelKind.Plus))
                {
                    PropagateToItems((LabelItem)plus, changes);
                }
            }
        }
        
        public void UpdateFooterLabels(ChangeBatch<ListItem> changes)
        {
            // The math button is checked from ndrn and shown only when lfd is set and hrfp accepts
            // it; the suggestion input text takes mmpn, as UpdateNavigationControls also does.
            LabelItem bm = (LabelItem)host.GetLabel(LabelKind.MathButton);
            LabelItem tb = (LabelItem)host.GetLabel(LabelKind.TextSuggestionInput);
            if (bm != null)
            {
                bm.IsChecked = State.ndrn;
                bm.Visibility = (State.lfd && State.hrfp(bm) ? Visibility.Visible : Visibility.Gone);
            }
            if (tb != null)
            {
                tb.Text = State.mmpn;
            }

            changes.nbl(new List<ListItem>() { bm, tb });
        }

        public void UpdateDetailControl(ChangeBatch<ListItem> changes, bool dirty)
        {
            // Checked from prg and shown only when rpbp is set and hrfp accepts the item.
            LabelItem tis = (LabelItem)host.GetLabel(LabelKind.TextInputSegment);

            if (tis != null)
            {
                tis.IsChecked = State.prg;
                tis.Visibility = State.rpbp && State.hrfp(tis) ? Visibility.Visible : Visibility.Gone;
            }

            changes.gdl(tis);

            // The presenter is told the dirty flag after the item is recorded, whether or not the
            // label exists.
            Presenter.SetDirty(dirty);
        }

        public void UpdateSaveControls(ChangeBatch<ListItem> changes)
        {
            NumericItem pt = (NumericItem)host.GetNumeric(ControlKind.PenThickness);
            ListItem wpt = (ListItem)host.GetItem(ControlKind.PenThickness);

            // rpbp is required even when bfbp is set, unlike the overlay and print controls where
            // bfbp alone shows them. For example, bfbp true with rpbp false hides both items.
            Visibility sptv = State.rpbp && (AppSettings.bfbp || (State.hrfp(pt) && State.rgbn)) ? Visibility.Visible : Visibility.Gone;
            if (pt != null)
            {
                pt.Visibility = sptv;
            }
            if (wpt != null)
            {
                wpt.Visibility = sptv;
            }

            changes.nbl(new List<ListItem>() { pt, wpt });
        }

        public void UpdateAmountFields(ChangeBatch<ListItem> changes)
        {
            // Nothing is fetched or recorded when rpbp is false, so the batch is left unchanged.
            if (State.rpbp)
            {
                NumericItem pt = (NumericItem)host.GetNumeric(ControlKind.PenThickness);
                LabelItem tis = (LabelItem)host.GetLabel(LabelKind.TextInputSegment);
                if (pt != null)
                {
                    pt.Value = State.gbg;
                }
                if (tis != null)
                {
                    // The format keeps at least one integer digit and exactly two decimals, so
                    // 3.456 shows as "3.46" and 0.5 as "0.50".
                    tis.Text = State.gbg.ToString("#0.00");
                }

                changes.nbl(new List<ListItem>() { pt, tis });
            }
        }

        public void UpdatePrintControls(ChangeBatch<ListItem> changes)
        {
            LabelItem tid = (LabelItem)host.GetLabel(LabelKind.TextInputDelimiter);
            ComboItem ill = (ComboItem)host.GetCombo(ControlKind.InputLinkingLabels);
            ListItem wl = (ListItem)host.GetItem(ControlKind.InputLinkingLabels);
            if (tid != null)
            {
                // The delimiter label is checked only when bfbp is off and hph is set, while the
                // linking combo and its list item show whenever bfbp is set or hph and hrfp(tid)
                // both hold.
                tid.IsChecked = !AppSettings.bfbp && State.hph;
            }

            Visibility lllv = AppSettings.bfbp || (State.hph && State.hrfp(tid)) ? Visibility.Visible : Visibility.Gone;
            if (ill != null)
            {
                ill.Visibility = lllv;
            }
            if (wl != null)
            {
                wl.Visibility = lllv;
            }

            changes.nbl(new List<ListItem>() { tid, ill, wl });
        }

        public void UpdatePanelSettings(ChangeBatch<ListItem> changes)
        {
            ComboItem ill = (ComboItem)host.GetCombo(ControlKind.InputLinkingLabels);
            if (ill != null)
            {
                // Copies three settings from State onto the linking combo, then activates the
                // presenter even when the combo is missing.
                ill.ddlp = State.gph;
                ill.hbln = State.cnh;
                ill.cgg = State.fph;
            }
            changes.gdl(ill);
            Presenter.Activate();
        }

        public void UpdateGroupExclusive(ChangeBatch<ListItem> changes)
        {
            LabelItem bob = (LabelItem)host.GetLabel(LabelKind.ButtonOkay);
            if (bob != null)
            {
                bob.IsChecked = State.pnf;
            }

            changes.gdl(bob);

            // Turning pnf off clears cmf and drf and refreshes their groups. Each flag is cleared
            // before its update runs, so UpdateOptionOne and UpdateOptionTwo see it false and do
            // not call back here.
            if (!State.pnf)
            {
                if (State.cmf)
                {
                    State.cmf = false;
                    UpdateOptionOne(changes);
                }
                if (State.drf)
                {
                    State.drf = false;
                    UpdateOptionTwo(changes);
                }
            }
            // Enable and then Disable run on every call, including calls reached from
            // UpdateOptionOne or UpdateOptionTwo.
            Presenter.Enable(true);
            Presenter.Disable(true);
        }

        public void UpdateOptionOne(ChangeBatch<ListItem> changes)
        {
            LabelItem brmy = (LabelItem)host.GetLabel(LabelKind.BrowseMB);
            ComboItem rumbi = (ComboItem)host.GetCombo(ControlKind.ReisuMathBrowse);
            ListItem wrmb = (ListItem)host.GetItem(ControlKind.ReisuMathBrowse);
            if (brmy != null)
            {
                brmy.IsChecked = State.cmf;
            }

            // The combo and its list item follow cmf, gated on hrfp of the BrowseMB label.
            Visibility rmbv = (State.cmf && State.hrfp(brmy)) ? Visibility.Visible : Visibility.Gone;
            if (rumbi != null)
            {
                rumbi.Visibility = rmbv;
            }
            if (wrmb != null)
            {
                wrmb.Visibility = rmbv;
            }

            changes.nbl(new List<ListItem>() { brmy, rumbi, wrmb });

            // Enabling this option forces pnf on. pnf is set before the call, so
            // UpdateGroupExclusive skips its clearing branch and the recursion stops after one
            // level.
            if (State.cmf && !State.pnf)
            {
                State.pnf = true;
                UpdateGroupExclusive(changes);
            }
        }

        public void UpdateOptionTwo(ChangeBatch<ListItem> changes)
        {
            LabelItem brmx = (LabelItem)host.GetLabel(LabelKind.BrowseMX);
            ComboItem rumbm = (ComboItem)host.GetCombo(ControlKind.ReisuMathMax);
            ListItem wrmx = (ListItem)host.GetItem(ControlKind.ReisuMathMax);
            if (brmx != null)
            {
                brmx.IsChecked = State.drf;
            }

            // Mirrors UpdateOptionOne with drf, the BrowseMX label and the ReisuMathMax combo.
            Visibility rmxv = (State.drf && State.hrfp(brmx)) ? Visibility.Visible : Visibility.Gone;
            if (rumbm != null)
            {
                rumbm.Visibility = rmxv;
            }
            if (wrmx != null)
            {
                wrmx.Visibility = rmxv;
            }

            changes.nbl(new List<ListItem>() { brmx, rumbm, wrmx });

            // pnf is set before the call so UpdateGroupExclusive does not clear drf again, which
            // ends the mutual recursion.
            if (State.drf && !State.pnf)
            {
                State.pnf = true;
                UpdateGroupExclusive(changes);
            }
        }

        public void UpdateFirstSummary(ChangeBatch<ListItem> changes)
        {
            // Copies ddlp, hbln and nrhm from fmf onto the browse combo; UpdateSecondSummary does
            // the same from hrf onto the max combo.
            ComboItem rumbi = (ComboItem)host.GetCombo(ControlKind.ReisuMathBrowse);
            if (rumbi != null)
            {
                rumbi.ddlp = State.fmf.ddlp;
                rumbi.hbln = State.fmf.hbln;
                rumbi.nrhm = State.fmf.nrhm;
            }
            changes.gdl(rumbi);
        }

        public void UpdateSecondSummary(ChangeBatch<ListItem> changes)
        {
            ComboItem rumbm = (ComboItem)host.GetCombo(ControlKind.ReisuMathMax);
            if (rumbm != null)
            {
                rumbm.ddlp = State.hrf.ddlp;
                rumbm.hbln = State.hrf.hbln;
                rumbm.nrhm = State.hrf.nrhm;
            }
            changes.gdl(rumbm);
        }

        /// <summary>
        /// Checking a Plus item marks its non-Plus siblings through dhfp or mgcp depending on each
        /// sibling's cgbp, and unchecking it clears both; every sibling except TextInputChar also
        /// gets its current Visibility and dhfp copied into pmhn and qmhn.
        /// </summary>
        public void PropagateToItems(LabelItem plusButton, ChangeBatch<ListItem> changes)
        {
            if (!State.llbp)
            {
                changes.gdl(plusButton);
                // The match on rdrn also returns the Plus item itself, which skips the first
                // branch, gets its snapshot fields written, and is passed to gdl a second time.
                // For a sibling, a checked Plus with cgbp false gives dhfp true and mgcp false, so
                // qmhn becomes true.
                foreach (ListItem wis in State.ldpp.Items.FindAll(entry => entry.rdrn == plusButton.rdrn))
                {
                    bool chahg = false;
                    if (wis.Kind != LabelKind.Plus)
                    {
                        wis.dhfp = (plusButton.IsChecked && !wis.cgbp);
                        wis.mgcp = (plusButton.IsChecked && wis.cgbp);
                        chahg = true;
                    }
                    if (wis.Kind != LabelKind.TextInputChar)
                    {
                        wis.pmhn = wis.Visibility;
                        // qmhn captures dhfp after the assignment above, not the value it had
                        // before.
                        wis.qmhn = wis.dhfp;
                        chahg = true;
                    }
                    if (chahg)
                    {
                        changes.gdl(wis);
                    }
                }
            }
        }

        public void UpdateEnabledStates(ChangeBatch<ListItem> changes)
        {
            bool firstCall = (changes == null);
            if (changes == null)
            {
                changes = new ChangeBatch<ListItem>();
            }
            LabelItem brt = (LabelItem)host.GetLabel(LabelKind.ButtonResetTutorial);
            if (brt != null)
            {
                // The reset button starts disabled and each check can only enable it. mfd counts
                // except on Summary, nfd counts except on Summary and Practice, and fills or
                // pending entries count on every screen. For example, Practice with only nfd set
                // stays disabled.
                brt.IsDisabled = true;
                if (State.frgm != ScreenKind.Summary)
                {
                    brt.IsDisabled = brt.IsDisabled && !State.mfd;
                }
                if (State.frgm != ScreenKind.Summary && State.frgm != ScreenKind.Practice)
                {
                    brt.IsDisabled = brt.IsDisabled && !State.nfd;
                }
                // Both restriction queries use the same key that AppSettings.ndnp derives from the
                // current screen.
                brt.IsDisabled = brt.IsDisabled && !Restrictions.HasFills(AppSettings.ndnp(State.frgm));
                brt.IsDisabled = brt.IsDisabled && !Restrictions.HasPending(AppSettings.ndnp(State.frgm));
            }
            changes.gdl(brt);

            if (firstCall)
            {
                host.hchn(changes);
            }
        }

        public void RefreshHeader()
        {
            Presenter.SetState(State.hrrn);
        }

        public void UpdateBadgeStates(ChangeBatch<ListItem> changes)
        {
            LabelItem tich = (LabelItem)host.GetLabel(LabelKind.TextInputChar);
            LabelItem ri = (LabelItem)host.GetLabel(LabelKind.RomajiInput);
            if (tich != null)
            {
                tich.State = (State.nlbn == SelectionMode.Romaji) ? ItemState.Single : ItemState.Multi;
                changes.gdl(tich);
            }
            if (ri != null)
            {
                ri.Visibility = (State.nlbn == SelectionMode.CharacterOnly) ? Visibility.Visible : Visibility.Gone;
                changes.gdl(ri);
            }
        }

        public void UpdateNavigationControls(ChangeBatch<ListItem> changes)
        {
            bool firstCall = (changes == null);
            if (firstCall)
            {
                changes = new ChangeBatch<ListItem>();
            }
            LabelItem cysb = (LabelItem)host.GetLabel(LabelKind.CbsyasSuggestions);
            LabelItem tsl = (LabelItem)host.GetLabel(LabelKind.TextSuggestionList);
            ListItem lbsp = (ListItem)host.GetItem(ControlKind.ListBoxSuggestProposeChoice);
            LabelItem pncb = (LabelItem)host.GetLabel(LabelKind.ButtonProposeNewChar);
            LabelItem tsi = (LabelItem)host.GetLabel(LabelKind.TextSuggestionInput);
            LabelItem tnswcc = (LabelItem)host.GetLabel(LabelKind.TextNotFromSegmentWarningChar);
            // The previous and list buttons are touched only when both labels exist; the character
            // side counts as available only when its warning label exists.
            bool pcscecv = tsl != null && cysb != null;
            bool lbedv = (tnswcc != null);
            bool fmmu = State.mfd;
            bool fmcc = lbedv && State.nfd;
            bool mepv = fmmu || fmcc;

            if (pncb != null)
            {
                // A ModeKind outside these three cases leaves mbpp and IsChecked as they were.
                switch (State.bnfn)
                {
                    case ModeKind.Standard:
                        pncb.mbpp = ControlKind.ModeIconDefault;
                        pncb.IsChecked = false;
                        break;
                    case ModeKind.Extended:
                        pncb.mbpp = ControlKind.ModeIconAlternate;
                        pncb.IsChecked = true;
                        break;
                    case ModeKind.MathOnly:
                        pncb.mbpp = ControlKind.ModeIconDefault;
                        pncb.IsChecked = true;
                        break;
                }
                pncb.Visibility = State.rpbp && State.hrfp(pncb) ? Visibility.Visible : Visibility.Gone;
            }

            // If only one side is available it becomes active. If both or neither are available,
            // an existing Romaji or Character choice is kept, and any other value falls back to
            // Romaji.
            if (fmcc && !fmmu)
            {
                State.rlln = ActiveSide.Character;
            }
            else if (fmmu && !fmcc)
            {
                State.rlln = ActiveSide.Romaji;
            }
            else if(State.rlln != ActiveSide.Romaji && State.rlln != ActiveSide.Character)
            {
                State.rlln = ActiveSide.Romaji;
            }

            if (tsi != null)
            {
                tsi.Visibility = fmmu && State.hrfp(tsi)
                    ? Visibility.Visible
                    : Visibility.Gone;
                tsi.IsChecked = (State.rlln == ActiveSide.Romaji);
                tsi.Text = State.mmpn;
            }
            if (tnswcc != null)
            {
                tnswcc.Visibility = fmcc && State.hrfp(tnswcc)
                    ? Visibility.Visible
                    : Visibility.Gone;
                tnswcc.IsChecked = (State.rlln == ActiveSide.Character);
                // With pch of 0 the index is set to -1 and the text is cleared; pdh supplies the
                // text otherwise.
                if (State.pch == 0)
                {
                    State.lpmp = -1;
                    tnswcc.Text = "";
                }
                else
                {
                    // An index outside 0..pch-1, or a list of exactly one entry, falls back to the
                    // first entry; lpmp equal to pch is out of range, so pch = 3 resets lpmp = 3
                    // to 0.
                    if (State.pch == 1 || State.lpmp < 0 || State.lpmp >= State.pch)
                    {
                        State.lpmp = 0;
                    }
                    tnswcc.Text = State.pdh;
                }
            }
            // On the Romaji side, unless the mode is MathOnly, the previous button is disabled at
            // fmmp 1 and the list button at fmmp equal to nmpn.Count; with three entries, fmmp = 3
            // disables the list button. The Character side always leaves both enabled.
            if(pcscecv)
            {
                if (State.rlln == ActiveSide.Romaji)
                {
                    cysb.IsDisabled = (State.fmmp == 1 && !(State.bnfn == ModeKind.MathOnly));
                    tsl.IsDisabled = (State.fmmp == State.nmpn.Count && !(State.bnfn == ModeKind.MathOnly));
                }
                else
                {
                    cysb.IsDisabled = false;
                    tsl.IsDisabled = false;
                }
                bool mypcscec = mepv && State.hrfp(cysb);
                bool mytsl = mepv && State.hrfp(tsl);
                cysb.Visibility = mypcscec ? Visibility.Visible : Visibility.Gone;
                tsl.Visibility = mytsl ? Visibility.Visible : Visibility.Gone;
                if (lbsp != null)
                {
                    // The shared list item shows when either button shows.
                    lbsp.Visibility = (mypcscec || mytsl) ? Visibility.Visible : Visibility.Gone;
                }
            }
            // Items never looked up stay null in the list, and lbsp, cysb and tsl are included
            // even when pcscecv skipped them.
            changes.nbl(new List<ListItem>() { pncb, tsi, tnswcc, lbsp, cysb, tsl });
            if(firstCall)
            {
                host.hchn(changes);
            }
        }

        public void UpdateModeSelectors(ChangeBatch<ListItem> changes)
        {
            bool recall = (changes == null);
            if (changes == null)
            {
                changes = new ChangeBatch<ListItem>();
            }
            LabelItem rpas = (LabelItem)host.GetLabel(LabelKind.ResultPaneAnsweredSymbol);
            LabelItem rpau = (LabelItem)host.GetLabel(LabelKind.ResultPaneAnsweredUnsymbol);
            LabelItem rpanc = (LabelItem)host.GetLabel(LabelKind.ResultPaneAnsweredNoChange);
            LabelItem rpaa = (LabelItem)host.GetLabel(LabelKind.ResultPaneAnsweredAnother);
            LabelItem rpar = (LabelItem)host.GetLabel(LabelKind.ResultPaneAnsweredReport);
            ListItem lbc = (ListItem)host.GetItem(ControlKind.ListBoxCorrectChoice);
            LabelItem rpbpc = (LabelItem)host.GetLabel(LabelKind.ResultPaneBestPathCorrect);
            LabelItem rpbpic = (LabelItem)host.GetLabel(LabelKind.ResultPaneBestPathIncorrect);
            LabelItem rpbpd = (LabelItem)host.GetLabel(LabelKind.ResultPaneBestPathDirect);
            LabelItem rpbpa = (LabelItem)host.GetLabel(LabelKind.ResultPaneBestPathAnswered);
            LabelItem rpbpr = (LabelItem)host.GetLabel(LabelKind.ResultPaneBestPathReport);
            ListItem lbsl = (ListItem)host.GetItem(ControlKind.ListBoxSuggestionList);
            
            // On the Review screen the result pane follows rpbp; on any other screen it follows
            // mfd.
            bool rpe = (State.frgm == ScreenKind.Review) ? State.rpbp : State.mfd;

            // Sub-options of a group show only when the pane is enabled, bfbp is set or mqfp holds
            // with that group's order selected, and hrfp accepts the group's header label; the
            // headers themselves need only the pane flag and hrfp.
            Visibility rpasv = rpe && ((AppSettings.bfbp || (State.mqfp && State.dbhp == OrderKind.Answered)) && State.hrfp(rpas)) ? Visibility.Visible : Visibility.Gone;
            Visibility rpbsv = rpe && ((AppSettings.bfbp || (State.mqfp && State.dbhp == OrderKind.BestPath)) && State.hrfp(rpbpc)) ? Visibility.Visible : Visibility.Gone;

            if (rpas != null)
            {
                rpas.IsChecked = (State.dbhp == OrderKind.Answered);
                rpas.Visibility = rpe && State.hrfp(rpas) ? Visibility.Visible : Visibility.Gone;
            }
            if (rpau != null)
            {
                // In the Answered group NoChange maps to Choice.First, Unsymbol to Second, Another
                // to Third and Report to Fourth; at most one is checked, and none when another
                // order is selected.
                rpau.IsChecked = (State.dbhp == OrderKind.Answered && State.mccp == Choice.Second);
                rpau.Visibility = rpasv;
            }
            if (rpanc != null)
            {
                rpanc.IsChecked = (State.dbhp == OrderKind.Answered && State.mccp == Choice.First);
                rpanc.Visibility = rpasv;
            }
            if (rpaa != null)
            {
                rpaa.IsChecked = (State.dbhp == OrderKind.Answered && State.mccp == Choice.Third);
                rpaa.Visibility = rpasv;
            }
            if (rpar != null)
            {
                rpar.IsChecked = (State.dbhp == OrderKind.Answered && State.mccp == Choice.Fourth);
                rpar.Visibility = rpasv;
            }
            if (lbc != null)
            {
                lbc.Visibility = rpasv;
            }
            if (rpbpc != null)
            {
                rpbpc.IsChecked = (State.dbhp == OrderKind.BestPath);
                rpbpc.Visibility = rpe && State.hrfp(rpbpc) ? Visibility.Visible : Visibility.Gone;
            }
            if (rpbpic != null)
            {
                // In the BestPath group Direct maps to Choice.First, Incorrect to Second, Answered
                // to Third and Report to Fourth, read from dbhm rather than mccp.
                rpbpic.IsChecked = (State.dbhp == OrderKind.BestPath && State.dbhm == Choice.Second);
                rpbpic.Visibility = rpbsv;
            }
            if (rpbpd != null)
            {
                rpbpd.IsChecked = (State.dbhp == OrderKind.BestPath && State.dbhm == Choice.First);
                rpbpd.Visibility = rpbsv;
            }
            if (rpbpa != null)
            {
                rpbpa.IsChecked = (State.dbhp == OrderKind.BestPath && State.dbhm == Choice.Third);
                rpbpa.Visibility = rpbsv;
            }
            if (rpbpr != null)
            {
                rpbpr.IsChecked = (State.dbhp == OrderKind.BestPath && State.dbhm == Choice.Fourth);
                rpbpr.Visibility = rpbsv;
            }
            if (lbsl != null)
            {
                lbsl.Visibility = rpbsv;
            }

            changes.nbl(new List<ListItem>() { rpas, rpau, rpanc, rpaa, rpar, lbc, rpbpc, rpbpic, rpbpd, rpbpa, rpbpr, lbsl });


            // recall is true only when the caller passed no batch, in which case the batch built
            // here is submitted through host.hchn.
            if (recall)
            {
                host.hchn(changes);
            }
        }
    }
}
