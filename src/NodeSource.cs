using System;
using System.Collections.Generic;
using System.Linq;

namespace DalraVel
{
	/// <summary>
	/// The clips of a list by id, linked by their PreviousId and NextId: the clip shown at a time, the nearest
	/// one after (Start) or before (End) a time, and a clip's neighbour.
	/// </summary>
	public class NodeSource
	{
		public Dictionary<string, NodeInfo> Items = new Dictionary<string, NodeInfo>();

		/// <summary>
		/// Adds clips in order, linking each to the one before.
		/// </summary>
		public void AddRange(IEnumerable<NodeInfo> nodes)
		{
			NodeInfo previous = Items.Values.LastOrDefault();
			foreach (NodeInfo node in nodes)
			{
				if (previous != null)
				{
					previous.NextId = node.Id;
					node.PreviousId = previous.Id;
				}
				Items[node.Id] = node;
				previous = node;
			}
		}

		/// <summary>
		/// The clip shown at the position (in milliseconds), or null.
		/// </summary>
		public NodeInfo FindAt(double position)
		{
			return Items.Values.FirstOrDefault(node => node.Start.TotalMilliseconds <= position && position < node.End.TotalMilliseconds);
		}

		public NodeInfo FindAt(double position, ArrangeKind arrange)
		{
			if (arrange == ArrangeKind.Start)
				return Items.Values.Where(node => node.Start.TotalMilliseconds >= position).OrderBy(node => node.Start).FirstOrDefault();
			return Items.Values.Where(node => node.End.TotalMilliseconds <= position).OrderByDescending(node => node.End).FirstOrDefault();
		}

		/// <summary>
		/// The next clip (Down) or the previous one (Up), or null.
		/// </summary>
		public NodeInfo GetNeighbor(string id, Direction direction)
		{
			NodeInfo node;
			if (!Items.TryGetValue(id, out node))
				return null;
			string neighbour = direction == Direction.Down ? node.NextId : direction == Direction.Up ? node.PreviousId : null;
			return neighbour != null && Items.TryGetValue(neighbour, out node) ? node : null;
		}
	}
}
