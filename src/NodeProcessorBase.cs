using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DalraVel
{
	/// <summary>
	/// What a screen host runs for the main menu (its processor slot): the screen's rules are one. A node
	/// command reloads a processor that loads (IProgressLoader); results go back to the host as a batch.
	/// </summary>
	public class NodeProcessorBase
	{
		private readonly LayoutHost owner;

		public NodeProcessorBase(LayoutHost layoutHost)
		{
			owner = layoutHost;
		}

		public Task HandleCommandAsync(ListItem3 item)
		{
			IProgressLoader loader = this as IProgressLoader;
			return loader != null ? loader.LoadAsync() : Task.CompletedTask;
		}

		/// <summary>
		/// The controls of the given menu nodes are published to the host as one batch.
		/// </summary>
		public void ApplyResults(Dictionary<string, ListItem3> nodes)
		{
			owner.Commit(new ChangeBatch<ListItem>(nodes.Values.Select(node => node.Widget).ToList()));
		}

		/// <summary>
		/// The host's presenter runs (or, with false, pauses).
		/// </summary>
		public void ApplySpeed(bool running)
		{
			if (owner.mpfm != null)
			{
				owner.mpfm.SetPaused(!running);
			}
		}
	}
}
