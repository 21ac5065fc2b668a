using System;

namespace DalraVel
{
	/// <summary>
	/// The view of a document's entries (DocumentController).
	/// </summary>
	public interface ILogWriter : IDisposable
	{
		void Attach(DocumentController owner);
		void Close();
		void Publish(ChangeBatch<ListItem> batch);
		void Append(ListItem item);
		void Replace(ListItem item, ListItem previous);
		void WriteEntry(ListItem item);
	}
}
