using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// Shared functionality for model objects
	/// </summary>
	public static class TrackBinder
	{
		/// <summary>
		/// Fully integrate model objects into shared layer management
		/// </summary>
		/// <param name="slots"></param>
		/// <param name="container"></param>
		/// <returns></returns>
		public static List<PlayerPanel> Attach(List<ResourceSlot> slots, ContainerFrame container)
		{
			// When bfbp is set an empty list is returned and nothing is attached.
			var _views = new List<PlayerPanel>();

			// Add only if not cached before
			if (ContentLoaders.bfbp)
				return _views;

			foreach (ResourceSlot _slot in slots)
				_views.Add(_slot.mpfm as PlayerPanel);
            
			foreach (var _view in _views)
			{
				container.AddChild(_view.Element as HybridViewBase);
				// Parent lets each view later attach, detach or remove itself through ParentFrame.
				_view.Parent = container;
			}
				
			
			return _views;
		}

		/// <summary>
		/// Fully remove model objects from shared layer management
		/// </summary>
		/// <param name="slots"></param>
		/// <param name="container"></param>
		/// <param name="views"></param>
		public static void Detach(List<ResourceSlot> slots, ContainerFrame container, List<PlayerPanel> views)
		{
			if (views != null)
			{
				// Every listed view is removed and unparented, but only views belonging to the
				// given slots leave the list.
				foreach (var _view in views)
				{
					container.RemoveChild(_view.Element as HybridViewBase);
					_view.Parent = null;
				}

				if (slots != null)
				{
					foreach (ResourceSlot _slot in slots)
						views.Remove(_slot.mpfm);
				}
			}
		}
	}
}
