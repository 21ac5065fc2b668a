using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using System;
using Android.Graphics.Drawables;
using Android.Graphics;
using System.Text;

namespace DalraVel
{
    /// <summary>
    /// Plain frame that keeps the tracked child list and the layout's view order in step.
    /// </summary>
    public class ContainerFrame : HybridViewBase
    {
        /// <summary>	True if object has been disposed. </summary>

        private bool disposed = false;

        /// <summary>	Gets the frame layout. </summary>
        ///
        /// <value>	The frame layout. </value>

        public FrameLayout Container
        {
            get
            {
                return nativeView as FrameLayout;
            }
        }

        /// <summary>	Constructor. </summary>
        ///
        /// <param name="context">	The context. </param>

        public ContainerFrame(object context)
        {
            nativeView = new FrameLayout((Android.Content.Context)context);
            Initialize((Android.Content.Context)context);
        }

        /// <summary>
        /// The setter does nothing, so assigning Hidden has no visible effect.
        /// </summary>
        public bool Hidden
        {
            set
            {
            }
        }

        /// <summary>	Appends a child. </summary>
        ///
        /// <param name="child">	The child. </param>

        public void AddChild(HybridViewBase child)
        {
            ValidateName(this, child);
            AddChild(child, this);
            // Appends to the end, so the newest child is drawn on top.
            Container.AddView(child.View);
            // Called only after the view is attached to the layout.
            child.ReorderChildren();
        }

        /// <summary>	Removes the given child. </summary>
        ///
        /// <param name="child">	The child. </param>

        public void RemoveChild(HybridViewBase child)
        {
            // Removes from the tracked list first, then from the layout, so both stay matched.
            base.RemoveChild(child);
            Container.RemoveView(child.View);
        }

        /// <summary>	Inserts a child. </summary>
        ///
        /// <param name="index">	The index. </param>
        /// <param name="child"> 	The child. </param>

        public void InsertChild(int index, HybridViewBase child)
        {
            InsertChild(index, child, this);
            // The same index is used for the list and the layout, so it must be valid for both and
            // their orders must match.
            Container.AddView(child.View, index);
            child.ReorderChildren();
        }

        /// <summary>	Sets background color. </summary>
        ///
        /// <param name="brush">	The brush. </param>

        public void SetBackgroundColor3(Brush2 brush)
        {
            Container.SetBackgroundColor(global::DalraVel.ViewUtils.ToColor(brush));
        }

        /// <summary>	Sets background color. </summary>
        ///
        /// <param name="brush">	The brush. </param>
        /// <param name="opacity">	  The opacity. </param>

        public void SetBackgroundColor2(Brush2 brush, double opacity)
        {
            // The opacity is passed on with the brush to build the final colour.
            Container.SetBackgroundColor(global::DalraVel.ViewUtils.ToColor(brush, opacity));
        }

        /// <summary>	Sets background color. </summary>
        ///
        /// <param name="color">	The color. </param>

        public void SetBackgroundColor4(NamedColor color)
        {
            Container.SetBackgroundColor(global::DalraVel.ViewUtils.ToColor(color));
        }

        /// <summary>	Releases resources. </summary>
        /// <param name="disposing">	true if disposing. </param>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // Children still attached at disposal are logged by count and DebugName to help trace
                // views left behind.
                if (Children.Count > 0)
                {
                    StringBuilder r = new StringBuilder();
                    foreach (var f in Children)
                        r.AppendFormat("{0} ", f.DebugName);

                    ConsoleLogger.lbdm(String.Format("chqm^{0}.mllp:(ccmn.rbd.ghnp > 0) ({1}:{2}).", DebugName, Children.Count, r));
                }
            }

            disposed = true;
            base.Dispose(disposing);
        }
    }
}
