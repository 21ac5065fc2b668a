using System;
using System.Collections.Generic;
using Xunit;

namespace DalraVel.Tests
{
	public class HelperTests
	{
		[Fact]
		public void J3_10_JsonHelperDeepCopyKeepsValuesAndTypesButNotIdentity()
		{
			var list = new List<object> { new TextPair { Code = "a", Label = "b" }, new RecordSummary { Tag = "t", Score = 2.5, IsOpen = true } };
			var copy = JsonHelper.DeepCopy(list);
			Assert.NotSame(list, copy);
			var pair = Assert.IsType<TextPair>(copy[0]);
			Assert.Equal(("a", "b"), (pair.Code, pair.Label));
			var summary = Assert.IsType<RecordSummary>(copy[1]);
			Assert.Equal(("t", 2.5, true, false), (summary.Tag, summary.Score, summary.IsOpen, summary.IsClosed));
		}

		[Fact]
		public void J3_10_GuardFailsOnlyOnAMessage()
		{
			Guard.FailIfNotEmpty(null);
			Guard.FailIfNotEmpty("");
			Assert.Equal("m", Assert.Throws<Exception>(() => Guard.FailIfNotEmpty("m")).Message);
			Assert.Equal("f", Assert.Throws<Exception>(() => Guard.Fail("f")).Message);
		}

		[Fact]
		public void J3_10_JsonHelperCopiesAFileTreeUnderANewId()
		{
			var folder = new FolderNode { Name = "a", Id = "1", Kind = FileKind.Text, Expanded = true, Watcher = new CyclicOption { IsOn = true } };
			folder.Children.Add(new FileNode { Name = "x.mp4", Kind = FileKind.Video, Parent = folder, SelectionState = Priority.High });
			FolderNode copy = JsonHelper.DeepCopyAndReset(folder);
			Assert.NotEqual("1", copy.Id);
			Assert.True(copy.Expanded && copy.Watcher.IsOn);
			var file = Assert.IsType<FileNode>(copy.Children[0]);
			Assert.Equal(("x.mp4", Priority.High, null), (file.Name, file.SelectionState, file.Parent));
		}
	}
}
