using System;

namespace DalraVel
{
	/// <summary>
	/// A font shown on the test host: an element in a bordered frame at the font's region, let go with it.
	/// </summary>
	public class FontWrapper : IDisposable
	{
		public FontSource Model;
		public ElementWrapper Element;

		public FontWrapper(FontSource model, HostContext host)
		{
			Model = model;
			var frame = new BorderedFrame2(host.Activity) { DebugName = "font" };
			frame.SetBounds(model.Region.Location.X, model.Region.Location.Y, model.Region.Size.Width, model.Region.Size.Height);
			Element = new ElementWrapper(new ElementSource { Bounds = model.Region }, host.Activity) { Frame = frame };
		}

		public void Dispose()
		{
			Element.Dispose();
		}
	}
}
