/*
 * A button rule that does nothing: Apply ignores the change batch, and LoadAsync ignores force and
 * only awaits an empty background task.
 */
using System;
using DalraVel;
using System.Threading.Tasks;
using DalraVel;

namespace DalraVel
{
	public class NoOpHandler : ButtonRuleBase
	{
		public NoOpHandler(LayoutHost host) : base(host) {}
		
		public override void Apply(ChangeBatch<ListItem> changes)
		{
		}
		
		public override async Task LoadAsync(ChangeBatch<ListItem> changes, bool force)
		{
			await Task.Factory.StartNew(() => {});
		}
	}
}
