using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DalraVel
{
	/// <summary>
	/// Serialized under the short contract and member names below. Renaming them breaks reading
	/// previously stored data. Selected carries no DataMember, so it is never persisted.
	/// </summary>
	[DataContract(Name = "SOE")]
	public class NodeTree : LayoutNode
	{
		[DataMember(Name = "XOE")]
		public List<TreeNode> Nodes;
		[DataMember(Name = "ZSE")]
		public Profile Style;
		[DataMember(Name = "EVE")]
		public bool IsVisible;
		[DataMember(Name = "OVE")]
		public double Width;
		[DataMember(Name = "AUT")]
		public double Height;
		[DataMember(Name = "ZOT")]
		public double Margin;
		[DataMember(Name = "SIT")]
		public ThemeState Fill;
		[DataMember(Name = "UIT")]
		public ThemeState Stroke;
		public TreeNode Selected;

		public NodeTree()
		{}

		public bool IsValid()
		{
			return true;
		}

		/// <summary>
		/// Walks each top-level folder and prunes empty folders below it. Top-level entries
		/// themselves are never removed, even when they are empty.
		/// </summary>
		public void RemoveMarked()
		{
			if (null != Nodes)
			{
				for (int c = 0; c < Nodes.Count; c++)
				{
					if (Nodes[c].IsFolder)
					{
						FolderNode folder = Nodes[c] as FolderNode;
						RemoveEmptyFolders(folder);
					}
				}
			}
		}

		/// <summary>
		/// Assumes the first top-level node is a FolderNode. Any other node type makes the cast
		/// null and the call throw.
		/// </summary>
		public void CollapseRoot()
		{
			if (null != Nodes && 0 < Nodes.Count)
			{
				var root = Nodes[0] as FolderNode;
				root.ResetState();
			}
		}

		/// <summary>
		/// Recurses first, so a folder that holds only empty folders also empties and is removed.
		/// The index is stepped back after each removal so the shifted next child is not skipped. A
		/// child folder with null Children is treated as empty and removed.
		/// </summary>
		private void RemoveEmptyFolders(FolderNode parent)
		{
			if (null != parent && null != parent.Children)
			{
				for (int c = 0; c < parent.Children.Count; c++)
				{
					if (parent.Children[c].IsFolder)
					{
						FolderNode folder = parent.Children[c] as FolderNode;
						RemoveEmptyFolders(folder);

						if (null == folder.Children || 0 == folder.Children.Count)
						{
							parent.Children.Remove(folder);
							c--;
						}
					}
				}
			}
		}
	}
}
