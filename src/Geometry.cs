using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// The geometry of an axis pane: its frame (bounds and orientation; Update counts its layouts), its axis
	/// (orientation and bounds, whose length Reset restores), whether it is inverted, its label and the picture
	/// of its display area.
	/// </summary>
	public class Geometry
	{
		public class FrameSpec
		{
			public Bounds Bounds = new Bounds();
			public int Updates;

			public void Update()
			{
				Updates++;
			}
		}

		public class AxisSpec
		{
			public InputEvent Orientation = InputEvent.Horizontal;
			public Bounds Bounds = new Bounds();
		}

		public FrameSpec Frame = new FrameSpec();
		public AxisSpec Axis = new AxisSpec();
		public bool IsInverted;
		public string Label;
		public string Content = ContentLoaders.GetDefaultIcon();
		public Size DefaultLength = new Size(200, 200);
		public int Depth = 5;

		public void Reset()
		{
			Axis.Bounds.Size = DefaultLength.Clone();
		}

		// ExportTest: a geometry's uid, its model (the region and viewport), its media (a picture), the layer it
		// is drawn on, and the corner resources of a sample chart.
		public string Uid;
		public ItemModel Model = new ItemModel();
		public string Media;
		public int LayerId;
		public List<ResourceSource> Resources = new List<ResourceSource>();
	}
}
