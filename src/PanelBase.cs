using System;

namespace DalraVel
{
	/// <summary>
	/// A panel of an element: once its owner is set, a scroll panel (View) around a strip of cells
	/// (ContentView) laid along the element's orientation; Invalidate sizes the strip to its visible cells.
	/// </summary>
	public abstract class PanelBase : IDataItem, IDisposable
	{
		private ScrollPanel scroll;
		private LinearPanel content;

		public object Owner { get; private set; }
		public HybridViewBase View { get { return scroll; } }
		public HybridViewBase ContentView { get { return content; } }
		public ContainerFrame Container { get; set; }
		public ItemKind2 Kind { get; set; }

		protected void SetOwner(object owner)
		{
			Owner = owner;
			var element = (ElementWrapper)owner;
			scroll = new ScrollPanel(element.Context) { DebugName = "PanelBase.View" };
			content = new LinearPanel(element.Context) { DebugName = "PanelBase.ContentView" };
			content.Orientation = element.Model.Orientation;
			scroll.SetContent(content);
			scroll.SetBounds(element.Model.Bounds);
			element.Item = this;
		}

		public void Invalidate()
		{
			var orientation = ((ElementWrapper)Owner).Model.Orientation;
			content.ArrangeChildren(orientation, scroll.Width, scroll.Height);
		}

		public virtual void UpdateItems()
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing && scroll != null)
			{
				scroll.SetContent(null);
				content.Dispose();
				scroll.Dispose();
			}
		}
	}
}
