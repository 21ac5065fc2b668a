using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// A node of a screen's container tree: a control (hqdm) and the nodes under it.
	/// </summary>
	public class nqbn
	{
		public nqbn(ListItem item)
		{
			hqdm = item;
		}

		public ListItem hqdm { get; private set; }
		public List<nqbn> Children { get; } = new List<nqbn>();

		public void qcl(nqbn child)
		{
			Children.Add(child);
		}
	}
}
