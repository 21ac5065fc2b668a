/*
 * Models a file-and-folder tree whose nodes carry a selection priority and a cached selected flag
 * derived from themselves and their ancestors. The tree also supports next/previous navigation and
 * sorted insertion, and the file adds data-contract types for result items, profiles and small
 * value records. Selection flows top-down: FolderNode.UpdateSelection sets its own flag and then
 * refreshes every child, so one call on the root refreshes the whole subtree. RecountChildren and
 * CollectItems read those cached flags without refreshing them, so they must run after it. Nodes
 * link upward through Parent and downward through Children, and navigation walks both.
 * ProfileManager keeps one static, lazily created profile list, which is sorted and given a
 * default only when it is assigned as a whole.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DalraVel
{
	#region data contracts
	/// <summary>
	/// Data-contract base of the tree. The short DataMember names fix the serialized form, so
	/// renaming them stops stored data from reading back. A node counts as a folder only when Kind
	/// is FileKind.Text.
	/// </summary>
	[DataContract(Name = "ZIU")]
	[KnownType(typeof(FolderNode))]
	[KnownType(typeof(FileNode))]
	public class TreeNode : IRefreshable
	{
		/// <summary>
		/// Cached result of UpdateSelection, read through GetSelected; nothing recomputes it on its
		/// own.
		/// </summary>
		[DataMember(Name = "V")]
		protected bool IsSelected;
		[DataMember(Name = "VUO")]
		public EntryInfo Info;
		[DataMember(Name = "ZOO")]
		public FileKind Kind;
		[DataMember(Name = "UWI")]
		public string Name;
		[DataMember(Name = "VWE")]
		public string Id;
		[DataMember(Name = "UUI")]
		public int Depth;
		/// <summary>
		/// The node's own selection priority, read by UpdateSelection, SelectableCount and
		/// HasChecked; IsSelected is derived from it and from ancestors.
		/// </summary>
		[DataMember(Name = "USO")]
		public Priority SelectionState;
		[DataMember(Name = "SW")]
		public List<TreeNode> Children;
		/// <summary>
		/// Optional; every use in this file checks Watcher and Tracker for null first.
		/// </summary>
		[DataMember(Name = "YOE")]
		public CyclicOption Watcher;
		[DataMember(Name = "TSO")]
		public CyclicOption Tracker;
		/// <summary>
		/// Not a DataMember, so it is not serialized. After deserialization it stays null until
		/// relinked, and until then path building, navigation and inherited selection all treat the
		/// node as a root.
		/// </summary>
		public FolderNode Parent;

		/// <summary>
		/// Folders are exactly the nodes of kind Text; every other kind counts as a file, whatever
		/// the runtime class.
		/// </summary>
		public bool IsFile { get { return this.Kind != FileKind.Text; } }
		public bool IsFolder { get { return this.Kind == FileKind.Text; } }

		/// <summary>
		/// DataContractSerializer does not run constructors, so a deserialized node's Children
		/// comes only from the data.
		/// </summary>
		public TreeNode()
		{
			this.Children = new List<TreeNode>();
		}

		/// <summary>
		/// Base nodes have no rule of their own, so the flag stays as last set; FileNode and
		/// FolderNode override this.
		/// </summary>
		public virtual void UpdateSelection() { }

		/// <summary>
		/// Gives the node a fresh Id. Sibling navigation compares nodes by Id, so the old value no
		/// longer matches.
		/// </summary>
		public void Reload() { this.Id = SessionState.NewId(); }
		/// <summary>
		/// Counts this node plus what its state pulls in: Low gives 0, Normal (or Urgent) gives 1, High adds
		/// one per direct FileNode child, Critical also adds each child folder's count. Example:
		/// Critical with 2 files and a Normal subfolder gives 1 + 2 + 1 = 4.
		/// </summary>
		public int SelectableCount
		{
			get
			{
				int result = 0;
				if (this.SelectionState != Priority.Low)
				{
					result = 1;
					if (this.SelectionState == Priority.High || this.SelectionState == Priority.Critical)
					{
						foreach (TreeNode child in this.Children)
						{
							if (child is FileNode)
							{
								result++;
							}
							else if (this.SelectionState == Priority.Critical && child is FolderNode)
							{
								result += child.SelectableCount;
							}
						}
					}
				}
				return result;
			}
		}

		/// <summary>
		/// With refresh false the cached flag is returned as is, so it is current only after
		/// UpdateSelection has run on this node or on an ancestor.
		/// </summary>
		public bool GetSelected(bool refresh)
		{
			if (refresh) { this.UpdateSelection(); }
			return this.IsSelected;
		}
		/// <summary>
		/// Turns the watcher off and resets the tracker status and the selected flag, but leaves
		/// SelectionState alone, so the next UpdateSelection can set the flag again.
		/// </summary>
		public void ClearState()
		{
			if (this.Watcher != null) { this.Watcher.IsOn = false; }
			if (this.Tracker != null) { this.Tracker.Status = ResultCode.Code101; }
			this.IsSelected = false;
		}

		/// <summary>
		/// Ids of all ancestors, root first, without this node's own Id; a node without a Parent
		/// gives an empty list.
		/// </summary>
		public List<string> PathParts
		{
			get
			{
				List<string> result = new List<string>();
				for (FolderNode folder = this.Parent; folder != null; folder = folder.Parent)
				{
					result.Insert(0, folder.Id);
				}
				return result;
			}
		}
		/// <summary>
		/// Names from the first level below the root down to this node, joined with backslashes;
		/// depth-0 nodes are left out. Example: root, folder A at depth 1 and file b at depth 2
		/// gives A\b, and the root itself joins no names.
		/// </summary>
		public string FullPath
		{
			get
			{
				List<string> result = new List<string>();

				if (this.Depth > 0)
				{
					result.Add(this.Name);
				}
				for (FolderNode folder = this.Parent; folder != null && folder.Depth > 0; folder = folder.Parent)
				{
					result.Insert(0, folder.Name);
				}
				return string.Join("\\", result);
			}
		}

		/// <summary>
		/// Steps forward in display order. An open folder, or any folder when includeCollapsed is
		/// set, moves to its first child. Otherwise the parent finds the next sibling, climbing
		/// further up when this node was the last child. Null means the end of the tree.
		/// </summary>
		public TreeNode GetNextVisible(bool includeCollapsed)
		{
			bool result = false;
			if (this.IsFolder)
			{
				// True when collapsed folders are included or this folder is expanded.
				result = (includeCollapsed) || (!includeCollapsed && (this as FolderNode).Expanded);
			}
			TreeNode next = null;
			if (this.IsFolder && result && this.Children.Count > 0)
			{
				next = this.Children[0];
			}
			else if (this.Parent != null)
			{
				next = this.Parent.FindNextNode(this, includeCollapsed);
			}
			return next;
		}
		/// <summary>
		/// Steps backward. The parent returns the previous sibling, or that sibling's last visible
		/// descendant, or the parent itself when this is its first child. A parentless node gives
		/// null.
		/// </summary>
		public TreeNode GetPreviousVisible(bool includeCollapsed)
		{
			TreeNode result = null;
			if (this.Parent != null)
			{
				result = this.Parent.FindPreviousNode(this, includeCollapsed);
			}
			return result;
		}

		/// <summary>
		/// True for High or Critical. Otherwise an expanded folder counts as true, and a collapsed
		/// folder asks its children recursively; files below High give false.
		/// </summary>
		public bool HasChecked()
		{
			if (this.SelectionState == Priority.High || this.SelectionState == Priority.Critical)
			{
				return true;
			}
			bool result = false;
			if (this.IsFolder)
			{
				if ((this as FolderNode).Expanded)
				{
					result = true;
				}
				else
				{
					foreach (TreeNode child in this.Children)
					{
						if (child.HasChecked())
						{
							result = true;
							break;
						}
					}
				}
			}
			return result;
		}
	}

	/// <summary>
	/// A file node. Its selected flag comes from its own High state, from a High or Critical
	/// parent, or from a Critical ancestor higher up.
	/// </summary>
	[DataContract(Name = "EOU")]
	public class FileNode : TreeNode
	{
		[DataMember(Name = "IWI")]
		public ConfigInfo FileInfo;

		/// <summary>
		/// Example: a Normal file in a Normal folder whose grandparent is Critical is selected. The
		/// same file with a grandparent that is only High is not, because High reaches one level
		/// only.
		/// </summary>
		public override void UpdateSelection()
		{
			bool result = false;
			if (this.SelectionState == Priority.High)
			{
				result = true;
			}
			else if (this.Parent != null)
			{
				if (this.Parent.SelectionState == Priority.Critical || this.Parent.SelectionState == Priority.High)
				{
					result = true;
				}
				else
				{
					for (FolderNode folder = this.Parent.Parent; folder != null; folder = folder.Parent)
					{
						if (folder.SelectionState == Priority.Critical)
						{
							result = true;
							break;
						}
					}
				}
			}
			this.IsSelected = result;
		}
	}
	/// <summary>
	/// A folder node holding expansion, flag and completion state, plus cached counts for its
	/// subtree.
	/// </summary>
	[DataContract(Name = "OOU")]
	public class FolderNode : TreeNode
	{
		[DataMember(Name = "SSE")]
		public bool Expanded;
		[DataMember(Name = "EXI")]
		public bool Flagged;
		[DataMember(Name = "VY")]
		public bool Complete;

		/// <summary>
		/// Filled by RecountChildren and zeroed by ResetState and ClearCounts. Because it is
		/// serialized, a stored tree carries its last counts.
		/// </summary>
		[DataMember(Name = "XE")]
		private NodeCounts counts;

		public FolderNode() { this.counts = new NodeCounts(); }

		/// <summary>
		/// Depth-0 folders are never selected. Deeper folders are selected when they or any
		/// ancestor is Critical; High is not enough for folders. After setting its own flag the
		/// folder refreshes all children, which recurse in turn.
		/// </summary>
		public override void UpdateSelection()
		{
			bool result = false;
			if (this.Depth > 0)
			{
				if (this.SelectionState == Priority.Critical)
				{
					result = true;
				}
				else if (this.Parent != null)
				{
					if (this.Parent.SelectionState == Priority.Critical)
					{
						result = true;
					}
					else
					{
						for (FolderNode folder = this.Parent.Parent; folder != null; folder = folder.Parent)
						{
							if (folder.SelectionState == Priority.Critical)
							{
								result = true;
								break;
							}
						}
					}
				}
			}
			this.IsSelected = result;
			this.UpdateChildren(this);
		}

		/// <summary>
		/// Selected and total counts joined with a bar, taken from the cached counts without
		/// recounting.
		/// </summary>
		public string CountKey { get { return counts.SelectedCount + "|" + counts.TotalCount; } }

		public NodeCounts GetCounts(bool refresh)
		{
			if (refresh) { this.RecountChildren(); }
			return this.counts;
		}
		/// <summary>
		/// TotalCount counts selected folders in the subtree, this one included, and SelectedCount
		/// counts selected files. Child folders are recounted recursively, but file flags are read
		/// as cached. Example: a selected folder holding two selected files and a selected
		/// subfolder with one selected file gives TotalCount 1 + 1 = 2 and SelectedCount 2 + 1 = 3.
		/// </summary>
		public void RecountChildren()
		{
			// A new object replaces the old one, so a NodeCounts obtained earlier from GetCounts
			// keeps its old values.
			this.counts = new NodeCounts { TotalCount = this.IsSelected ? 1 : 0, SelectedCount = 0 };
			foreach (TreeNode child in this.Children)
			{
				if (child.IsFolder)
				{
					NodeCounts childCounts = (child as FolderNode).GetCounts(true);
					this.counts.TotalCount += childCounts.TotalCount;
					this.counts.SelectedCount += childCounts.SelectedCount;
				}
				else if (child.IsFile)
				{
					this.counts.SelectedCount += child.GetSelected(false) ? 1 : 0;
				}
			}
		}
		/// <summary>
		/// Resets the whole subtree to Low, with cleared flags, watchers and trackers and zero
		/// counts. Child folders are reset recursively before each child's ClearState runs.
		/// </summary>
		public void ResetState()
		{
			this.SelectionState = Priority.Low;
			this.ClearState();

			this.counts = new NodeCounts { SelectedCount = 0, TotalCount = 0 };
			foreach (TreeNode child in this.Children)
			{
				if (child.IsFolder)
				{
					(child as FolderNode).ResetState();
				}
				else if (child.IsFile)
				{
					child.SelectionState = Priority.Low;
				}
				child.ClearState();
			}
		}

		/// <summary>
		/// Closes this folder and every folder below it, setting each watcher's status on the way;
		/// files are untouched.
		/// </summary>
		public void Collapse()
		{
			this.Expanded = false;
			if (this.Watcher != null) { this.Watcher.Status = ResultCode.Code35; }
			foreach (TreeNode child in this.Children)
			{
				if (child.IsFolder)
				{
					(child as FolderNode).Collapse();
				}
			}
		}
		/// <summary>
		/// Opens this folder and every folder below it; the counterpart of Collapse.
		/// </summary>
		public void Expand()
		{
			this.Expanded = true;
			if (this.Watcher != null) { this.Watcher.Status = ResultCode.Code37; }
			foreach (TreeNode child in this.Children)
			{
				if (child.IsFolder)
				{
					(child as FolderNode).Expand();
				}
			}
		}
		/// <summary>
		/// Unlike ResetState, this touches only this folder: zero counts, Low state and a tracker
		/// reset. Children, the watcher and IsSelected stay as they are.
		/// </summary>
		public void ClearCounts()
		{
			this.counts.SelectedCount = 0;
			this.counts.TotalCount = 0;
			this.SelectionState = Priority.Low;
			if (this.Tracker != null) { this.Tracker.Status = ResultCode.Code101; }
		}
		/// <summary>
		/// Code1 when expanded and Code2 when collapsed, but Code3 as soon as any child folder's
		/// mode differs. Because a mixed child itself returns Code3, mixing anywhere below reaches
		/// the top. Example: an expanded folder with one collapsed subfolder gives Code3.
		/// </summary>
		public UnitKind2 SelectionMode
		{
			get
			{
				UnitKind2 result = this.Expanded ? UnitKind2.Code1 : UnitKind2.Code2;
				foreach (TreeNode child in this.Children)
				{
					FolderNode folder = child as FolderNode;
					if (folder != null && (result != folder.SelectionMode))
					{
						result = UnitKind2.Code3; break;
					}
				}
				return result;
			}
		}
		/// <summary>
		/// Keeps folders first and each group in name order. A folder goes before the first file or
		/// the first folder with a greater name. A file skips all folders and goes before the first
		/// file with a greater name. With no such child the node is appended. Example: with
		/// children A, C, b.txt and d.txt, folder B goes to index 1 and file c.txt to index 3.
		/// Equal names go after existing ones.
		/// </summary>
		public void InsertSorted(TreeNode node)
		{
			int result = 0;
			bool found = false;
			for (int i = 0; i < this.Children.Count; i++)
			{
				result = i;
				TreeNode child = this.Children[i];
				if (node.IsFolder)
				{
					if (node.Kind != child.Kind)
					{
						found = true; break;
					}
					// string.CompareTo compares by the current culture, so the order follows
					// culture rules rather than ordinal character codes.
					if (child.Name.CompareTo(node.Name) > 0)
					{
						found = true; break;
					}
				}
				else if (!node.IsFolder && !child.IsFolder)
				{
					if (child.Name.CompareTo(node.Name) > 0)
					{
						found = true; break;
					}
				}
			}
			if (found)
			{
				this.Children.Insert(result, node);
			}
			else
			{
				this.Children.Add(node);
			}
		}

		public int IndexOfId(string id)
		{
			int result = 0;
			for (int i = 0; i < this.Children.Count; i++)
			{
				result = i;
				TreeNode child = this.Children[i];
				if (child.Id == id)
				{
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Appends an item for each selected file in the subtree, reading cached flags, so
		/// UpdateSelection must run first. The wrapper class follows the requested kind. An item is
		/// kept only when its own Kind equals that kind and no collected item has the same path;
		/// that check scans the list, so cost grows with its size.
		/// </summary>
		public void CollectItems(List<ResultItem> items, FileKind kind)
		{
			foreach (TreeNode child in this.Children)
			{
				if (child.IsFolder)
				{
					(child as FolderNode).CollectItems(items, kind);
				}
				else if (child.IsFile)
				{
					// check not ignored
					if (child.GetSelected(false))
					{
						ResultItem item;	
						// Archive and Binary share TextHolder; Document, Default and any other
						// kind fall through to ResultItem.
						switch (kind)
						{
							case FileKind.Archive: 
							case FileKind.Binary: item = new TextHolder(child.FullPath, child.Info); break;
							case FileKind.Video: item = new FolderResult(child.FullPath, child.Info); break;
							case FileKind.Document:
							case FileKind.Default:
							default: item = new ResultItem(child.FullPath, child.Info); break;
						}
						// check type same and not exist path duplicate
						if (item.Kind == kind && !items.Exists((existing) => { return existing.Path == item.Path; }))
						{
							items.Add(item);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Builds a folder one level deeper that names this folder as Parent and shares its
		/// EntryInfo object. It does not add the new folder to Children, so the caller must insert
		/// it, for example with InsertSorted or InsertChild.
		/// </summary>
		public FolderNode CreateNewFolder()
		{
			string sNewFolder = "New Folder";
				
			FolderNode folder = new FolderNode
			{
				 Name = sNewFolder, Id = SessionState.NewId(), Info = this.Info, Kind = FileKind.Text,
				 Depth = Depth + 1, Expanded = true, SelectionState = Priority.Low, Parent = this
			};
			return folder;
		}
		public void InsertChild(int index, TreeNode node)
		{
			Children.Insert(index, node);
		}

		/// <summary>
		/// Called with a child of this folder and returns the sibling after it. When that child is
		/// the last one, or this folder is closed and includeCollapsed is false, it asks this
		/// folder's parent for the node after this folder. Null means no node follows.
		/// </summary>
		public TreeNode FindNextNode(TreeNode current, bool includeCollapsed)
		{
			bool last = (includeCollapsed) || (!includeCollapsed && this.Expanded);
			TreeNode next = null;
			if (last && this.Children.Count > 0)
			{
				// The loop stops one short of the end, so the last child never matches here and
				// control falls through to the climb below.
				for (int i = 0; i < this.Children.Count - 1; i++)
				{
					if (this.Children[i].Id == current.Id && i < this.Children.Count - 1)
					{
						next = this.Children[i + 1];
						break;
					}
				}
			}
			if (next == null && this.Parent != null)
			{
				next = this.Parent.FindNextNode(this, includeCollapsed);
			}
			return next;
		}
		/// <summary>
		/// Called with a child of this folder and walks back to it. It returns the sibling before
		/// it; for a folder sibling it returns that folder's last visible descendant when expanded,
		/// or the folder itself when not. When nothing is found, including for the first child,
		/// this folder is returned.
		/// </summary>
		public TreeNode FindPreviousNode(TreeNode current, bool includeCollapsed)
		{
			bool last = (includeCollapsed) || (!includeCollapsed && this.Expanded);
			TreeNode previous = null;
			if (last && this.Children.Count > 0)
			{
				for (int i = this.Children.Count - 1; i >= 0; i--)
				{
					if (this.Children[i].Id == current.Id && i > 0)
					{
						if (this.Children[i - 1].IsFile)
						{
							previous = this.Children[i - 1]; break;
						}
						else if (this.Children[i - 1] is FolderNode)
						{
							FolderNode folder = this.Children[i - 1] as FolderNode;
							if (folder.Expanded)
							{
								previous = folder.LastVisible;
							}
							if (previous == null)
							{
								previous = folder;
							}
							break;
						}
					}
				}
			}
			if (previous == null)
			{
				previous = this;
			}
			return previous;
		}
		/// <summary>
		/// Follows the last child downward until it reaches a file or an empty folder; an empty
		/// folder returns itself.
		/// </summary>
		public TreeNode LastVisible
		{
			get
			{
				TreeNode next = null;
				if (this.Children.Count > 0)
				{
					if (this.Children[this.Children.Count - 1].IsFile)
					{
						next = this.Children[this.Children.Count - 1];
					}
					else if (this.Children[this.Children.Count - 1] is FolderNode)
					{
						 next = (this.Children[this.Children.Count - 1] as FolderNode).LastVisible;
					}
				}
				else
				{
					next = this;
				}
				return next;
			}
		}

		/// <summary>
		/// A folder is complete when all of its child folders are complete; files do not count. On
		/// becoming complete it re-checks its parent, so completion spreads upward, while an
		/// incomplete result stops there and leaves ancestors unchanged.
		/// </summary>
		public void UpdateComplete()
		{
			Complete = true;
			foreach (TreeNode child in Children)
			{
				if (child is FolderNode && !((child as FolderNode).Complete))
				{
					Complete = false; break;
				}
			}
			if (Complete && Parent != null)
			{
				Parent.UpdateComplete();
			}
		}

		// private
		private void UpdateChildren(FolderNode folder)
		{
			foreach (TreeNode child in folder.Children)
			{
				child.UpdateSelection();
			}
		}
	}
	/// <summary>
	/// Counts cached on a FolderNode, as filled by RecountChildren: TotalCount holds selected
	/// folders and SelectedCount holds selected files.
	/// </summary>
	[DataContract(Name = "XOU")]
	public class NodeCounts
	{
		[DataMember(Name = "TSE")]
		public int TotalCount;
		[DataMember(Name = "ETE")]
		public int SelectedCount;
	}
	public class SelectionFlags
	{
		public bool Exclusive;
		public bool Active;
		public bool Selectable;

		public SelectionFlags() { }
		/// <summary>
		/// Option2 sets only Active, Option1 adds Selectable, and Option3 sets all three; any other
		/// mode leaves all three false.
		/// </summary>
		public SelectionFlags(Mode mode)
		{
			this.Exclusive = false;
			this.Active = false;
			this.Selectable = false;
			switch (mode)
			{
				case Mode.Option2: this.Active = true; break;
				case Mode.Option1: this.Active = true; this.Selectable = true; break;
				case Mode.Option3: this.Exclusive = true; this.Active = true; this.Selectable = true; break; 
			}
		}
	}
	[DataContract(Name = "OWU")]
	public class EntryInfo
	{
		[DataMember(Name = "TYU")]
		public UnitKind Mode;
		[DataMember(Name = "WIO")]
		public bool Enabled;
		[DataMember(Name = "IYE")]
		public string Label;
		[DataMember(Name = "VIO")]
		public int Order;

		public EntryInfo() { }
		public EntryInfo(UnitKind mode, bool enabled, string label, int order)
		{
			this.Mode = mode;
			this.Enabled = enabled;
			this.Label = label;
			this.Order = order;
		}
		/// <summary>
		/// Field-by-field copy, used by ResultItem so that items do not share the tree node's
		/// EntryInfo.
		/// </summary>
		public EntryInfo Clone()
		{
			return new EntryInfo { 
				Mode = this.Mode, Enabled = this.Enabled, Label = this.Label, Order = this.Order
			};
		}
	}
	public class RecentItem
	{
		public string Name;
		public bool IsFolder;
		public System.DateTime Modified;
	}
	public class ItemGroups
	{
		public List<ResultItem> PrimaryItems;
		public List<ResultItem> SecondaryItems;

		public List<ResultItem> TertiaryItems;
		public List<ResultItem> QuaternaryItems;
		public List<ResultItem> QuinaryItems;

		/// <summary>
		/// All five lists start empty, so DistributeFile can add to them without null checks.
		/// </summary>
		public ItemGroups()
		{
			this.PrimaryItems = new List<ResultItem>();
			this.SecondaryItems = new List<ResultItem>();

			this.TertiaryItems = new List<ResultItem>();
			this.QuaternaryItems = new List<ResultItem>();
			this.QuinaryItems = new List<ResultItem>();
		}
		/// <summary>
		/// Wraps the file's path and info in a ResultItem and adds it to the one list matching its
		/// mapped field kind; kinds without a list are dropped. Code5 goes to TertiaryItems and
		/// Code3 to QuinaryItems, so the mapping is not in numeric order.
		/// </summary>
		public void DistributeFile(FileNode file)
		{
			FieldKind elementKind = SessionState.MapMediaToElement(file.Kind);
			ResultItem item = new ResultItem(file.FullPath, file.Info);
			if (elementKind == FieldKind.Code1)
			{
				this.PrimaryItems.Add(item);
			}
			else if (elementKind == FieldKind.Code2)
			{
				this.SecondaryItems.Add(item);
			}
			else if (elementKind == FieldKind.Code5)
			{
				this.TertiaryItems.Add(item);
			}
			else if (elementKind == FieldKind.Code4)
			{
				this.QuaternaryItems.Add(item);
			}
			else if (elementKind == FieldKind.Code3)
			{
				this.QuinaryItems.Add(item);
			}
		}
	}
	#endregion datacontract

	#region db contract
	/// <summary>
	/// Holds the static profile list. Sorting and default selection run only when the whole list is
	/// assigned, or default selection when DefaultProfile finds no default. Profiles added through
	/// the getter stay unsorted until then.
	/// </summary>
	public static class ProfileManager
	{
		public static List<Profile> Profiles
		{
			get
			{
				if (profiles == null) { profiles = new List<Profile>(); }
				return profiles;
			}
			// Sorts the assigned list in place, pinned profiles first and then by Key descending,
			// and marks a default when none is set.
			set
			{
				profiles = value;
				profiles.Sort(CompareProfiles);
				EnsureDefault();
			}
		}
		/// <summary>
		/// When no profile is default, the first profile whose name starts with one of the host's
		/// prefixes becomes default; prefixes are tried in order, ignoring case. Failing that, the
		/// first profile becomes default. An empty list stays without one.
		/// </summary>
		private static void EnsureDefault()
		{
			if (Profiles.Find(p => p.IsDefault) == null)
			{
				bool result = false;
				foreach (string prefix in SessionState.Host.ProfilePrefixes)
				{
					Profile profile = Profiles.Find(p => p.Name.ToLower().StartsWith(prefix.ToLower()));
					if (profile != null)
					{
						profile.IsDefault = true;
						result = true;
						break;
					}
				}
				if (!result && Profiles.Count > 0)
				{
					Profiles[0].IsDefault = true;
				}
			}
		}
		private static List<Profile> profiles;
		 
		// public
		
		public static Profile GetProfileAt(int index)
		{
			Profile result = null;
			if (Profiles.Count > 0 && index >= 0 && index < Profiles.Count)
			{
				result = Profiles[index];
			}
			
			if (result == null) { result = ProfileManager.DefaultProfile; } //default
			return result.Clone();
		}

		/// <summary>
		/// Matches by Key only, returning the index of the first match or -1.
		/// </summary>
		public static int IndexOfProfile(Profile profile)
		{
			int result = -1;
			if (Profiles.Count > 0)
			{
				for (int i = 0; i < Profiles.Count; i++)
				{
					if (Profiles[i].Key == profile.Key)
					{
						result = i; break;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Returns a copy of the default profile, marking one first if needed. With no profiles at
		/// all it returns a new Profile that has only Name set and is not stored.
		/// </summary>
		public static Profile DefaultProfile
		{
			get
			{
				Profile result = null;
				if (Profiles.Count > 0)
				{
					result = Profiles.Find(p => p.IsDefault);
				}
				if (result == null)
				{
					ProfileManager.EnsureDefault();
					result = Profiles.Find(p => p.IsDefault);
				}
				if (result == null)
				{
					result = new Profile { Name = "" };
				}

				return result.Clone();
			}
		}
		public static int ProfileCount { get { return Profiles.Count; } }

		/// <summary>
		/// Pinned profiles sort before unpinned ones; within each group keys run in descending
		/// order, so keys a and b give b first.
		/// </summary>
		private static int CompareProfiles(Profile first, Profile second)
		{
			if (first.Pinned && !second.Pinned) { return -1; }
			else if (!first.Pinned && second.Pinned) { return 1; }
			else
			{
				return first.Key.CompareTo(second.Key) * -1; // descending
			}
		}
	}

	[DataContract(Name = "EUU")]
	public class Profile
	{
		[DataMember(Name = "UWI")]
		public string Name;
		[DataMember(Name = "UIE")]
		public string Key; 
		[DataMember(Name = "IAI")]
		public bool Flagged;
		[DataMember(Name = "UAI")]
		public bool Pinned;
		[DataMember(Name = "AAI")]
		public bool IsDefault;

		[DataMember(Name = "WWI")]
		public string Hint;
		[DataMember(Name = "TWI")]
		public string Prefix;
		[DataMember(Name = "VWI")]
		public string Suffix;
		[DataMember(Name = "SWI")]
		public string Note;

		/// <summary>
		/// Copies all nine members, so callers can edit the result without touching the original.
		/// </summary>
		public Profile Clone()
		{
			return new Profile {
				Name = this.Name, Key = this.Key, Flagged = this.Flagged, Pinned = this.Pinned, IsDefault = this.IsDefault, 
				Hint = this.Hint, Prefix = this.Prefix, Suffix = this.Suffix, Note = this.Note
				};
		}
	}
	public class ValueEntry : ItemBase
	{
		public decimal Amount;
		public FileKind Kind;

		/// <summary>
		/// New entries start with Category Ok.
		/// </summary>
		public ValueEntry() { this.Category = ResultKind.Ok; }
	}
	[DataContract(Name = "TUU")]
	[KnownType(typeof(ResultItem))]
	public class TimestampedItem : PathItem
	{
		[DataMember(Name = "IE")]
		private string timestamp;

		/// <summary>
		/// Stored as a round-trip ISO string written with the O format. An empty value is replaced
		/// by a fixed fallback inside the getter itself, so reading the property changes the stored
		/// field.
		/// </summary>
		public System.DateTime Timestamp 
		{ 
			get
			{
				if (string.IsNullOrEmpty(this.timestamp))
				{
					this.timestamp = "1001-01-01T01:01:10.1000000";
				}
					return SessionState.ParseIsoDate(this.timestamp); 
			}
			set { this.timestamp = value.ToString("O"); } 
		}
	}
	[DataContract(Name = "ITU")]
	public class ItemCollection
	{
		[DataMember(Name = "VVT")]
		public ResultKind Policy;

		[DataMember(Name = "XEI")]
		public List<ItemBase> Items;

		/// <summary>
		/// Sets Index to each item's position, 0 to Count - 1 in list order. Items must be non-null
		/// or the loop throws.
		/// </summary>
		public void RenumberItems()
		{
			int result = 0;
			foreach (ItemBase item in this.Items)
			{
				item.Index = result++;
			}
		}
	}
	[DataContract(Name = "UTU")]
	[KnownType(typeof(PathItem))]
	public abstract class ItemBase
	{
		[DataMember(Name = "ETI")]
		public int Index;
		[DataMember(Name = "OTI")]
		public ResultKind Category;

		[DataMember(Name = "ESO")]
		public bool IsHidden; // filter hide
		[DataMember(Name = "ZZE")]
		public bool IsActive;

		[DataMember(Name = "TY")]
		public string Text;
	
		/// <summary>
		/// Only direct construction sets Text; deserialized items take whatever the data holds.
		/// </summary>
		public ItemBase() { this.Text = ""; }
	}
	[DataContract(Name = "OVU")]
	[KnownType(typeof(TimestampedItem))]
	public class PathItem : ItemBase
	{
		[DataMember(Name = "YVE")]
		public string Path;
	}	
	[DataContract(Name = "XTU")]
	public class Dimensions
	{
		[DataMember(Name = "UUS")]
		public double Width { get; set; }
		[DataMember(Name = "TUS")]
		public double Height { get; set; }
		public Dimensions() { }
		public Dimensions(double width, double height)
		{
			this.Width = width;
			this.Height = height;
		}
		public Dimensions Clone() { return new Dimensions { Width = this.Width, Height = this.Height }; }
		public string DisplayText { get { return string.Format("UUS{0}/TUS{1}", this.Width, this.Height); } }
		/// <summary>
		/// Width over height, with zero height giving 0 instead of a division; for example, 4 by 2
		/// gives 2.
		/// </summary>
		public double Aspect { get { return this.Height == 0 ? 0 : this.Width / this.Height; } }
		// ExportTest: the rectangle the size spans from the origin.
		public Bounds Extent { get { return new Bounds(0, 0, this.Width, this.Height); } }
	}
	[DataContract(Name = "OSU")]
	public class ConfigInfo
	{
		[DataMember(Name = "YVE")]
		public string Path;

		[DataMember(Name = "UTT")]
		public string Title;
		[DataMember(Name = "TO")]
		public string Summary;
		[DataMember(Name = "SI")]
		public string Source;
		[DataMember(Name = "ZVE")]
		public List<string> Tags;

		[DataMember(Name = "AST")]
		public string Version;
		[DataMember(Name = "SUS")]
		public string Comment;
	}

	public class StatePair
	{
		public FieldKind CurrentMode;
		public FieldKind PreviousMode;
	}

	[DataContract(Name = "EVU")]
	[KnownType(typeof(FolderResult))]
	[KnownType(typeof(TextHolder))]
	public class ResultItem : TimestampedItem
	{
		[DataMember(Name = "Y")]
		private string id;
		[DataMember(Name = "VUO")]
		public EntryInfo Info;
		[DataMember(Name = "ES")]
		public List<ScoreEntry> Sections;

		[DataMember(Name = "UAI")]
		public bool IsPinned;
		[DataMember(Name = "XAI")]
		public bool IsOpen;
		[DataMember(Name = "VEO")]
		public int Priority;
			
		[DataMember(Name = "WUO")]
		public bool IsLocal;
		[DataMember(Name = "XUO")]
		public bool IsRemote;

		[DataMember(Name = "UAS")]
		public bool IsReadOnly;

		[DataMember(Name = "WEO")]
		public double Progress;

		[DataMember(Name = "VEI")]
		public bool IsVirtual;

		[DataMember(Name = "XZE")]
		public bool IsDeleted;

		public ResultItem() { }
		/// <summary>
		/// Clones the info so the item does not share the tree node's EntryInfo, then gives the
		/// item a new id and empty Sections. The parameterless constructor sets neither, so those
		/// come only from data.
		/// </summary>
		public ResultItem(string path, EntryInfo info)
		{
			this.Path = path;
			if (info != null)
			{
				this.Info = info.Clone();
			}
			else
			{
				this.Info = null;
			}
			this.id = SessionState.NewId();
			this.Sections = new List<ScoreEntry>();
		}

		public string Id { get { return this.id; } }

		public string DirectoryName { get { return PathHelpers.GetDirectory(this.Path); } }
		public string FileName { get { return PathHelpers.GetFileName(this.Path); } }
		public string Extension { get { return PathHelpers.GetFileNameWithoutExtension(this.Path); } }
		public string RelativePath { get { return PathHelpers.GetExtension(this.Path); } }

		/// <summary>
		/// Virtual items always count as Document. Other items pass RelativePath to
		/// SessionState.MediaKindFromExtension, and CollectItems compares this value with the
		/// requested kind.
		/// </summary>
		public FileKind Kind { get { return (this.IsVirtual) ? FileKind.Document : SessionState.MediaKindFromExtension(this.RelativePath); } }
	}
	[DataContract(Name = "XVU")]
	public class Coordinates
	{
		[DataMember(Name = "AUS")]
		public double X;
		[DataMember(Name = "YWE")]
		public double Y;

		public string DisplayText { get { return string.Format("VES{0}/WWE{1}", this.X, this.Y); } }

		public Coordinates() { }
		public Coordinates(double x, double y)
		{
			this.X = x;
			this.Y = y;
		}
		public Coordinates Clone() { return new Coordinates { X = this.X, Y = this.Y }; }
	}
	[DataContract(Name = "ZWU")]
	public class TimestampedRecord
	{
		[DataMember(Name = "SYE")]
		public int Revision;
		[DataMember(Name = "OUS")]
		public CategoryKind Status;
		[DataMember(Name = "WE")]
		private string modified;

		/// <summary>
		/// Same storage as TimestampedItem.Timestamp: an ISO string, with the getter writing a
		/// fixed fallback into the field when it is empty.
		/// </summary>
		public System.DateTime Modified
		{
			get
			{
				if (string.IsNullOrEmpty(this.modified))
				{
					this.modified = "1001-01-01T01:01:10.1000000";
				}
					return SessionState.ParseIsoDate(this.modified); 
			}
			set { this.modified = value.ToString("O"); }
		}
	}
	#endregion dbcontract
}
