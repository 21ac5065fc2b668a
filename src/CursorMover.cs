using System;
using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// Places a cursor's window of at most size characters: from position on (Beginning) or up to position (End),
	/// within the text.
	/// </summary>
	public class CursorMover
	{
		public static Task pdhn(TextSource source, TextCursor cursor, long position, long size, ArrangeKind arrange)
		{
			long length = cursor.Text.Length;
			long first, last;
			if (arrange == ArrangeKind.Beginning)
			{
				first = Math.Max(0, position);
				last = Math.Min(length - 1, first + size - 1);
			}
			else
			{
				last = Math.Min(length - 1, position);
				first = Math.Max(0, last - size + 1);
			}
			cursor.ffhp = first;
			cursor.hfhp = last;
			cursor.rdpm = last >= first ? cursor.Text.Substring((int)first, (int)(last - first + 1)) : "";
			cursor.bmpm = first <= 0;
			cursor.qblp = last >= length - 1;
			return Task.CompletedTask;
		}
	}
}
