/*
 * Stacks child views in a vertical LinearLayout, keeping the base class's child bookkeeping and
 * the native layout in step. Children appear in the order they are added, and RemoveChild undoes
 * both sides.
 */
using Android.Widget;
using Android.Graphics;

namespace DalraVel
{
	public class LinearPanel2 : HybridViewBase
	{
		#region ::::VAR::::
		private bool disposed;

		public LinearLayout Layout {
			get {
				return nativeView as LinearLayout;
			}
		}
		#endregion


		#region ::::INIT/DISPOSE::::
		public LinearPanel2 (object context)
		{
			// View
			nativeView = new LinearLayout ((Android.Content.Context)context);
			Initialize ((Android.Content.Context)context);
			Layout.Orientation = Orientation.Vertical;
		}

		public void SetBackground (NamedColor color)
		{
			Layout.SetBackgroundColor (ViewUtils.ToColor (color));
		}

		public void AddChild (HybridViewBase child)
		{
			// Bookkeeping comes first, the native view is added next, and ReorderChildren runs last so
			// the child is already in the layout.
			ValidateName (this, child);
			AddChild (child, this);
			Layout.AddView (child.View);
			child.ReorderChildren ();
		}

		public void RemoveChild (HybridViewBase child)
		{
			base.RemoveChild (child);
			// Base bookkeeping is dropped first, then the native view leaves the layout.
			Layout.RemoveView (child.View);
		}

		protected override void Dispose (bool disposing)
		{
			if (disposed)
			{
				return;
			}
			if (disposing)
			{
				// Children still attached are only reported here; disposal goes on without
				// removing them.
				if (Layout.ChildCount > 0)
				{
					ConsoleLogger.Warning ("grqm.mllp:(ccmn.gbd > 0)");
				}
			}

			disposed = true;
			base.Dispose (disposing);
		}
		#endregion
	}
}
