/*
 * Implements IPollingTask with empty members: Attach ignores its ViewBinding, Owner returns null,
 * and Dispose only sets the flag that stops repeat calls.
 */
using System;

namespace DalraVel
{
	public class StatusController : IPollingTask, IDisposable
	{
		bool disposed;

		public object Owner {
			get {
				return null;
			}
		}

		public void Attach (ViewBinding owner)
		{
		}

		public void Refresh ()
		{
		}

		public void Reload ()
		{
		}

		public void Poll ()
		{
		}

		public void SetEnabled (bool enabled)
		{
		}

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
			if(disposed) {
				return;
			}
			this.disposed = true;
		}

		~StatusController ()
		{
			this.Dispose (false);
		}
	}
}
