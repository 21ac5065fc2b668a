using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// Changes published together.
	/// </summary>
	public class ChangeBatch<T>
	{
		public List<T> Items = new List<T>();

		public void Add(T item)
		{
			Items.Add(item);
		}
	}
}
