/*
 * Builds a batch of visibility, text, check and value changes for a trade order form and hands it
 * to a layout host. OrderFormController reads a TradeSession (its State) and the form items it
 * looks up from the host. Each UpdateX method either adds to a caller's ChangeBatch or, when given
 * null, creates its own batch and commits it to the host. LoadAsync and Apply run these methods in
 * a fixed order, and some of them also call into the presenter's portfolio operations. The other
 * three classes give the same host and rule contracts with empty or pass-through bodies.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DalraVel
{
    /// <summary>
    /// Adds nothing to NodeProcessorBase; it only passes the host on to the base constructor.
    /// </summary>
    public class NoOpComponent : NodeProcessorBase
    {
        public NoOpComponent(LayoutHost layoutHost)
            : base(layoutHost)
        {
        }
    }

    /// <summary>
    /// Rule whose Apply and LoadAsync do no work, so a host can hold a processor without any form
    /// changes.
    /// </summary>
    public class EmptyWorkflowStep : ButtonRuleBase
    { 
        public EmptyWorkflowStep(LayoutHost layoutHost)
            : base(layoutHost)
        { 
        }
        public override void Apply(ChangeBatch<ListItem> changes)
        { 
        }

        /// <summary>
        /// Queues an empty delegate with Task.Factory.StartNew and awaits it, so callers get a
        /// completed task after one scheduler round trip.
        /// </summary>
        public async override Task LoadAsync(ChangeBatch<ListItem> changes, bool refresh)
        {
            await Task.Factory.StartNew(() =>
            {
            });
        }
    }

	/// <summary>
	/// Host whose lifecycle, persistence and event overrides are all empty; only construction and
	/// Refresh do anything.
	/// </summary>
	public class StubTradeController : LayoutHost
	{
		/// <summary>
		/// Uses an as cast, so it yields null if Processor was later replaced with something that
		/// is not an EmptyWorkflowStep.
		/// </summary>
		private EmptyWorkflowStep Step
		{
			get
			{
				return Processor as EmptyWorkflowStep;
			}
		}
		
		public StubTradeController(HostContext context, IRuntimeSession session)
			:base(context, session)
		{
			// The processor is created with this host, so it must be set up inside the constructor
			// once the base has run.
			Processor = new EmptyWorkflowStep(this);
			// The observer comes from the session's resolver; Attach must follow assignment,
			// because Observer is dereferenced right away.
			Observer = session.Resolver.Resolve<ModelObserver>();
			Observer.Attach(this);
		}
		
		/// <summary>
		/// Like the other async overrides below, it awaits or returns an empty StartNew task
		/// instead of doing work.
		/// </summary>
		public override async Task ProcessAsync(bool force)
		{
			await Task.Factory.StartNew(() =>
			    {});
		}
		public override void Reset()
		{
		}
		public override void Start()
		{
		}
		public override void Stop()
		{
		}
		protected override void OnEnter()
		{
		}
		/// <summary>
		/// The only override that keeps base behaviour.
		/// </summary>
		public override void Refresh()
		{
			base.Refresh();
		}
        protected override Task BuildRequestAsync()
        {
			return Task.Factory.StartNew(() => 
			    {});
        }
        protected override Task ValidateAsync(ExecutionNode node, List<ExecutionNode> nodes)
        {
			return Task.Factory.StartNew(() =>
				{});
        }
        protected override void OnExit()
        {
        }
        protected override async Task LoadAsync()
        {
			await Task.Factory.StartNew(() => 
				{});
        }
        protected override async Task SaveAsync()
        {
			await Task.Factory.StartNew(() => 
				{});
        }
        protected override async Task ApplyAsync()
        {
			await Task.Factory.StartNew(() =>
			                            {});
        }
        protected override async Task CommitAsync()
        {
			await Task.Factory.StartNew(() =>
			                            {});
        }
        protected override async Task FlushAsync()
        {
			await Task.Factory.StartNew(() =>
			                            {});
        }
        protected override void OnLoad()
        {
        }
        protected override void OnSave()
        {
        }
        protected override void OnClose()
        {
        }
        protected override void OnDispose()
        {
        }
        public override async Task HandleEventAsync(LabelItem item)
        {
			await Task.Factory.StartNew(() =>
			                            {});
        }
        public override void OnItemChanged(NumericValue value)
        {
        }
        public override void OnItemUpdated(NumericValue value)
        {
        }
        public override void OnRowAdded(Object sender, EventInfo e)
        {
        }
        public override void OnRowRemoved(Object sender, EventInfo e)
        {
        }

        protected override void Initialize()
        {
        }

        protected override void Teardown()
        {
        }
    }

    /// <summary>
    /// Button rule for the order form; every update method looks items up through host, so a kind
    /// the layout lacks returns null and is skipped in the null checks.
    /// </summary>
    public class OrderFormController : ButtonRuleBase
    {
        /// <summary>
        /// An as cast: if State is not a TradeSession this is null and every Session access below
        /// would throw.
        /// </summary>
        private TradeSession Session
        {
            get
            {
                return State as TradeSession;
            }
        }

        /// <summary>
        /// The presenter viewed through IPortfolioOperations; like Session, it is null when the
        /// cast fails.
        /// </summary>
        private IPortfolioOperations Portfolio
        {
            get
            {
                return Presenter as IPortfolioOperations;
            }
        }
        
        public OrderFormController (LayoutHost layoutHost)
            :base(layoutHost)
        {
        }

        public override void Apply(ChangeBatch<ListItem> changes)
        {
            // Prepare runs before any update, so the updates that follow read prepared session
            // values.
            Session.Prepare();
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

        /// <summary>
        /// Runs the form updates in a fixed order; the later Update calls can overwrite visibility
        /// set by UpdateToolbar for the same caption and paging items.
        /// </summary>
        public override async Task LoadAsync(ChangeBatch<ListItem> changes, bool refresh)
        {
            // The batch is passed through, so UpdateToolbar adds to it and does not commit on its
            // own.
            UpdateToolbar(changes);

            UpdateBuyFields(changes);
            UpdateSellFields(changes);
            UpdateBoundValues(changes);
            UpdateBidLabel(changes);
            UpdateAskLabel(changes);
            UpdateModeSelectors(changes);
            UpdateSideSelectors(changes);
            // Awaited so the paging items and the portfolio flatten finish before the footer and
            // order type are updated.
            await UpdateQuantityAsync(changes);
            UpdateFooterLabels(changes);
            UpdateOrderType(changes);
            UpdateLimits(changes);
            UpdateEnabledStates(changes);
            AddPageLink(changes);
            UpdateSubmitState(changes);
            // Also runs UpdateQuantityAsync and ApplyFormState again on the same batch, after the
            // caption and submit items are set.
            await UpdateFooterAsync(changes);
            if (refresh)
            {
                RefreshItems(changes);
            }
            // Idle is derived as the inverse of IsActive, after all updates have read IsActive.
            Session.IsIdle = !Session.IsActive;
            ((ILifecycleComponent)Portfolio).Restore();
        }

        /// <summary>
        /// With a null batch this method owns a fresh batch and commits it at the end; with a
        /// caller's batch it only adds to it.
        /// </summary>
        public void UpdateToolbar(ChangeBatch<ListItem> changes)
        {
            bool ownsBatch = changes == null;
            if (changes == null)
            {
                changes = new ChangeBatch<ListItem>();
            }

            // Mode selectors are updated into the same batch before the toolbar items, so they
            // commit together.
            UpdateModeSelectors(changes);

            ListItem toolbar = host.GetItem(ControlKind.Toolbar);
            LabelItem previous = host.GetLabel(LabelKind.PreviousPage);
            LabelItem next = host.GetLabel(LabelKind.NextPage);
            LabelItem caption = host.GetLabel(LabelKind.Caption);
            LabelItem buy = host.GetLabel(LabelKind.BuyToggle);
            LabelItem sell = host.GetLabel(LabelKind.SellToggle);
            LabelItem pageMode = host.GetLabel(LabelKind.PageMode);
            LabelItem delete = host.GetLabel(LabelKind.Delete);

            if (toolbar != null)
            {
                // The conditional operator binds looser than &&, so this reads (CanEdit &&
                // IsAllowed) ? Visible : Collapsed; the same shape holds for each item below.
                toolbar.Visibility = Session.CanEdit &&
                    State.IsAllowed(toolbar) ? Visibility.Visible : Visibility.Collapsed;
                changes.Add(toolbar);
            }
            if (previous != null)
            {
                previous.Visibility = Session.CanEdit &&
                    State.IsAllowed(previous) ? Visibility.Visible : Visibility.Collapsed;
                changes.Add(previous);
            }
            if (next != null)
            {
                next.Visibility = Session.CanEdit &&
                    State.IsAllowed(next) ? Visibility.Visible : Visibility.Collapsed;
                changes.Add(next);
            }
            if (caption != null)
            {
                caption.Visibility = Session.CanEdit &&
                    State.IsAllowed(caption) ? Visibility.Visible : Visibility.Collapsed;
                changes.Add(caption);
            }
            if (buy != null)
            {
                buy.Visibility = Session.CanEdit &&
                    State.IsAllowed(buy) ? Visibility.Visible : Visibility.Collapsed;
                changes.Add(buy);
            }
            if (sell != null)
            {
                sell.Visibility = Session.CanEdit &&
                    State.IsAllowed(sell) ? Visibility.Visible : Visibility.Collapsed;
                changes.Add(sell);
            }
            if (pageMode != null)
            {
                pageMode.Visibility = Session.CanEdit &&
                    State.IsAllowed(pageMode) ? Visibility.Visible : Visibility.Collapsed;
                changes.Add(pageMode);
            }
            if (delete != null)
            {
                // Delete is the one toolbar item gated on CanDelete instead of CanEdit.
                delete.Visibility = Session.CanDelete &&
                    State.IsAllowed(delete) ? Visibility.Visible : Visibility.Collapsed;
                changes.Add(delete);
            }
            // The caption gets its text here and is added to the batch a second time after that.
            if (caption != null)
            {
                caption.Text = Session.Caption;
                changes.Add(caption);
            }
            // A read-only session clears the active side; an editable one opens both sides.
            if (!Session.CanEdit)
            {
                Session.CurrentSide = ActiveSide.None;
            }
            else
            {
                Session.CurrentSide = ActiveSide.Both;
            }
            
            if (ownsBatch)
            {
                host.Commit(changes);
            }
        }

        /// <summary>
        /// Buy quantity shows only when editing is allowed, the session can buy or the advanced
        /// setting is on, and the field is permitted.
        /// </summary>
        public void UpdateBuyFields(ChangeBatch<ListItem> changes)
        {
            NumericItem buyField = host.GetNumeric(ControlKind.BuyQuantity);
            ListItem buyItem = host.GetItem(ControlKind.BuyQuantity);
            // The visibility is computed once and shared by the numeric field and the list item of
            // the same kind, so both always match.
            Visibility visibility = Session.CanEdit && 
                (Session.CanBuy || AppSettings.IsAdvanced) && 
                Session.IsAllowed(buyField) ? Visibility.Visible : Visibility.Collapsed;

            if (buyField != null)
            {
                buyField.Visibility = visibility;
                changes.Add(buyField);
            }
            if (buyItem != null)
            {
                buyItem.Visibility = visibility;
                changes.Add(buyItem);
            }
        }

        /// <summary>
        /// Mirrors UpdateBuyFields for the sell side, gated on CanSell instead of CanBuy.
        /// </summary>
        public void UpdateSellFields(ChangeBatch<ListItem> changes)
        {
            NumericItem sellField = host.GetNumeric(ControlKind.SellQuantity);
            ListItem sellItem = host.GetItem(ControlKind.SellQuantity);
            Visibility visibility = Session.CanEdit && 
                (Session.CanSell || AppSettings.IsAdvanced) && 
                Session.IsAllowed(sellField) ? Visibility.Visible : Visibility.Collapsed;

            if (sellField != null)
            {
                sellField.Visibility = visibility;
                changes.Add(sellField);
            }
            if (sellItem != null)
            {
                sellItem.Visibility = visibility;
                changes.Add(sellItem);
            }
        }

        /// <summary>
        /// The buy quantity field is bound to the bid and the sell field to the ask.
        /// </summary>
        public void UpdateBoundValues(ChangeBatch<ListItem> changes)
        {
            NumericItem buyField = host.GetNumeric(ControlKind.BuyQuantity);
            NumericItem sellField = host.GetNumeric(ControlKind.SellQuantity);
            if (buyField != null)
            {
                buyField.Value = Session.Bid;
                changes.Add(buyField);
            }
            if (sellField != null)
            {
                sellField.Value = Session.Ask;
                changes.Add(sellField);
            }
        }

        public void UpdateBidLabel(ChangeBatch<ListItem> changes)
        {
            LabelItem bid = host.GetLabel(LabelKind.Bid);
            if (bid != null)
            {
                // Fixed two decimals with at least one integer digit: 5 gives "5.00", 0.456 gives
                // "0.46".
                bid.Text = Session.Bid.ToString("#0.00");
                bid.Visibility = Session.IsActive && State.IsAllowed(bid) ? Visibility.Visible : Visibility.Collapsed;
                changes.Add(bid);
            }
        }

        public void UpdateAskLabel(ChangeBatch<ListItem> changes)
        {
            LabelItem ask = host.GetLabel(LabelKind.Ask);
            if (ask != null)
            {
                ask.Text = Session.Ask.ToString("#0.00");
                ask.Visibility = Session.IsActive && State.IsAllowed(ask) ? Visibility.Visible : Visibility.Collapsed;
                changes.Add(ask);
            }
        }

        /// <summary>
        /// Only one side toggle can show: Sell shows the sell toggle, and any other side shows the
        /// buy toggle.
        /// </summary>
        public void UpdateSideSelectors(ChangeBatch<ListItem> changes)
        {
            LabelItem buy = host.GetLabel(LabelKind.BuyToggle);
            LabelItem sell = host.GetLabel(LabelKind.SellToggle);
            // One shared permission: if either toggle is allowed, the shown toggle counts as
            // allowed.
            Boolean allowed = Session.IsAllowed(buy) || Session.IsAllowed(sell);
            if (Session.Side == SideKind.Sell)
            {
                if (buy != null)
                {
                    buy.Visibility = Visibility.Collapsed;
                }
                if (sell != null)
                {
                    // The non-short-circuit & evaluates both bools; with plain bools the result
                    // matches &&.
                    sell.Visibility = Session.IsActive & allowed ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else
            {
                if (buy != null)
                {
                    buy.Visibility = Session.IsActive & allowed ? Visibility.Visible : Visibility.Collapsed;
                }
                if (sell != null)
                {
                    sell.Visibility = Visibility.Collapsed;
                }
            }

            // Both toggles are added even when one lookup returned null.
            changes.AddRange(new List<ListItem>
				{
					buy,
					sell
				});
            // The portfolio call happens only for an active session, after the toggles are queued.
            if (Session.IsActive)
            {
                Portfolio.Reset6();
            }
        }

        /// <summary>
        /// Paging controls; with a null batch it owns and commits its own batch, as UpdateToolbar
        /// does.
        /// </summary>
        public async Task UpdateQuantityAsync(ChangeBatch<ListItem> changes)
        {
            bool ownsBatch = changes == null;
            if (ownsBatch)
            {
                changes = new ChangeBatch<ListItem>();
            }
            LabelItem pageMode = host.GetLabel(LabelKind.PageMode);
            LabelItem previous = host.GetLabel(LabelKind.PreviousPage);
            LabelItem next = host.GetLabel(LabelKind.NextPage);
            // Paging controls show only with more than one page; a single page hides all three.
            Visibility visibility = Session.Pages.Count > 1 ? Visibility.Visible : Visibility.Collapsed;
            if (pageMode != null)
            {
                pageMode.IsChecked = Session.Mode == ModeKind.Multiple;
                pageMode.Visibility = visibility;
                // Read-only mode only sets disabled here and never clears it, so once disabled the
                // page mode item stays so in this method.
                if(AppSettings.IsReadOnly)
                {
                    pageMode.IsDisabled = true;
                }
            }
            if (previous != null)
            {
                // PageIndex is treated as 1-based: page 1 in single mode disables previous, while
                // multiple mode never disables it.
                previous.IsDisabled = Session.PageIndex == 1 && !(Session.Mode == ModeKind.Multiple);
                previous.Visibility = visibility;
            }
            if (next != null)
            {
                // For example with 3 pages at index 3 in single mode, next is disabled and
                // previous stays enabled.
                next.IsDisabled = Session.PageIndex == Session.Pages.Count && !(Session.Mode == ModeKind.Multiple);
                next.Visibility = visibility;
            }
            changes.AddRange(new List<ListItem>
			{
				pageMode,
				previous,
				next
			});

			// Awaited before commit, so an owned batch is committed only after the flatten
			// completes.
			await Portfolio.FlattenAsync();
            if (ownsBatch)
            {
                host.Commit(changes);
            }
        }

        /// <summary>
        /// The toggle mirrors IsLimit, and the limit price field and item share one visibility.
        /// </summary>
        public void UpdateOrderType(ChangeBatch<ListItem> changes)
        {
            LabelItem limitToggle = host.GetLabel(LabelKind.LimitToggle);
            NumericItem limitField = host.GetNumeric(ControlKind.LimitPrice);
            ListItem limitItem = host.GetItem(ControlKind.LimitPrice);
            if (limitToggle != null)
            {
                limitToggle.IsChecked = Session.IsLimit;
                limitToggle.Visibility = Session.IsActive && Session.IsAllowed(limitToggle) ? Visibility.Visible : Visibility.Collapsed;
            }
            // The advanced setting shows the price field even when the order is not a limit order;
            // permission is checked against the toggle, not the field.
            Visibility visibility = Session.IsActive && (AppSettings.IsAdvanced || Session.IsLimit) && State.IsAllowed(limitToggle) ?
                Visibility.Visible : Visibility.Collapsed;
            if (limitField != null)
            {
                limitField.Visibility = visibility;
            }
            if (limitItem != null)
            {
                limitItem.Visibility = visibility;
            }
            changes.AddRange(new List<ListItem>{
				limitToggle,
				limitField,
				limitItem
			});
        }

        /// <summary>
        /// Binds the limit price into its field and then rebalances; the field is added even when
        /// the lookup returned null.
        /// </summary>
        public void UpdateLimits(ChangeBatch<ListItem> changes)
        {
            NumericItem limitField = host.GetNumeric(ControlKind.LimitPrice);
            if (limitField != null)
            {
                limitField.Value = Session.Limit;
            }
            changes.Add(limitField);
            Portfolio.Rebalance();
        }

        /// <summary>
        /// Three instrument flags that show only as a group: all must be allowed, with the flags
        /// option on and an instrument present.
        /// </summary>
        public void UpdateSubmitState(ChangeBatch<ListItem> changes)
        {
            LabelItem firstFlag = host.GetLabel(LabelKind.FlagFirst);
            LabelItem secondFlag = host.GetLabel(LabelKind.FlagSecond);
            LabelItem thirdFlag = host.GetLabel(LabelKind.FlagThird);
            Visibility visibility;
            // Check states are copied only when the option is on and an instrument exists;
            // otherwise they keep their old values but are hidden.
            if (AppSettings.Options.ShowFlags && Session.Instrument != null)
            {
                if (firstFlag != null)
                {
                    firstFlag.IsChecked = Session.Instrument.FirstEnabled;
                }
                if(secondFlag != null)
                {
                    secondFlag.IsChecked = Session.Instrument.SecondEnabled;
                }
                if(thirdFlag != null)
                {
                    thirdFlag.IsChecked = Session.Instrument.ThirdEnabled;
                }
                visibility = Session.IsActive && Session.IsAllowed(firstFlag) && Session.IsAllowed(secondFlag) && 
                    Session.IsAllowed(thirdFlag) ? Visibility.Visible : Visibility.Collapsed;
            }
            else
            {
                visibility = Visibility.Collapsed;
            }
            if (firstFlag != null)
            {
                firstFlag.Visibility = visibility;
            }
            if (secondFlag != null)
            {
                secondFlag.Visibility = visibility;
            }
            if (thirdFlag != null)
            {
                thirdFlag.Visibility = visibility;
            }
            changes.AddRange(new List<ListItem>
				{
					firstFlag,
					secondFlag,
					thirdFlag
				});
            // Hedge runs each time, even when the flags end up hidden.
            Portfolio.Hedge();
        }

        /// <summary>
        /// Sets the phase, bid and ask items from whether the session can edit; a read-only session
        /// also has its phase, selections and status reset.
        /// </summary>
        public void ApplyFormState(ChangeBatch<ListItem> changes)
        {
            LabelItem phaseStart = host.GetLabel(LabelKind.PhaseStart);
            LabelItem phaseEnd = host.GetLabel(LabelKind.PhaseEnd);
            LabelItem ask = host.GetLabel(LabelKind.Ask);
            LabelItem bid = host.GetLabel(LabelKind.Bid);

            // With no edit right the session is forced to Closed with both selections cleared, so
            // a later edit starts from a clean state.
            if (!Session.CanEdit)
            {
                Session.Phase = PhaseState.Closed;
                // Mode drops to Single only outside read-only mode, so read-only keeps its current
                // mode.
                if (!AppSettings.IsReadOnly)
                {
                    Session.Mode = ModeKind.Single;
                }
                Session.BidSelected = false;
                Session.AskSelected = false;
                if (ask != null)
                {
                    ask.Visibility = Visibility.Collapsed;
                }
                if (bid != null)
                {
                    bid.Visibility = Visibility.Collapsed;
                }
                if (phaseStart != null)
                {
                    phaseStart.Visibility = Visibility.Collapsed;
                }
                if (phaseEnd != null)
                {
                    phaseEnd.Visibility = Visibility.Collapsed;
                }
                Session.Status = StatusCode.None;
            }
            else
            {
                if (ask != null)
                {
                    ask.IsChecked = Session.AskSelected;
                    ask.Visibility = State.IsAllowed(ask) ? Visibility.Visible : Visibility.Collapsed;
                }
                if (bid != null)
                {
                    bid.IsChecked = Session.BidSelected;
                    bid.Visibility = State.IsAllowed(bid) ? Visibility.Visible : Visibility.Collapsed;
                }
                // Start and end are exclusive: an open phase offers only the end item, any other
                // phase only the start item.
                if (Session.Phase == PhaseState.Open)
                {
                    if (phaseStart != null)
                    {
                        phaseStart.Visibility = Visibility.Collapsed;
                    }
                    if (phaseEnd != null)
                    {
                        phaseEnd.Visibility = State.IsAllowed(phaseEnd) ? Visibility.Visible : Visibility.Collapsed;
                    }
                }
                else
                {
                    if (phaseStart != null)
                    {
                        phaseStart.Visibility = State.IsAllowed(phaseStart) ? Visibility.Visible : Visibility.Collapsed;
                    }
                    if (phaseEnd != null)
                    {
                        phaseEnd.Visibility = Visibility.Collapsed;
                    }
                }
            }

            // Runs after both branches, so a locked read-only session disables both phase items
            // whatever their visibility.
            if (AppSettings.IsReadOnly && Session.IsLocked)
            {
                if (phaseStart != null)
                {
                    phaseStart.IsDisabled = true;
                }
                if (phaseEnd != null)
                {
                    phaseEnd.IsDisabled = true;
                }
            }
            changes.AddRange(new List<ListItem>
				{
					phaseStart,
					phaseEnd,
					bid,
					ask
				});

            // The restriction selection and the flatten follow the batch additions, so they run
            // after every item is queued.
            Restrictions.SelectItem(State.Key);
            Portfolio.Flatten();
        }

        /// <summary>
        /// Updates caption, submit and title, then re-runs paging and form state into the same
        /// batch.
        /// </summary>
        public async Task UpdateFooterAsync(ChangeBatch<ListItem> changes)
        {

            LabelItem caption = host.GetLabel(LabelKind.Caption);
            LabelItem submit = host.GetLabel(LabelKind.Submit);
            if (caption != null)
            {
                caption.Text = Session.Caption;
                caption.Visibility = Session.CanEdit &&
                    Session.IsAllowed(caption) ? Visibility.Visible : Visibility.Collapsed;
            }
            if (submit != null)
            {
                // && binds tighter than ||, so a pending submit shows even when inactive or not
                // allowed.
                submit.Visibility = Session.IsPending || Session.IsActive && Session.IsAllowed(submit) ? 
                    Visibility.Visible : Visibility.Collapsed;
                // The submit item is drawn pressed for as long as the session is pending.
                submit.State = Session.IsPending ? 
                    ItemState.Pressed : ItemState.Normal;
            }

            ActionItem title = UpdateTitle();

            if (title != null)
            {
                // This reads as: visible while pending. Otherwise it is hidden when the session is
                // inactive, when permission is missing, or when settings are not advanced and
                // submit is unchecked. A missing Submit label counts as unchecked.
                title.Visibility = !Session.IsPending && (!Session.IsActive || 
                    (!AppSettings.IsAdvanced && (submit == null || !submit.IsChecked) || !Session.IsAllowed(title))) ? 
                    Visibility.Collapsed : Visibility.Visible;
            }
            changes.AddRange(new List<ListItem>
                {
                    caption,
                    submit,
                    title
                });
            // The batch is not null here, so UpdateQuantityAsync adds to it and does not commit.
            await UpdateQuantityAsync(changes);
            ApplyFormState(changes);
        }

        /// <summary>
        /// Returns the title item, with its text set only when ShowTitle is on; otherwise the text
        /// stays unchanged.
        /// </summary>
        private ActionItem UpdateTitle()
        {
            ActionItem title = host.GetAction(ControlKind.Title) as ActionItem;
            if (Session.ShowTitle)
            {
                String suffix = string.Empty;
                if (Session.IsActive)
                {
                    String rangeText = string.Empty;
                    // The range part appears only for a PriceRange instrument that has Bounds;
                    // otherwise it is empty.
                    if (Session.Instrument as PriceRange != null)
                    {
                        if ((Session.Instrument as PriceRange).Bounds != null)
                        {
                            // The int casts drop fractions: Current 3.7 and Total 10 give "
                            // (3/10)".
                            rangeText = string.Format(" ({0}/{1})", 
                                (int)(Session.Instrument as PriceRange).Bounds.Current,
                                (int)(Session.Instrument as PriceRange).Bounds.Total);
                        }
                    }
                    // Quota usage is always appended for an active session, for example " [5/20]",
                    // which gives "Name (3/10) [5/20]".
                    suffix = rangeText + string.Format(" [{0}/{1}]", 
                        (int)Session.Account.Quota.Usage.Current, 
                        (int)Session.Account.Quota.Usage.Total);
                }

                if (title != null)
                {
                    // A null instrument leaves only the suffix, or an empty title when the session
                    // is inactive.
                    title.Text = (Session.Instrument != null ? Session.Instrument.Name : string.Empty) + suffix;
                }
            }

            return title;
        }
    }
}
