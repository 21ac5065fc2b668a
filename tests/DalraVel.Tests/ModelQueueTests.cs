using System;
using System.Collections.Generic;
using Xunit;

namespace DalraVel.Tests
{
	public class ModelQueueTests
	{
		public ModelQueueTests()
		{
			SessionState.IsBusy = false;
			SessionState.Host = new HostSettings();
			SessionState.Start();
		}

		static List<TimestampedRecord> Stored(params int[] numbers)
		{
			return new List<int>(numbers).ConvertAll(n => new TimestampedRecord { Revision = n, Modified = new DateTime(2020, 1, n) });
		}

		[Fact]
		public void J3_06_QueueKeepsNineteenSetsWithOneActive()
		{
			var queue = new QueueState();
			queue.UpdateItems(Stored(3, 7));
			Assert.Equal((19, 2, 0), (queue.Items.Count, queue.ActiveCount, queue.ActiveNumber));
			Assert.Equal(new[] { 3, 7 }, queue.Items.GetRange(0, 2).ConvertAll(i => i.Revision));
			queue.SelectNumber(3);
			Assert.Equal((3, 3), (queue.ActiveNumber, queue.Items[0].Revision));
			queue.UpdateItems(Stored(7));
			Assert.Equal((3, 2, CategoryKind.Code10), (queue.ActiveNumber, queue.ActiveCount, queue.Items.Find(i => i.Revision == 5).Status));
			queue.DeactivateCurrent();
			Assert.Equal((0, SessionState.MinDate), (queue.ActiveNumber, queue.Items.Find(i => i.Revision == 3).Modified));
			queue.TogglePrimary();
			queue.SetPosition(12.5);
			Assert.Equal((true, true, 12.5), (queue.IsPrimaryActive, SessionState.CurrentView.IsPrimary, SessionState.CurrentView.PrimaryPosition));
			queue.CycleSelection();
			Assert.Equal((false, 0.0), (queue.IsPrimaryActive, queue.GetPosition()));
			queue.CycleSelection();
			Assert.True(queue.IsPrimaryActive && queue.IsSecondaryActive);
		}

		[Fact]
		public void BusyQueueCollapsesToOneActiveSet()
		{
			var queue = new QueueState();
			queue.UpdateItems(Stored(3, 7));
			SessionState.IsBusy = true;
			queue.UpdateItems(Stored(9));
			Assert.Equal((1, 1, new DateTime(2020, 1, 9)), (queue.Items.Count, queue.ActiveNumber, queue.Items[0].Modified));
			queue.CurrentMode = StatusCode.Code40;
			Assert.Equal(StatusCode.Code6, queue.CurrentMode);
		}

		[Fact]
		public void J3_08_ProfilesSortPinnedFirstAndTakeTheHostsDefault()
		{
			SessionState.Host.ProfilePrefixes = new List<string> { "none", "ZEN" };
			ProfileManager.Profiles = new List<Profile>
			{
				new Profile { Name = "alpha", Key = "1" }, new Profile { Name = "zen one", Key = "3" }, new Profile { Name = "pin", Key = "0", Pinned = true }
			};
			Assert.Equal(new[] { "pin", "zen one", "alpha" }, ProfileManager.Profiles.ConvertAll(p => p.Name));
			Profile chosen = ProfileManager.DefaultProfile;
			Assert.Equal("zen one", chosen.Name);
			Assert.NotSame(ProfileManager.Profiles[1], chosen);
			Assert.Equal(("zen one", "alpha"), (ProfileManager.GetProfileAt(7).Name, ProfileManager.GetProfileAt(2).Name));
			Assert.Equal((2, -1, 3), (ProfileManager.IndexOfProfile(new Profile { Key = "1" }), ProfileManager.IndexOfProfile(new Profile { Key = "9" }), ProfileManager.ProfileCount));
			SessionState.Host.ProfilePrefixes = new List<string>();
			ProfileManager.Profiles = new List<Profile> { new Profile { Name = "b", Key = "1" }, new Profile { Name = "a", Key = "2" } };
			Assert.Equal("a", ProfileManager.DefaultProfile.Name);
			ProfileManager.Profiles = new List<Profile>();
			Assert.Equal("", ProfileManager.DefaultProfile.Name);
		}
	}
}
