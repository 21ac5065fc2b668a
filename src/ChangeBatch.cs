using System.Collections;
using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The changes of one update, pushed to a screen as one unit. A control that a screen lacks comes as
	/// null and is left out.
	/// </summary>
	public class ChangeBatch<T> : IEnumerable<T>
	{
		private readonly List<T> items = new List<T>();

		public ChangeBatch()
		{
		}

		public ChangeBatch(T item)
		{
			Add(item);
		}

		public ChangeBatch(List<T> items)
		{
			AddRange(items);
		}

		public int Count
		{
			get { return items.Count; }
		}

		public void Add(T item)
		{
			if (item != null)
			{
				items.Add(item);
			}
		}

		public void AddRange(List<T> range)
		{
			foreach (T item in range)
			{
				Add(item);
			}
		}

		public void gdl(T item)
		{
			Add(item);
		}

		public void nbl(List<T> range)
		{
			AddRange(range);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}
