/*
 * Wraps an Android LinearLayout as a HybridViewBase panel, keeping the base class's child list and
 * the native layout's views in step. Each add, insert or remove first updates the base tree and
 * then the LinearLayout at the same position, so the two orders must stay identical for
 * index-based calls to reach the same child. ArrangeChildren resizes the panel to fit its visible
 * children along one axis.
 */
using Android.Widget;
using DalraVel;

namespace DalraVel
{
	/// <summary>
	/// UIPanel
	/// </summary>
	public class LinearPanel : HybridViewBase
	{
		bool disposed = false;
		
		public LinearLayout Container {
			get { return nativeView as LinearLayout; }
		}

		public LinearPanel (object context) : base ()
		{
			nativeView = new LinearLayout ((global::Android.Content.Context)context);
			Initialize ((global::Android.Content.Context)context);
		}

		/// <summary>
		/// Moving is a removal followed by an insertion, so index counts positions after the child
		/// has been taken out.
		/// </summary>
		public void MoveChild (HybridViewBase child, int index)
		{
			RemoveChild (child);
			InsertChildAt (index, child);
		}

		public void AddChild (HybridViewBase child)
		{
			ValidateName (this, child);
			AddChild (child, this);

			Container.AddView (child.View);

			child.ReorderChildren ();

		}

		public void RemoveChild (HybridViewBase child)
		{
			base.RemoveChild (child);
			Container.RemoveView (child.View);
		}

		public void InsertChildAt (int index, HybridViewBase child)
		{
			ValidateName (this, child);
			InsertChild (index, child, this);

			Container.AddView (child.View, index);

			child.ReorderChildren ();
		}

		public void RemoveChildAt (int index)
		{
			base.RemoveChildAt (index);
			Container.RemoveViewAt (index);
		}

		public void ClearChildren ()
		{
			// Removes from the front until the native layout is empty; each pass also drops the
			// base-tree entry at index 0.
			while (Container.ChildCount > 0) {
				RemoveChildAt (0);
			}
		}

		public void SetBackground (Brush2 brush)
		{
			Container.SetBackgroundColor (ViewUtils.ToColor (brush));
		}

		public void SetBackground (NamedColor color)
		{
			Container.SetBackgroundColor (ViewUtils.ToColor (color));
		}


		public InputEvent Orientation {
			get { return ViewUtils.ToOrientationKind (Container.Orientation); }
			set { Container.Orientation = ViewUtils.ToAndroidOrientation (value); }
		}

		public void ArrangeChildren (InputEvent orientation, double width, double height)
		{
			double num, size;
			HybridViewBase child;
			int n;

			// Horizontal: width becomes the sum of visible children's widths and height stays as
			// given, e.g. visible widths 40 and 60 give 100. Otherwise the visible heights are
			// summed and the width is kept.
			if (orientation == InputEvent.Horizontal) {
				num = 0;
				for (n = 0; n < Children.Count; n++) {
					child = Children [n];
					if (child.State == NodeState.Visible) {
						num += child.Width;
					}
				}
				SetSize (num, height);
			} else {
				size = 0;
				for (n = 0; n < Children.Count; n++) {
					child = Children [n];
					if (child.State == NodeState.Visible) {
						size += child.Height;
					}
				}
				SetSize (width, size);
			}
		}


		protected override void Dispose (bool disposing)
		{
			if (disposed)
				return;

			if (disposing) {
				if (Container.ChildCount > 0) {
					// Only logs when children are still attached; they are not removed here.
					ConsoleLogger.Log ("cqpm.mllp:(ccmn.gbd > 0)");
				}
			}

			disposed = true;

			// Call base class implementation.
			base.Dispose (disposing);
		}

	}
}
