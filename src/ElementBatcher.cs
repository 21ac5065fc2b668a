using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// Makes the wrappers of many elements at once: one for each source, in the host.
	/// </summary>
	public static class ElementBatcher
	{
		public static List<ElementWrapper> CreateWrappers(List<ElementSource> sources, HostContext host)
		{
			return sources.ConvertAll(source => new ElementWrapper(source, host));
		}
	}
}
