/*
 * Implements IComponentHost as an inert view: the three auto-properties keep whatever is assigned,
 * Layout is always Hidden, GetOpacity is always 0, and every other method does nothing.
 */
using System;
using System.Runtime.CompilerServices;
using DalraVel;

namespace DalraVel
{
	public class NullListView : IComponentHost, IDisposable
	{
		private bool disposed;

		public object Data
		{
			get;
			set;
		}

		public object Tag
		{
			get;
			set;
		}

		public object Root
		{
			get;
			set;
		}

		public ViewLayout Layout
		{
			get
			{
				return ViewLayout.Hidden;
			}
		}

		public void Attach(SyncControllerBase controller)
		{
		}

		public void Detach()
		{
		}

		public void Measure()
		{
		}

		public void SetFocusable(bool focusable)
		{
		}

		public void Refresh()
		{
		}

		public void Reload()
		{
		}

		public void SetVisible(bool visible)
		{
		}

		public void Hide()
		{
		}

		public void SetMode(ChangeInfo change, bool animate)
		{
		}

		public void Unlock()
		{
		}

		public void Load()
		{
		}

		public void Unload()
		{
		}

		public void SetOpacity(double opacity)
		{
		}

		/// <summary>
		/// Returns 0 no matter what SetOpacity was given, since that value is not stored.
		/// </summary>
		public double GetOpacity()
		{
			return 0.0;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (this.disposed)
			{
				return;
			}
			this.disposed = true;
		}

		~NullListView()
		{
			Dispose(false);
		}
	}
}
