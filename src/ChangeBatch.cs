using System.Collections;
using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The changes of one update, pushed to a screen as one unit (published together). A control that a
	/// screen lacks comes as null and is left out.
	/// </summary>
	public class ChangeBatch<T> : IEnumerable<T>
	{
		public List<T> Items = new List<T>();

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
			get { return Items.Count; }
		}

		public void Add(T item)
		{
			if (item != null)
			{
				Items.Add(item);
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
			return Items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return Items.GetEnumerator();
		}
	}
}
