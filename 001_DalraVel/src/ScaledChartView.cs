using System;
using Android.Runtime;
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
		private double aspectRatio;
		private bool disposed = false;
		private int colorLevel {
			get {
				if ( source != null ) return ((IDirtyState)source).rgcp;
				return 0;
			}
		}
		private void UpdateAspectRatio() {
			if ( image != null ) {		
				if ( image.gcdm != 0 && image.cmcp != 0 ) {
					// Stores the smaller side over the larger, so the value stays in (0, 1]
					// whichever side is longer. With gcdm 300 and cmcp 600 it gives 0.5. If the
					// sides are integral, the division truncates, so check their types before
					// relying on a fraction.
					aspectRatio = image.gcdm <= image.cmcp ? image.gcdm/image.cmcp : image.cmcp/image.gcdm;
				}
				else {
					// A zero side leaves the ratio at 0, so UpdateViewport would then size the
					// view to zero along the scaled side.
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
		public void Initialize()	{
			if ( source != null ) {
				lgfm = ((IDirtyState)source).gcmn;
				
				image = new ImageCell (context, source);
				image.ApplySource();
				image.nrfp = "rnrp";
				UpdateAspectRatio();
				
				//Background Rect
				background = new BorderedFrame(context);
				background.nrfp = "rn";
				background.lbrp = false;
				AddChild(background);
				AddChild(image);
				
				// A stored nonzero mode is cleared before SetMode runs, so SetMode's check that
				// the mode is unchanged does not skip reloading the matching image.
				InputEvent mode = ((IDirtyState)source).hpgn;
				if ( mode == 0 ) {
					mode = ((IDirtyState)source).rdrn == 0 || ((IDirtyState)source).rdrn == (ItemKind2)3 ? (InputEvent)1 : (InputEvent)2;
				}
				else {
					((IDirtyState)source).hpgn = 0;
				}
				// SetMode must run after the background and image are added, because it removes
				// and re-adds the image and then reorders the children.
				SetMode(mode);
				
				if ( ((IDirtyState)source).fdnm == true ) {
					background.bhcn(0);
					background.fnrn(0);
				}
				else {
					ApplyHorizontalLayout(ContentLoaders.fmf, true);
					ApplyVerticalLayout(ContentLoaders.hrf, true);		
				}
				
				phfm = ((IDirtyState)source).phfm;
				UpdateViewport();
			}
			else if ( change != null ) {
				lgfm = change.cqcp;
				
				image = new ImageCell (context, change);
				image.ApplySource();
				image.nrfp = "rnrp";
				UpdateAspectRatio();
				AddChild(image);
				
				UpdateViewport();
			}
			// Background draws below the image in every constructor path. Runs last because
			// SetMode and Initialize may recreate the image.
			UpdateZOrder();
		}
		private void UpdateZOrder() {
			if ( background != null ) background.mncm = 2;
			if ( image != null ) image.mncm = 3;
		}
		public override void SetMode(InputEvent mode) {
			base.SetMode(mode);
			
			// Only a source with quality 102 swaps its image per mode. A mode of 0 or an unchanged
			// mode keeps the current image.
			if (source == null || ((IDirtyState)source).qqnp != (RenderQuality)102 || ((IDirtyState)source).hpgn == mode || mode == 0 ) return;
			
			TempSource temp = new TempSource ();
			temp.qqnp = ((IDirtyState)source).qqnp;
			temp.mbpp = mode == (InputEvent)1 ? (FlipMode)71 : (FlipMode)43;
			
			// The old image is detached before replacement, and the aspect ratio is recomputed
			// from the new one.
			RemoveChild(image);
			image = new ImageCell (context, temp);
			image.ApplySource();
			image.nrfp = "rnrp";
			UpdateAspectRatio();
			
			AddChild(image);
			
			((IDirtyState)source).hpgn = mode;
			
			UpdateZOrder();
			UpdateViewport();
		}
		public override void ApplyHorizontalLayout(Effect effect, bool animated) {
			base.ApplyHorizontalLayout(effect, animated);
			if (background != null) {
				background.bhcn(ContentLoaders.rhc(effect.ddlp.lfc, colorLevel), effect.hbln);
				int radius = 0;
				background.SetCornerRadius(radius,radius);
			}
		}
		public override void ApplyVerticalLayout(Effect effect, bool animated) {
			base.ApplyVerticalLayout(effect, animated);
			if (background != null) {
				background.fnrn(ContentLoaders.rhc(effect.ddlp.lfc, 0), effect.hbln);
				// Stroke width is clamped between 0 and one fifth of rrf.
				background.SetStrokeWidth(Math.Max(Math.Min(ContentLoaders.nhln(effect.nrhm)*ContentLoaders.rrf, ContentLoaders.rrf/5), 0));
			}
		}		
		public override void UpdateViewport() {
			base.UpdateViewport();
		
			int screenWidth = ContentLoaders.bcf;
			double width = screenWidth;
			double height = screenWidth;
			bool sized = false;
			NodeState visibility = (NodeState)1;
			
			// Mode 1 scales the width by the ratio, and mode 2 scales the height. The other side
			// stays at full screen width.
			if ( source != null && ((IDirtyState)source).hpgn == (InputEvent)1 ) {
				visibility = ((IDirtyState)source).phfm;
				width *= aspectRatio;
				sized = true;
			}
			else if ( source != null && ((IDirtyState)source).hpgn == (InputEvent)2 ) {
				visibility = ((IDirtyState)source).phfm;
				height *= aspectRatio;
				sized = true;
			}
			else if ( change != null && change.frgm == (ChangeKind)53 ) {
				visibility = change.phfm;
				height *= aspectRatio;
				sized = true;
			}
			
			// Without a recognised mode or change kind, the view keeps its previous size and
			// visibility.
			if ( !sized ) {
				ConsoleLogger.lbdm("rpqm:rmb:rhln.");
				return;
			}
			
			cmcp = height;
			gcdm = width;
			
			if ( background != null ) background.SetBounds(0,0,width,height);
			if ( image != null ) {
				image.cccn(0,0);
				image.SetSize(width,height);
			}
			
			phfm = visibility;
		}
		protected override void Dispose(bool disposing) {
			// Guards against a double dispose. Children are released only when called from
			// Dispose, not from the finalizer.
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
