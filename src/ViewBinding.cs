/*
 * Holds an AppHost and an IRuntimeSession. The constructor resolves an IPollingTask from the
 * session's Resolver and attaches this binding to it, and explicit disposal disposes that panel.
 */
using System;

namespace DalraVel
{
	public class ViewBinding : IDisposable
	{
		IRuntimeSession session;
		AppHost owner;
		IPollingTask panel;
		bool disposed;

		public IRuntimeSession Host {
			get {
				return this.session;
			}
		}

		public AppHost Owner {
			get {
				return this.owner;
			}
		}

		public IPollingTask Panel {
			get {
				return this.panel;
			}
		}

		public ViewBinding (AppHost owner, IRuntimeSession session)
		{
			this.session = session;
			this.owner = owner;

			this.panel = this.session.Resolver.Resolve<IPollingTask> ();
			this.panel.Attach (this);
		}

		public void Dispose ()
		{
			this.Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
			if (disposed) {
				return;
			}

			if (disposing) {
				// Only an explicit Dispose releases the panel; the finalizer skips it.
				this.panel.Dispose ();
			}

			disposed = true;
		}

		~ViewBinding ()
		{
			this.Dispose (false);
		}
	}
}
