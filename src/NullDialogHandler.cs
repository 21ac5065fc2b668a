/*
 * Implements IInstrumentFeed and IRegistrationSink with members that do nothing: every method body
 * is empty, Owner and Settings return null, and Dispose only marks the instance disposed. Callers
 * can attach, publish, place or cancel orders and register views through it, and no state changes
 * and nothing is passed on.
 */
using System;

namespace DalraVel
{
	public class NullDialogHandler : IInstrumentFeed, IDisposable, IRegistrationSink
	{
		#region Variables
		bool disposed;
		#endregion

		#region Properties
		public object Owner { get { return null; } }
		public ScreenRect Settings { get { return null; } }
		#endregion

		#region Methods
		#region Events for Controls
		public void Attach(ListPresenter presenter)
		{
		}
		/// <summary>
		/// The batch is accepted and ignored.
		/// </summary>
		public void Publish(ChangeBatch<ListItem> batch)
		{
		}
		#endregion

		#region Events for Views
		public void Refresh()
		{
		}
		public void SetVisible(bool visible)
		{
		}
		public void Start()
		{
		}
		public void Stop()
		{
		}
		public void Reset()
		{
		}
		#endregion

		#region Events for Objects
		public void Enable()
		{
		}
		public void Disable()
		{
		}
		public void Lock()
		{
		}
		public void Load()
		{
		}
		public void Unload()
		{
		}
		public void SubmitLimit(DimensionValue value)
		{
		}
		public void SetQuantity(decimal quantity)
		{
		}
		public void SubmitStop(DimensionValue value)
		{
		}
		public void CancelAll()
		{
		}
		public void Flatten()
		{
		}
		/// <summary>
		/// The order methods here keep no state and forward nothing.
		/// </summary>
		public void SubmitMarket(ItemRef item)
		{
		}
		public void ModifyOrder(ListItem2 node)
		{
		}
		public void ReplaceOrder(global::ItemKind kind)
		{
		}
		public void CancelOrder(ListItem2 node)
		{
		}
		public void PlaceOrder(ItemRef item)
		{
		}
		public void PlaceBracket(ItemRef item)
		{
		}
		public void Clear()
		{
		}
		public void CloseOrder(ListItem2 node)
		{
		}
		public void Unlock()
		{
		}
		public void Register(ViewArgs args)
		{
		}
		public void Unregister(ViewArgs args)
		{
		}
		#endregion

		#region Destructor
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only the disposed flag is set; there are no subscriptions or resources to release.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposed)
			{
				disposed = true;
			}
		}

		~NullDialogHandler()
		{
			Dispose(false);
		}
		#endregion
		#endregion
	}
}
