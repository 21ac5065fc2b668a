using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The option rows of an element, in the order they were added.
	/// </summary>
	public class RecordCollection
	{
		public List<EntityBase> Records;

		public RecordCollection()
		{
			Records = new List<EntityBase>();
		}
	}
}
