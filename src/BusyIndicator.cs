/*
 * Wraps an indeterminate Android ProgressBar as a spinner whose visibility and tint can be
 * changed. Hiding uses Invisible rather than Gone, so the spinner keeps its layout space.
 */
using Android.Widget;
using Android.Views;
using Android.Graphics;

namespace DalraVel
{
	public class BusyIndicator : HybridViewBase
	{
		#region ::::VAR::::
		private bool disposed;

		public ProgressBar Spinner {
			get {
				return nativeView as ProgressBar;
			}
		}

		public bool IsVisible {
			get {
				return Spinner.Visibility == ViewStates.Visible;
			}
			set {
				Spinner.Visibility = value ? ViewStates.Visible : ViewStates.Invisible;
			}
		}
		#endregion


		#region ::::INIT/DISPOSE::::
		public BusyIndicator (object context)
		{
			// View
			nativeView = new ProgressBar ((Android.Content.Context)context);
			Initialize ((Android.Content.Context)context);
			Spinner.SetBackgroundColor (Color.Transparent);
			Spinner.Indeterminate = true;
		}

		public void SetTint (Brush2 brush)
		{
			// Multiply scales the drawable's existing colours by the brush colour, so white areas
			// take the full tint and dark areas stay dark.
			Spinner.IndeterminateDrawable.SetColorFilter (ViewUtils.ToColor (brush), PorterDuff.Mode.Multiply);
		}
        
		protected override void Dispose (bool disposing)
		{
			if (disposed)
			{
				return;
			}

			disposed = true;
			base.Dispose (disposing);
		}
		#endregion
	}
}
