/*
 * Hosts an element model's items in a scroll panel wrapping a linear panel, and the scroll panel
 * is shown in or removed from a container frame. Attach must run first, because it stores the
 * element and fills the primary and secondary slots that every other member reads through typed
 * properties. Recalculate sizes the scroll panel to the visible items along the model's
 * orientation, clamped to the model bounds, and animates from the old size. Rebuild, ApplyMode and
 * RecalculateAll reposition from the model bounds before recalculating. Dispose detaches and
 * releases both panels and clears the slots.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Graphics;

namespace DalraVel
{
    public class SessionBinder : PaneView,IDisposable
    {
        /// <summary>
        /// Set only by Attach; each other member dereferences context.Model, so calling any of them
        /// before Attach fails.
        /// </summary>
        protected ElementWrapper context;

        /// <summary>
        /// Frame, ScrollView and Panel are typed views of the base slots; `as` gives null when a
        /// slot is empty or holds another type.
        /// </summary>
        ContainerFrame Frame {
            get {
                return (ItemValue as ContainerFrame);
            }
        }


        ScrollPanel ScrollView {
            get {
                return (PrimaryValue as ScrollPanel);
            }
        }

        LinearPanel Panel {
            get {
                return (SecondaryValue as LinearPanel);
            }
        }
        public TimeInForce Kind {
            get {
                return context.Model.Kind;
            }
        }
        /// <summary>
        /// The panel must exist before SetContent, and ApplyMode needs both panels in their slots.
        /// </summary>
        public void Attach(ElementWrapper wrapper) {
            context = wrapper;
            PrimaryValue = new ScrollPanel(context.Context);
            ScrollView.DebugName = "nlfm:" + context.Model.Id;
            SecondaryValue = new LinearPanel(context.Context);
            Panel.DebugName = "nnfm";
            ModelBuilder builder = new ModelBuilder(context.Model);
            ScrollView.ZIndex = builder.ZIndex;
            ScrollView.Label = context.Model.Title;
            ScrollView.Label2 = context.Model.Title;
            ScrollView.SetContent(Panel);
            // False skips Recalculate while the new panel may hold no items yet.
            ApplyMode(false);
            SyncSecondary();
        }
        public void SyncSecondary() {
            if (context.Model.HasBackground) {
                Panel.SetBackground(ContentLoaders.GetBackground(context.Model));
            }
        }

        public void Recalculate() {
            // Guards calls before Attach or after Dispose has cleared the slots.
            if (ScrollView == null || Panel == null) return;

            double width = ScrollView.Width, height = ScrollView.Height;
            double oldWidth = 0, oldHeight = 0;
            if (context.Model.Orientation == InputEvent.Horizontal) {
                double totalWidth = 0;
                // Only visible children count, so hidden items take no space along the scroll
                // axis.
                foreach (HybridViewBase child in Panel.Children) {
                    if (child.State == NodeState.Visible) {
                        totalWidth += child.Width;
                    }
                }
                // The width is clamped to the model bounds, which Fixed kind keeps as configured
                // and other kinds recompute in Rebuild. Bound 300 with visible items 120 and 100
                // gives 220; a later total of 400 gives 300.
                if (context.Model.Kind == TimeInForce.Fixed) {
                    if (totalWidth >= context.Model.Bounds.Size.Width) {
                        width = context.Model.Bounds.Size.Width;
                    } else {
                        width = totalWidth;
                    }
                } else {
                    if (totalWidth >= context.Model.Bounds.Size.Width) {
                        width = context.Model.Bounds.Size.Width;
                    } else {
                        width = totalWidth;
                    }
                }
                // The cross axis always gets the fixed panel thickness, whatever the bounds say.
                height = ContentLoaders.PanelThickness;
            } else {
                double totalHeight = 0;
                foreach (HybridViewBase child in Panel.Children) {
                    if (child.State == NodeState.Visible) {
                        totalHeight += child.Height;
                    }
                }
                // Same clamp on the vertical axis: a bound of 500 with visible items 200 and 150
                // gives 350.
                if (context.Model.Kind == TimeInForce.Fixed) {
                    if (totalHeight >= context.Model.Bounds.Size.Height) {
                        height = context.Model.Bounds.Size.Height;
                    } else {
                        height = totalHeight;
                    }
                } else {
                    if (totalHeight >= context.Model.Bounds.Size.Height) {
                        height = context.Model.Bounds.Size.Height;
                    } else {
                        height = totalHeight;
                    }
                }
                width = ContentLoaders.PanelThickness;
            }
            // Children are arranged for the new size, and the current size is then read as the
            // start of the animation. Only the axis along the orientation gets the true flag
            // before SetSize commits the final size.
            Panel.ArrangeChildren(context.Model.Orientation, width, height);
            oldWidth = ScrollView.Width;
            oldHeight = ScrollView.Height;
            ScrollView.AnimateWidth(oldWidth, width, context.Model.Orientation == InputEvent.Horizontal);
            ScrollView.AnimateHeight(oldHeight, height, context.Model.Orientation == InputEvent.Vertical);
            ScrollView.SetSize(width, height);
            ScrollView.ClearState();
        }
        /// <summary>
        /// Places the scroll panel at the full model bounds, then applies the orientation to both
        /// panels and arranges the children in that size. With true, it then shrinks the scroll
        /// panel to its content.
        /// </summary>
        public void ApplyMode(bool recalculate) {
            ApplyBounds();
            Panel.Orientation = context.Model.Orientation;
            ScrollView.OnMessage(context.Model.Orientation);
            Panel.ArrangeChildren(context.Model.Orientation, ScrollView.Width, ScrollView.Height);
            if (recalculate) Recalculate();
        }
        /// <summary>
        /// Resetting to full bounds first makes the animation in Recalculate start from the bounds
        /// size.
        /// </summary>
        public override void RecalculateAll() {
            ApplyBounds();
            Recalculate();
        }
        /// <summary>
        /// Moves to the model location but keeps the current size.
        /// </summary>
        public override void UpdateLayout() {
            ScrollView.ResetBounds(context.Model.Bounds.Location.X, context.Model.Bounds.Location.Y, ScrollView.Width, ScrollView.Height);
        }
        /// <summary>
        /// IndexOf checks make repeated calls neither add the scroll panel twice nor remove an
        /// absent one.
        /// </summary>
        public void SetSelected(bool selected) {
            if (selected) {
                if (Frame.Children.IndexOf(ScrollView) < 0)
                    Frame.AddChild(ScrollView);
                ScrollView.State = NodeState.Visible;
            } else {
                if (Frame.Children.IndexOf(ScrollView) >= 0)
                    Frame.RemoveChild(ScrollView);
            }
        }
        /// <summary>
        /// Reapplies the background and resets visuals on CardView children only; other children
        /// are left as they are.
        /// </summary>
        public override void Refresh() {
            SyncSecondary();
            foreach (HybridViewBase child in Panel.Children) {
                if (child is CardView) {
                    (child as CardView).ResetVisuals();
                }
            }
        }
        /// <summary>
        /// Fixed kind keeps its configured bounds. Other kinds get bounds recomputed from the given
        /// size and the force flag before the move and resize.
        /// </summary>
        public override void Rebuild(Size size, bool force) {
            ItemTools.RefreshAll(Panel);
            if (context.Model.Kind != TimeInForce.Fixed) {
                context.Model.Bounds = ContentLoaders.ComputeBounds(size, context.Model.Kind, force);
            }
            ScrollView.SetPosition(context.Model.Bounds.Location.X, context.Model.Bounds.Location.Y);
            Recalculate();
        }
        /// <summary>
        /// Rebuild, start and stop are each applied to all items in the panel.
        /// </summary>
        public void ResetItems() {
            ItemTools.RebuildAll(Panel);
        }
        public void CommitItems() {
            ItemTools.StartAll(Panel);
        }
        public void ReleaseItems() {
            ItemTools.StopAll(Panel);
        }
        /// <summary>
        /// Scrolls only along the orientation axis. GetValue reads that same axis, so a saved
        /// offset can be restored with this method.
        /// </summary>
        public void SetValue(double offset) {
            if (context.Model.Orientation == InputEvent.Horizontal) {
                ScrollView.ScrollToX(offset);
            } else {
                ScrollView.ScrollToY(offset);
            }
        }
        public double GetValue() {
            double offset = 0;
            if (context.Model.Orientation == InputEvent.Horizontal) {
                offset = ScrollView.GetScrollX();
            } else {
                offset = ScrollView.GetScrollY();
            }
            return offset;
        }
        /// <summary>
        /// Unlike Recalculate, this uses the bounds size as is, without fitting to the content.
        /// </summary>
        void ApplyBounds() {
            ScrollView.SetPosition(context.Model.Bounds.Location.X, context.Model.Bounds.Location.Y);
            ScrollView.SetSize(context.Model.Bounds.Size.Width, context.Model.Bounds.Size.Height);
        }

        private bool disposed = false;
        /// <summary>
        /// Finalization is suppressed because the managed panels have already been released here.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// With disposing true, the content is detached before both panels are disposed. The slots
        /// are then nulled so the typed getters return null and Recalculate returns early. The
        /// finalizer passes false and touches no managed objects.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (!this.disposed) {
                if (disposing) {
                    ScrollView.SetContent(null);
                    Panel.Dispose();
                    ScrollView.Dispose();
                    SecondaryValue = null;
                    PrimaryValue = null;
                }
            }
            disposed = true;
        }
        ~SessionBinder() {
            Dispose(false);
        }
    }
}
