/*
 * Keeps a panel of cards in step with a transfer session's request queue. Initialize sets the
 * owner and then builds one card per queued request. Each card's Tooltip holds its request id, and
 * removal, selection, refresh and badge updates all find cards by that key. Each card gets tap and
 * long-press handlers, which are recorded in an event log and detached before the card is removed.
 * Disposal detaches the handlers, logs the event log's dump, and then removes and disposes every
 * child.
 */
namespace DalraVel
{
	using System;
	using System.Collections.Generic;

	public class DownloadManager : PanelBase, ITransferHandler, IDataItem, IDisposable
	{
		private EventLog eventLog;

		private bool disposed;

		/// <summary>
		/// Because the cast uses `as`, this is null whenever the owner is not a TransferSession.
		/// </summary>
		private TransferSession Session
		{
			get
			{
				return Owner as TransferSession;
			}
		}

		private LinearPanel Panel
		{
			get
			{
				return ContentView as LinearPanel;
			}
		}

		/// <summary>
		/// The event log must exist before LoadRequests runs, because AddRequest registers handlers
		/// in it. The owner must also be set first, because Session reads it.
		/// </summary>
		public void Initialize(TransferSession session)
		{
			eventLog = new EventLog();

			SetOwner(session);

			LoadRequests();

		}

		public void AddRequest(TransferRequest request)
		{
			// The direct cast assumes the app state returns a DebugItem for this request id.
			DebugItem item = (DebugItem)AppState.GetItem(request.Id);
			CardView card = new CardView(item.Title, null, ItemLevel.Secondary, false, ((ElementWrapper)Session).Context);
			card.BuildLayers();
			card.DebugName = "qnmm";
			card.PositionHighlight(item.Layout.Frame, Session.Scale, item.Visibility, item.IsPinned);
			// Storing the request id here makes the card findable later by FindCard,
			// RemoveRequest, UpdateSelection and the tap handlers.
			card.Tooltip = request.Id;
			card.rank = ItemState.Pending;

			Panel.AddChild(card);

			Invalidate();

			Invalidate();

			AttachHandlers(card);
		}

		public void RemoveRequest(TransferRequest request)
		{
			CardView card = null;
			foreach (BaseCell cell in Panel.Children)
			{
				if (cell is CardView)
				{
					CardView candidate = cell as CardView;
					// Cards are matched to requests by their tooltip, which AddRequest sets to the
					// request id.
					if (candidate.Tooltip.ToString() == request.Id)
					{
						card = candidate;
						DetachHandlers(card);
						break;
					}
				}
			}

			if (card != null)
			{
				Panel.RemoveChild(card);
				card.Dispose();
			}

			Invalidate();
		}

		/// <summary>
		/// Cards whose id is in the list are shown and every other card is hidden. For example, ids
		/// {a} over cards a and b shows a and hides b.
		/// </summary>
		public void UpdateSelection(List<string> dldm)
		{
			CardView card = null;
			foreach (BaseCell cell in Panel.Children)
			{
				if (cell is CardView)
				{
					card = cell as CardView;
					card.State = dldm.Contains(card.Tooltip) ? NodeState.Visible : NodeState.Hidden;
				}
			}

			Invalidate();
		}

		/// <summary>
		/// Does nothing unless both a card and a state entry exist for the id.
		/// </summary>
		public void RefreshItem(string id)
		{
			CardView card = FindCard(id);
			IDebugEntry entry = AppState.GetItem(id);

			if (card != null && entry != null)
			{
				DebugItem item = (DebugItem)entry;
				card.PositionHighlight(item.Layout.Frame, Session.Scale, item.Visibility, item.IsPinned);
			}
		}

		public void MarkItemStatus(string id)
		{
			IDebugEntry entry = AppState.GetItem(id);
			CardView card = FindCard(id);

			if (card != null && entry != null)
			{
				// Clears the badge when the entry is not an emergency, so repeated calls keep it
				// current.
				card.SetTopBadge(entry.IsEmergency ? BadgeKind.Alert : BadgeKind.None);
			}
		}

		private void LoadRequests()
		{
			foreach (TransferRequest request in Session.Queue.Requests)
			{
				AddRequest(request);
			}

			Invalidate();
		}

		private CardView FindCard(string id)
		{
			CardView card = null;

			// Returns the first card whose tooltip matches, or null if none does.
			for (int index = 0; index < Panel.Children.Count; index++)
			{
				CardView candidate = Panel.Children[index] as CardView;
				if (candidate != null && candidate.Tooltip.ToString() == id)
				{
					card = candidate;
					break;
				}
			}

			return card;
		}

		private void DetachAll()
		{
			foreach (BaseCell cell in Panel.Children)
			{
				if (cell is CardView)
				{
					CardView card = cell as CardView;
					DetachHandlers(card);
				}
			}
		}

		private void AttachHandlers(CardView card)
		{
			card.SingleTapped += OnCardTapped;
			eventLog.Register(nameof(OnCardTapped));

			card.LongPressed += OnCardCloseRequested;

			eventLog.Register(nameof(OnCardCloseRequested));
		}

		private void DetachHandlers(CardView card)
		{
			card.SingleTapped -= OnCardTapped;
			eventLog.Unregister(nameof(OnCardTapped));

			card.LongPressed -= OnCardCloseRequested;

			eventLog.Unregister(nameof(OnCardCloseRequested));
		}

		private async void OnCardTapped(object sender, EventArgs e)
		{
			string id = (sender as BaseCell).Tooltip;

			// Emergency items are only notified and never selected.
			if (AppState.GetItem(id).IsEmergency)
			{
				await Session.NotifyAsync(id);

				return;
			}

			Session.Select(id);

		}

		private void OnCardCloseRequested(object sender, EventArgs e)
		{
			Session.Close((sender as BaseCell).Tooltip);
		}

		protected override void Dispose(bool disposing)
		{
			if (this.disposed)
				return;

			if (disposing)
			{
				DetachAll();

				ConsoleLogger.Log(eventLog.Dump());

				// Taking the first child until none remain avoids enumerating a collection while
				// it is being modified.
				while (Panel.Children.Count > 0)
				{
					BaseCell cell = Panel.Children[0];
					Panel.RemoveChild(cell);
					cell.Dispose();
				}
			}

			//set dispose flag so dispose can not be run twice.
			this.disposed = true;
			base.Dispose(disposing);
		}
	}
}
