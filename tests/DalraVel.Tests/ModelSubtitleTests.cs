using System.Collections.Generic;
using Xunit;

namespace DalraVel.Tests
{
	public class ModelSubtitleTests
	{
		const string Srt = "1\r\n00:00:01,000 --> 00:00:02,500\r\n<i>Hello</i>\r\n\r\n2\r\n00:00:02,600 --> 00:00:02,700\r\n<b></b>\r\n\r\n"
			+ "3\n00:00:03,000 --> 00:00:04,000\nAre you\n{u}sure?{/u}\n\n";

		static SubtitleTrack Track()
		{
			var track = new SubtitleTrack("subs/movie.srt", "subs");
			track.LoadCues(Srt);
			return track;
		}

		[Fact]
		public void J3_05_TrackReportsTheCueShownAtEachPosition()
		{
			SubtitleTrack first = Track(), second = Track();
			first.IsPrimaryEnabled = true;
			var file = new SubtitleFile("subs/movie.srt", null) { Tracks = new List<SubtitleTrack> { first, second } };
			List<NamedEntry> updates = file.GetCueUpdates(1500);
			Assert.Equal((first.Id, 0, "Hello"), (updates[0].Text, updates[0].Kind.Index, updates[0].Kind.Text));
			Assert.Single(updates);
			Assert.Empty(file.GetCueUpdates(2000));
			Assert.Same(second, file.FindTrack(second.ModeKey));
			second.Mode = Option.Option1;
			first.Mode = Option.Option2;
			file.DisableOtherTracks(first.Id);
			Assert.Equal((Option.Option2, Option.Default), (first.Mode, second.Mode));
			Assert.Equal("Are you\nsure?", first.GetAdjacentCue(0, ColorKind.Alpha).Text);
		}

		[Fact]
		public void SrtBlocksBecomeContiguousCuesWithoutTags()
		{
			SubtitleTrack track = Track();
			Assert.True(track.IsLoaded);
			Assert.Equal(2, track.Cues.Count);
			Assert.Equal((-1, 0, 1, 1), (track.Cues[0].PreviousIndex, track.Cues[0].Index, track.Cues[0].NextIndex, track.Cues[0].SequenceNumber));
			Assert.Equal((3, 1, -1, 4000.0), (track.Cues[1].SequenceNumber, track.Cues[1].Index, track.Cues[1].NextIndex, track.Cues[1].EndTime.TotalMilliseconds));
			Assert.Null(track.GetAdjacentCue(1, ColorKind.Alpha));
			Assert.Equal(0, track.GetAdjacentCue(1, ColorKind.Blue).Index);
			track.DelayMilliseconds = 500;
			Assert.Equal(1, track.FindCueAt(2600).Index);
		}

		[Fact]
		public void CueUpdateComesOnlyWhenTheShownCueChanges()
		{
			SubtitleTrack track = Track();
			Assert.Equal(0, track.GetCueUpdate(1000).Kind.Index);
			Assert.Null(track.GetCueUpdate(2500));
			SubtitleCue gap = track.GetCueUpdate(2800).Kind;
			Assert.Equal((-1, 0, 1), (gap.Index, gap.PreviousIndex, gap.NextIndex));
			Assert.Null(track.GetCueUpdate(2900));
			Assert.Equal(0, track.GetCueUpdate(1200).Kind.Index);
			Assert.Equal(1, track.GetCueUpdate(3000).Kind.Index);
		}

		[Fact]
		public void CuesAreFreedOnlyWhenBothDisplaysAreOff()
		{
			SubtitleTrack track = Track();
			track.TogglePrimaryEnabled();
			track.ToggleSecondaryEnabled();
			track.TogglePrimaryEnabled();
			Assert.True(track.IsLoaded);
			Assert.True(track.IsModeEnabled(track.Id + ":Option2"));
			track.ToggleSecondaryEnabled();
			Assert.False(track.IsLoaded);
			Assert.Empty(track.Cues);
		}

		[Fact]
		public void FilterSelectsOnePairOfItemsAtATime()
		{
			GameState filter = Track().FindFilter("Option1");
			Assert.Equal(Sequence.Option9, filter.Combination);
			filter.ToggleItem(SyncKind.Idle);
			Assert.Equal((Sequence.Option3, DirectionKind.None, ScaleKind.Large, LevelKind.Code2), (filter.Combination, filter.Category, filter.PanelKind, filter.PhaseFromCombination));
			Assert.False(filter.HasItem(SyncKind.Paused));
			filter.ToggleItem(SyncKind.Running);
			Assert.Equal((Sequence.Option1, LevelKind.Default), (filter.Combination, filter.PhaseFromCombination));
			filter.ToggleItem(SyncKind.Failure);
			Assert.False(filter.HasItem(SyncKind.Idle));
			Assert.Equal((Sequence.Option5, DirectionKind.Right, ScaleKind.Small), (filter.Combination, filter.Category, filter.PanelKind));
			filter.CycleMode();
			Assert.Equal((true, FlagKind.Default, false), (filter.HasPremium, filter.PremiumKind, filter.HasSpecial));
		}
	}
}
