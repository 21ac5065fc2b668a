/*
 * Builds a chart view whose background frame and image cell are sized from either a data source or
 * a change record, keeping the image's proportions against the shared screen width. The
 * constructors only store their inputs, so Initialize must run afterwards to create the children,
 * pick an orientation and apply colours. SetOrientation, ApplyFill and ApplyCorners update the
 * children, and UpdateViewport derives the final width and height from the stored aspect ratio.
 * Dispose detaches and releases both children once.
 */
using System;
using Android.Views;
using DalraVel;
namespace DalraVel
{
	public class ScaledChartView: ContainerFrame
	{
		private object context;
		private	BorderedFrame background;
		private ImageCell image;
		private DataSource source;
		private ChangeRecord change;
		/// <summary>
		/// Smaller image side divided by the larger one, so it never exceeds 1; it stays 0 until an
		/// image with two nonzero sides is measured.
		/// </summary>
		private double aspectRatio;
		private bool disposed = false;
		/// <summary>
		/// Falls back to 0 without a source, so a view built from a change record tints at the base
		/// level.
		/// </summary>
		private int colorLevel {
			get {
				if ( source != null ) return ((IDirtyState)source).ColorIndex;
				return 0;
			}
		}
		private void UpdateAspectRatio() {
			if ( image != null ) {		
				if ( image.Width != 0 && image.Height != 0 ) {
					aspectRatio = image.Width <= image.Height ? image.Width/image.Height : image.Height/image.Width;
				}
				else {
					aspectRatio = 0;
				}
			}
		}
		public ScaledChartView(object context)
			: base (context) {	
			this.context = context;
		}
		public ScaledChartView(DataSource source, object context)
			: base (context) {
			this.context = context;
			this.source = source;
		}
		public ScaledChartView(ChangeRecord change, object context)
			: base (context) {
			this.context = context;
			this.change = change;
		}
		/// <summary>
		/// Only one branch runs, and a source wins over a change record; with neither, no child is
		/// created and UpdateZOrder has nothing to change.
		/// </summary>
		public void Initialize()	{
			if ( source != null ) {
				Label2 = ((IDirtyState)source).gcmn;
				
				image = new ImageCell (context, source);
				image.ApplySource();
				image.DebugName = "rnrp";
				UpdateAspectRatio();
				
				//Background Rect
				background = new BorderedFrame(context);
				background.DebugName = "rn";
				background.Enabled = false;
				// The background is added first so it lies beneath the image; UpdateZOrder later
				// sets the stacking explicitly.
				AddChild(background);
				AddChild(image);
				
				// A stored nonzero mode is cleared before SetOrientation runs, so its check that
				// the mode is unchanged does not skip storing it and reloading the matching image.
				InputEvent mode = ((IDirtyState)source).Orientation;
				// With no stored mode, kinds 0 and 3 default to mode 1 and every other kind to
				// mode 2.
				if ( mode == 0 ) {
					mode = ((IDirtyState)source).Kind == 0 || ((IDirtyState)source).Kind == (ItemKind2)3 ? (InputEvent)1 : (InputEvent)2;
				}
				else {
					((IDirtyState)source).Orientation = 0;
				}
				SetOrientation(mode);
				
				// When this flag is set, both colours are zeroed instead of taking the shared fill
				// and corner effects.
				if ( ((IDirtyState)source).fdnm == true ) {
					background.SetFillColor(0);
					background.SetStrokeColor(0);
				}
				else {
					ApplyFill(ContentLoaders.fmf, true);
					ApplyCorners(ContentLoaders.hrf, true);		
				}
				
				State = ((IDirtyState)source).State;
				UpdateViewport();
			}
			else if ( change != null ) {
				Label2 = change.Caption;
				
				image = new ImageCell (context, change);
				image.ApplySource();
				image.DebugName = "rnrp";
				UpdateAspectRatio();
				AddChild(image);
				
				UpdateViewport();
			}
			UpdateZOrder();
		}
		/// <summary>
		/// Keeps the image above the background; it is rerun after SetOrientation replaces the
		/// image, because the new cell gets no z-index otherwise.
		/// </summary>
		private void UpdateZOrder() {
			if ( background != null ) background.ZIndex = 2;
			if ( image != null ) image.ZIndex = 3;
		}
		public override void SetOrientation(InputEvent mode) {
			base.SetOrientation(mode);
			
			// Only a source with quality 102 swaps its image per mode; another source only stores
			// the mode. A mode of 0 or an unchanged mode keeps the current image.
			if (source == null || ((IDirtyState)source).Orientation == mode || mode == 0 ) return;
			if (source.Quality != (RenderQuality)102) { ((IDirtyState)source).Orientation = mode; UpdateViewport(); return; }
			
			TempSource temp = new TempSource ();
			temp.Quality = source.Quality;
			// Mode 1 gets one flip value and any other mode the other.
			temp.Flip = mode == (InputEvent)1 ? (FlipMode)71 : (FlipMode)43;
			
			// The old image is detached before its replacement is added, so one image child exists
			// at a time.
			RemoveChild(image);
			image = new ImageCell (context, temp);
			image.ApplySource();
			image.DebugName = "rnrp";
			UpdateAspectRatio();
			
			AddChild(image);
			
			((IDirtyState)source).Orientation = mode;
			
			UpdateZOrder();
			UpdateViewport();
		}
		public override void ApplyFill(Effect effect, bool animated) {
			base.ApplyFill(effect, animated);
			if (background != null) {
				background.SetFillColor(ContentLoaders.Tint(effect.Fill.Color, colorLevel), effect.Opacity);
				int radius = 0;
				background.SetCornerRadius(radius,radius);
			}
		}
		public override void ApplyCorners(Effect effect, bool animated) {
			base.ApplyCorners(effect, animated);
			if (background != null) {
				background.SetStrokeColor(ContentLoaders.Tint(effect.Fill.Color, 0), effect.Opacity);
				// Clamps the scaled weight to between 0 and a fifth of StrokeUnit; with StrokeUnit
				// 10 and a scaled weight of 0.5, the product 5 is cut to 2.
				background.SetStrokeWidth(Math.Max(Math.Min(ContentLoaders.Scale(effect.Weight)*ContentLoaders.StrokeUnit, ContentLoaders.StrokeUnit/5), 0));
			}
		}		
		/// <summary>
		/// Starts from a square of the screen width and shrinks one side by the aspect ratio: mode
		/// 1 narrows the width, while mode 2 or a change of kind 53 lowers the height. With a width
		/// of 300 and a ratio of 0.5, mode 1 gives 150 wide by 300 high.
		/// </summary>
		public override void UpdateViewport() {
			base.UpdateViewport();
		
			int screenWidth = ContentLoaders.bcf;
			double width = screenWidth;
			double height = screenWidth;
			bool sized = false;
			NodeState visibility = (NodeState)1;
			
			if ( source != null && ((IDirtyState)source).Orientation == (InputEvent)1 ) {
				visibility = ((IDirtyState)source).State;
				width *= aspectRatio;
				sized = true;
			}
			else if ( source != null && ((IDirtyState)source).Orientation == (InputEvent)2 ) {
				visibility = ((IDirtyState)source).State;
				height *= aspectRatio;
				sized = true;
			}
			else if ( change != null && change.Change == (ChangeKind)53 ) {
				visibility = change.DisplayState;
				height *= aspectRatio;
				sized = true;
			}
			
			// A view that matches no case logs and keeps its previous size and state.
			if ( !sized ) {
				ConsoleLogger.lbdm("rpqm:rmb:rhln.");
				return;
			}
			
			Height = height;
			Width = width;
			
			if ( background != null ) background.SetBounds(0,0,width,height);
			if ( image != null ) {
				image.SetPosition(0,0);
				image.SetSize(width,height);
			}
			
			State = visibility;
		}
		protected override void Dispose(bool disposing) {
			// The flag turns every Dispose call after the first into a no-op.
			if ( disposed )
				return; 

			if ( disposing ) {
				if ( background != null ) {
					RemoveChild(background);
					background.Dispose();
				}
				if ( image != null ) {
					RemoveChild(image);
					image.Dispose();
				}
			}

			disposed = true;	

			base.Dispose (disposing);
		}
	}
}
