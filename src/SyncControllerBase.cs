/*
 * Links one source item to the runtime session and, when asked, to a component view resolved from
 * the session and attached to this controller. It serves as the per-item controller that
 * ListPresenter creates through ColumnFactory and disposes.
 */
using System;
using System.Runtime.CompilerServices;
using DalraVel;

namespace DalraVel
{
	public class SyncControllerBase : IDisposable
	{
		private bool disposed;

		public object AppObject
		{
			get
			{
				return this.appContext.Value;
			}
		}

		public SourceItem Model
		{
			get
			{
				return this.model;
			}
		}

		public IComponentHost View
		{
			get
			{
				return this.view;
			}
		}

		protected IRuntimeSession appContext;

		protected SourceItem model;

		protected IComponentHost view;

         /// <summary>
         /// With createView false, view stays null, and only the null check in Dispose(bool) covers
         /// that case.
         /// </summary>
         public SyncControllerBase(SourceItem sourceModel, IRuntimeSession session, bool createView)
         {
             appContext = session;
             model = sourceModel;
             if (createView) {
                 view = appContext.Resolver.Resolve<IComponentHost>();
                 view.Attach(this);
             }
         }

         public void ShowView()
         {
             view.SetFocusable(true);
         }

		public void ShowItem(ChangeInfo change, bool animate)
		{
			view.SetMode(change, animate);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}
			// The view is disposed only on the explicit path and only if one was created.
			if (disposing && view != null)
			{
				view.Dispose();
			}
			disposed = true;
		}

		~SyncControllerBase()
		{
			Dispose(false);
		}
	}
}
