using System.Collections.Generic;
using Xunit;

namespace DalraVel.Tests
{
	public class ModelTreeTests
	{
		readonly FolderNode root, a, b;
		readonly FileNode movie, archive, deep;

		static T Add<T>(FolderNode parent, T node, string name, FileKind kind) where T : TreeNode
		{
			node.Name = name;
			node.Kind = kind;
			node.Id = SessionState.NewId();
			node.Depth = parent == null ? 0 : parent.Depth + 1;
			node.Parent = parent;
			if (parent != null) parent.InsertSorted(node);
			return node;
		}

		public ModelTreeTests()
		{
			root = Add<FolderNode>(null, new FolderNode(), "root", FileKind.Text);
			a = Add(root, new FolderNode { Expanded = true }, "a", FileKind.Text);
			movie = Add(a, new FileNode(), "x.mp4", FileKind.Video);
			archive = Add(a, new FileNode(), "w.zip", FileKind.Archive);
			b = Add(a, new FolderNode(), "b", FileKind.Text);
			deep = Add(b, new FileNode(), "z.mp4", FileKind.Video);
		}

		[Fact]
		public void J3_07_SelectedFilesOfTheTreeAreCollectedAsItems()
		{
			Assert.Equal(new[] { "b", "w.zip", "x.mp4" }, a.Children.ConvertAll(c => c.Name));
			a.SelectionState = Priority.Critical;
			root.UpdateSelection();
			a.RecountChildren();
			Assert.Equal("3|2", a.CountKey);
			var videos = new List<ResultItem>();
			root.CollectItems(videos, FileKind.Video);
			root.CollectItems(videos, FileKind.Video);
			Assert.Equal(new[] { "a\\b\\z.mp4", "a\\x.mp4" }, videos.ConvertAll(i => i.Path));
			Assert.IsType<FolderResult>(videos[0]);
			var archives = new List<ResultItem>();
			root.CollectItems(archives, FileKind.Archive);
			Assert.Equal(("w.zip", ".zip", "a"), (archives[0].FileName, archives[0].RelativePath, archives[0].DirectoryName));
			Assert.IsType<TextHolder>(archives[0]);
		}

		[Fact]
		public void HighSelectsTheFilesBelowButNoFolderAndNotTheGrandchildren()
		{
			a.SelectionState = Priority.High;
			root.UpdateSelection();
			Assert.Equal((true, true, false, false), (movie.GetSelected(false), archive.GetSelected(false), deep.GetSelected(false), b.GetSelected(false)));
			Assert.Equal(3, a.SelectableCount);
			Assert.True(root.HasChecked());
			new NodeTree { Nodes = new List<TreeNode> { root } }.CollapseRoot();
			root.UpdateSelection();
			Assert.Equal((Priority.Low, false), (a.SelectionState, movie.GetSelected(false)));
		}

		[Fact]
		public void NavigationStepsThroughVisibleNodesAndExpandReachesTheSubtree()
		{
			Assert.Same(archive, b.GetNextVisible(false));
			Assert.Same(deep, b.GetNextVisible(true));
			Assert.Same(b, archive.GetPreviousVisible(false));
			Assert.Null(movie.GetNextVisible(false));
			a.Collapse();
			Assert.Equal(UnitKind2.Code2, a.SelectionMode);
			a.Expand();
			Assert.True(b.Expanded);
			Assert.Equal(UnitKind2.Code1, a.SelectionMode);
			b.Complete = true;
			a.UpdateComplete();
			Assert.True(root.Complete);
		}

		[Fact]
		public void EmptyFoldersArePrunedAndFilesGoToTheGroupOfTheirElement()
		{
			FolderNode empty = b.CreateNewFolder();
			b.InsertChild(0, empty);
			FolderNode bare = b.CreateNewFolder();
			b.InsertChild(0, bare);
			bare.Children = null;
			b.Children.Remove(deep);
			new NodeTree { Nodes = new List<TreeNode> { root } }.RemoveMarked();
			Assert.Equal(new[] { "w.zip", "x.mp4" }, a.Children.ConvertAll(c => c.Name));
			var groups = new ItemGroups();
			groups.DistributeFile(movie);
			groups.DistributeFile(archive);
			Assert.Equal(("a\\x.mp4", "a\\w.zip"), (groups.QuinaryItems[0].Path, groups.PrimaryItems[0].Path));
		}
	}
}
