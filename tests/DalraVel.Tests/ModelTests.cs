using System;
using System.Collections.Generic;
using Xunit;

namespace DalraVel.Tests
{
	public class ModelTests
	{
		public ModelTests()
		{
			SessionState.UnitSize = 10;
			SessionState.IsActive = false;
			SessionState.Host = new HostSettings();
			SessionState.Start();
		}

		[Fact]
		public void J3_02_PresetWritesItsPaletteSchemeAndLayers()
		{
			Assert.Equal(35, SessionState.CurrentView.PrimarySeries.Theme.BaseHsv.Hue);
			var preset = new ThemeProfile(Tier.Option3, false);
			preset.ApplyPalette();
			ThemeSnapshot primary = SessionState.CurrentView.PrimarySeries;
			Assert.Equal((188.0, 0.9, 0.2), (primary.Theme.BaseHsv.Hue, primary.Opacity, primary.Scale));
			Assert.Equal(StatusCode.Code15, preset.Scheme.Direction);
			var controller = Assert.IsType<Controller>(preset.Layers[0].Content);
			var actuator = Assert.IsType<Actuator>(preset.Layers[1].Content);
			Assert.True(controller.IsFadeEnabled && controller.IsPreviewing && !controller.CanCommit);
			Assert.Equal((3.0, 0.8, 251.0), (actuator.Threshold, actuator.StartScale, actuator.PreviewFrame.BaseHsv.Hue));
		}

		[Fact]
		public void PresetLayersWaitForACurrentViewAndTheDefaultTierFollowsDarkMode()
		{
			SessionState.CurrentView = null;
			Assert.Null(new ThemeProfile(Tier.Option2, false).Layers);
			SessionState.CurrentView = new SettingsData();
			var layers = new ThemeProfile(Tier.Option10, false).Layers;
			Assert.Equal(new[] { typeof(Controller), typeof(ProfileSettings), typeof(Shape) }, layers.ConvertAll(l => l.Content.GetType()));
			Assert.Equal(0.7, layers[2].Gradient.Position.Height);
			Assert.Equal(StatusCode.Code15, new ThemeProfile(Tier.Default, true).Scheme.Direction);
			Assert.Equal(StatusCode.Code14, new ThemeProfile(Tier.Default, false).Scheme.Direction);
		}

		[Fact]
		public void ElementFactoryMakesTheElementOfEachKind()
		{
			for (var kind = FieldKind.Code1; kind <= FieldKind.Code15; kind++)
			{
				Assert.Equal(kind, SessionState.CreateElement(kind).Kind);
			}
			Assert.Null(SessionState.CreateElement(FieldKind.Default));
			Assert.Throws<ArgumentException>(() => new Shape(FieldKind.Code3));
		}

		[Fact]
		public void J3_03_ControllerRefreshBuildsOptionRowsThatTheLookupsFind()
		{
			var controller = (Controller)SessionState.CreateElement(FieldKind.Code5);
			controller.HighSetpoint = 21;
			controller.Refresh();
			controller.RebuildActiveSides();
			Assert.Equal(new[] { PhaseKind.Default, PhaseKind.Code1, PhaseKind.Code2, PhaseKind.Code3 }, controller.ActiveSides);
			RangeItem queue = controller.FindRangeItem(ContentKind.Queue, ErrorKind.Timeout);
			Assert.Equal((3.0, 120.0, 21.0, PhaseKind.Default), (queue.Minimum, queue.Maximum, queue.Step, queue.Route));
			Assert.Null(controller.FindRangeItem(ContentKind.Queue, ErrorKind.None));
			Assert.IsType<ReadOnlyItem>(controller.FindAnyCommand(ContentKind.Queue));
			Assert.Equal(controller.HeadStop.Weight, controller.FindStyledItem(ContentKind.Text).Weight);
			Assert.Equal(PhaseKind.Code3, Assert.IsType<LabelItemBase>(controller.FindIntegerCommand(ContentKind.Delta)).Route);
			Assert.Equal(DalraVel.Kind.Option3, Assert.IsType<SimpleOption>(controller.FindCommand(ResultCode.Code85)).Policy);
			Assert.Null(controller.FindCommand(ResultCode.Code102));
		}

		[Fact]
		public void ElementRowsFollowTheHostAndTheirOwnSettings()
		{
			var actuator = new Actuator { Threshold = 8 };
			actuator.Refresh();
			Assert.Equal((2.0, 32.0), (actuator.FindRangeItem(ContentKind.Overdue).Minimum, actuator.FindRangeItem(ContentKind.Overdue).Maximum));
			Assert.NotNull(actuator.FindRangeItem(ContentKind.OwnerW));
			SessionState.Host.SupportsLimit = false;
			actuator = new Actuator();
			actuator.Refresh();
			Assert.Null(actuator.FindRangeItem(ContentKind.OwnerW));
			var rules = new RuleSet();
			rules.Refresh();
			Assert.Equal((8.0, 100.0, 8.0), (rules.FindRangeItem(ContentKind.Overdue).Minimum, rules.FindRangeItem(ContentKind.Overdue).Maximum, rules.FindRangeItem(ContentKind.Overdue).Step));
			var scale = new ScaleRule();
			scale.TailStop.Spread = 0.25;
			scale.Refresh();
			Assert.Equal(0.25, scale.FindStyledItem(ContentKind.Number).Spread);
			var shape = new Shape(FieldKind.Code2);
			shape.Refresh();
			Assert.Null(shape.FindRangeItem(ContentKind.Value));
			Assert.NotNull(shape.FindStyledItem(ContentKind.Locked));
		}

		[Fact]
		public void ElementCommandsSwitchTheirStates()
		{
			var controller = new Controller();
			controller.ToggleHeating();
			Assert.Equal((ColorKind.Blue, RegionKind.Header, true), (controller.PhaseMode, controller.State, controller.IsDirty));
			controller.ToggleCooling();
			Assert.Equal((false, ColorKind.Alpha), (controller.HeatingEnabled, controller.PhaseMode));
			controller.CycleState();
			Assert.Equal((RegionKind.Body, false, false, false), (controller.State, controller.CoolingEnabled, controller.HeatingEnabled, controller.IsDirty));
			controller.CycleState();
			Assert.Equal((ColorKind.Alpha, true), (controller.PhaseMode, controller.CoolingEnabled));
			var actuator = new Actuator();
			actuator.AdvanceCycle();
			actuator.AdvanceCycle();
			actuator.AdvanceCycle();
			Assert.Equal(LevelKind.Default, actuator.Cycle);
			SessionState.Host.SupportsExtendedCycle = true;
			actuator.Cycle = LevelKind.Code1;
			actuator.AdvanceCycle();
			Assert.Equal(LevelKind.Code3, actuator.Cycle);
			actuator.ToggleValve();
			Assert.Equal(CategoryKind.Code35, actuator.ValveDemand);
		}

		[Fact]
		public void InsetsTakeAUnitOnEachConstrainedSideOnlyWhileHidden()
		{
			var settings = new ProfileSettings();
			settings.Frame.Selected = new LayoutFrame(0, 0, 200, 100);
			settings.Refresh();
			settings.RebuildActiveSides();
			settings.ToggleVisibility();
			Assert.Equal((10.0, 0.0, 190.0, 90.0), (settings.Insets.MinX, settings.Insets.MinY, settings.Insets.MaxX, settings.Insets.MaxY));
			LayoutFrame bounds = settings.Insets.ToBounds;
			Assert.Equal((10.0, 0.0, 190.0, 90.0), (bounds.Position.Width, bounds.Position.Height, bounds.Size.X, bounds.Size.Y));
			settings.ToggleVisibility();
			Assert.Equal((0.0, 200.0), (settings.Insets.MinX, settings.Insets.MaxX));
			settings.ToggleOrientation();
			Assert.Equal(FlagKind.Code1, settings.Orientation);
		}

		class Clamped : BlankShape
		{
			public void Clamp() { ClampToBounds(); }
		}

		[Fact]
		public void ClampKeepsTheSelectionInsideItsBounds()
		{
			var element = new Clamped();
			element.Frame.Selected = new LayoutFrame(-5, 80, 50, 40);
			element.Frame.Current = new Coordinates(100, 100);
			element.Clamp();
			Assert.Equal((0.0, 80.0, 50.0, 20.0), (element.Frame.Selected.Position.Width, element.Frame.Selected.Position.Height, element.Frame.Selected.Size.X, element.Frame.Selected.Size.Y));
		}

		static Shape VideoShape()
		{
			var shape = (Shape)SessionState.CreateElement(FieldKind.Code1);
			shape.Frame.Selected = new LayoutFrame(0, 0, 200, 100);
			shape.Frame.Current = new Coordinates(400, 300);
			return shape;
		}

		[Fact]
		public void J3_04_ShapeFitsItsFrameToTheMediaAspect()
		{
			Shape shape = VideoShape();
			shape.targetSize = new Coordinates(4, 3);
			Coordinates fitted = shape.GetFittedSize();
			Assert.Equal((133.33, 100.0), (Math.Round(fitted.X, 2), fitted.Y));
			Assert.Equal(200, shape.Frame.Selected.Size.X);
			var cell = new LayoutOptions { Mode = SyncKind.Running, Rect = new LayoutFrame(190, 0, 10, 10) };
			shape.Cells.Add(cell);
			shape.ScaleToFit();
			Assert.Equal((133.33, 123.33), (Math.Round(shape.Frame.Selected.Size.X, 2), Math.Round(cell.Rect.Position.Width, 2)));
			Assert.Same(shape.Frame.Selected, shape.CurrentFrame.Selected);
			shape.targetSize = new Coordinates(120, 90);
			shape.Frame.Selected.Position.Width = 350;
			shape.ResizeTo();
			Assert.Equal((280.0, 120.0, 90.0), (shape.Frame.Selected.Position.Width, shape.Frame.Selected.Size.X, shape.Frame.Selected.Size.Y));
			Assert.Equal((110.0, 0.0), (cell.Rect.Position.Width, cell.Rect.Position.Height));
		}

		[Fact]
		public void ShapeRoutesSubtitleRequestsToTheTrackFilterAndKeepsItsLevel()
		{
			Shape shape = VideoShape();
			var track = new SubtitleTrack("subs/movie.srt", "subs");
			var group = new RadioGroup { Options = new List<RadioOption> { new RadioOption(0, "low"), new RadioOption(1, "mid"), new RadioOption(2, "high") } };
			shape.CurrentItem = new TextHolder("movie.mp4", null) { Detail = new SubtitleFile { Tracks = new List<SubtitleTrack> { track } }, Summary = group };
			var request = new SymbolNode { Key = shape.Id, Target = new SimpleOption { Status = ResultCode.Code163, Label = track.Id } };
			shape.ApplyState(request);
			Assert.Equal(track.Id, track.FindFilter(Option.Option2).GetSnapshot().Target.Label);
			Assert.Null(track.FindFilter(Option.Option1).GetSnapshot());
			Assert.Null(shape.AppliedState);
			var other = new SymbolNode { Key = shape.Id, Target = new SimpleOption { Status = ResultCode.Code1 } };
			shape.ApplyState(other);
			Assert.Same(other, shape.AppliedState);
			shape.SetLevel(2);
			Assert.Equal(2, shape.GetLevel());
			Assert.Equal(-1, new Shape(FieldKind.Code2) { CurrentItem = shape.CurrentItem }.GetLevel());
			shape.CurrentItem.IsDeleted = true;
			Assert.Null(shape.TextStyle);
		}
	}
}
