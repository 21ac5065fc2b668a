using System;

namespace DalraVel
{
	/// <summary>
	/// A time and sales entry as a file row: its time.
	/// </summary>
	public class TimeItemModel : FileItem
	{
		public DateTime Time;
	}
}
