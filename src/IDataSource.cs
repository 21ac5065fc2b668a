using System;

namespace DalraVel
{
	// IDataSource: the data source that an ItemWrapper (002) pairs with its model and relays.
	public interface IDataSource : IDisposable
	{
		event EventHandler<EventArgs> Updated;
		event EventHandler<EventArgs> Loaded;
		event EventHandler<EventArgs> Failed;
		void Attach(ItemWrapper wrapper);
		void SetPaused(bool paused);
		void SetVisible(bool visible);
		void SetRate(double rate);
		void Open();
		void Close();
	}
}
