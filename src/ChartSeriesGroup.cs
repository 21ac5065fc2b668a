using System;
using System.Collections.Generic;
using Android.Widget;

namespace DalraVel
{
	/// <summary>
	/// A dial of three values (primary, secondary, tertiary) over a round face. Dragging it turns it: a pixel
	/// to the right or down is a degree, the angle stays within 0 to 360 and the value is its share of the
	/// model's range. Touching it starts a drag and lifting the finger ends it; a double tap inverts it and
	/// commits; a long press starts a press. Each event carries the model's mode and the value.
	/// </summary>
	public class ChartSeriesGroup : HybridViewBase
	{
		public double PrimaryValue { get; set; }
		public double SecondaryValue { get; set; }
		public double TertiaryValue { get; set; }
		public bool IsInverted { get; set; }
		public object Model { get; set; }
		public double Value { get; set; }
		public double Angle { get; set; }

		public event EventHandler<ChangedEventArgs> ValueChanged, DragStarted, DragEnded, Committed, PressStarted, PressEnded, HoverChanged;

		private readonly object context;
		private BorderedFrame face;

		public ChartSeriesGroup(ActionNode model, object context)
		{
			this.context = context;
			Model = model;
			nativeView = new FrameLayout((Android.Content.Context)context);
			Initialize((Android.Content.Context)context);
		}

		private ModelData Data
		{
			get { return (ModelData)Model; }
		}

		public void BuildSeries()
		{
			double size = ContentLoaders.bcf;
			SetSize(size, size);
			face = new BorderedFrame(context) { DebugName = "face" };
			face.SetBounds(0, 0, size, size);
			face.SetCornerRadius(size / 2, size / 2);
			face.Enabled = false;
			((FrameLayout)nativeView).AddView(face.View);
			ResetColors();
			UpdateAll(new List<CommandKind> { CommandKind.Down, CommandKind.Drag, CommandKind.Up, CommandKind.DoubleTap, CommandKind.LongPress });
			PointerDown += (s, e) => Raise(DragStarted);
			Dragged += OnDragged;
			GestureEnded += (s, e) => Raise(DragEnded);
			DoubleTapped += (s, e) => { IsInverted = !IsInverted; Raise(Committed); };
			LongPressed += (s, e) => Raise(PressStarted);
		}

		public void ApplySetup(SetupInfo setup)
		{
			IsInverted = setup.Mode == ButtonState.Normal;
			PrimaryValue = setup.Parameters.Start;
			SecondaryValue = setup.Parameters.Minimum * 100;
			TertiaryValue = setup.Parameters.Maximum * 100;
		}

		public void SetHandleValue(double angle)
		{
			Angle = angle;
		}

		public void SetFrameValue(double value)
		{
			Value = value;
		}

		public void ResetColors()
		{
			face.SetFillColor(ContentLoaders.Tint(ContentLoaders.fmf.Fill.Color, Data.ColorIndex), ContentLoaders.fmf.Opacity);
			face.SetStrokeColor(ContentLoaders.Tint(ContentLoaders.hrf.Fill.Color), ContentLoaders.hrf.Opacity);
		}

		private void OnDragged(object sender, DragEventArgs e)
		{
			Angle = Math.Max(0, Math.Min(360, Angle + e.DeltaX + e.DeltaY));
			Value = Data.Minimum + (Data.Maximum - Data.Minimum) * Angle / 360;
			Raise(ValueChanged);
		}

		private void Raise(EventHandler<ChangedEventArgs> handler)
		{
			if (handler != null)
				handler(this, new ChangedEventArgs { Kind = Data.Mode, Mode = Data.Mode, Value = Value });
		}

		// ChartOrderManager: the root value of an effect is its opacity.
		public void SetRootValue(double opacity)
		{
			Speed = opacity;
		}
	}
}
