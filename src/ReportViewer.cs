/*
 * Implements ILogWriter with members that do nothing: Owner, Settings and Format return null, and
 * Attach, WriteEntry, Publish, Append and the rest ignore their arguments. Dispose only sets the
 * flag, so later calls return early.
 */
using System;

namespace DalraVel
{
	public class ReportViewer : ILogWriter, IDisposable
	{
		bool disposed;

		public object Owner {
			get {
				return null;
			}
		}

		public ScreenRect Settings {
			get {
				return null;
			}
		}

		public void Attach (DocumentController owner)
		{
		}

		public void SetEnabled (bool enabled)
		{
		}

		public void WriteEntry (ListItem item)
		{
		}

		public void Publish (ChangeBatch<ListItem> batch)
		{
		}

		public void Flush ()
		{
		}

		public void Close ()
		{
		}

		public void Enable (bool flag)
		{
		}

		public void Disable (bool flag)
		{
		}

		/// <summary>
		/// Returns null for any text, so callers get null rather than the input.
		/// </summary>
		public string Format (string text)
		{
			return null;
		}

		public void Append (ListItem item)
		{
		}

		public void Replace (ListItem item, ListItem previous)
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

		~ReportViewer ()
		{
			this.Dispose (false);
		}
	}
}
