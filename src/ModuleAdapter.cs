/*
 * Binds a NodeProcessorBase to a LayoutHost and adds no behavior of its own.
 */
using DalraVel;

namespace DalraVel
{
	public class ModuleAdapter : NodeProcessorBase
	{
		public ModuleAdapter(LayoutHost host) : base(host) {}
		
	}
}
