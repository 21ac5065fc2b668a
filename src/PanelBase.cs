using System;

namespace DalraVel
{
	/// <summary>
	/// A panel of an element, as a pane: once its owner is set, a scroll panel around a strip of cells
	/// (ContentView) laid along the element's orientation; Invalidate (and arranging it) sizes the strip to its
	/// visible cells.
	/// </summary>
	public class PanelBase : PaneView, IDisposable
	{
		public object Owner { get; private set; }
		public HybridViewBase ContentView { get { return SecondaryValue as HybridViewBase; } }

		protected void SetOwner(object owner)
		{
			Owner = owner;
			var element = (ElementWrapper)owner;
			var scroll = new ScrollPanel(element.Context) { DebugName = "PanelBase.View" };
			var content = new LinearPanel(element.Context) { DebugName = "PanelBase.ContentView" };
			content.Orientation = element.Model.Orientation;
			scroll.SetContent(content);
			PrimaryValue = scroll;
			SecondaryValue = content;
			UpdateLayout();
			element.Item = this;
		}

		public void Invalidate()
		{
			var orientation = ((ElementWrapper)Owner).Model.Orientation;
			((LinearPanel)ContentView).ArrangeChildren(orientation, View.Width, View.Height);
		}

		public virtual void UpdateItems()
		{
		}

		public override void Refresh()
		{
			UpdateItems();
		}

		public override void RecalculateAll()
		{
			Invalidate();
		}

		public override void Rebuild(Size size, bool force)
		{
			UpdateLayout();
			Invalidate();
		}

		public override void UpdateLayout()
		{
			View.SetBounds(((ElementWrapper)Owner).Model.Bounds);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing && PrimaryValue != null)
			{
				((ScrollPanel)View).SetContent(null);
				ContentView.Dispose();
				View.Dispose();
			}
		}
	}
}
