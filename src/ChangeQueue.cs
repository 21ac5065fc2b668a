using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The changes waiting to be shown.
	/// </summary>
	public class ChangeQueue<T>
	{
		public List<T> Pending = new List<T>();

		public ChangeQueue()
		{
		}

		public ChangeQueue(T change)
		{
			Pending.Add(change);
		}
	}
}
