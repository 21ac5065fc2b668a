using System;

namespace DalraVel
{
	/// <summary>
	/// The view of the tabbed list screen (ListPresenter): it takes the batches and hears of each entry
	/// that the lists gain or lose.
	/// </summary>
	public interface IInstrumentFeed : IDisposable
	{
		void Attach(ListPresenter presenter);
		void Publish(ChangeBatch<ListItem> batch);
		void Start();
		void Stop();
		void Refresh();
		void Clear();
		void Flatten();
		void SubmitLimit(DimensionValue value);
		void SubmitStop(DimensionValue value);
		void SetQuantity(decimal quantity);
		void CancelAll();
		void SubmitMarket(ItemRef item);
		void PlaceOrder(ItemRef item);
		void PlaceBracket(ItemRef item);
		void ModifyOrder(ListItem2 item);
		void CancelOrder(ListItem2 item);
		void CloseOrder(ListItem2 item);
		void ReplaceOrder(global::ItemKind item);
	}
}
