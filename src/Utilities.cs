using System;

namespace DalraVel
{	
	public static class Utilities
	{
		#region requests

		public static StorageBase CreateRequest(ResponseEntry entry)
		{return ViewUtils.CreateHandler(entry, MediaKind.absolute);}
		
		public static StorageBase CreateRequest(MediaKind kind)
		{return ViewUtils.CreateHandler(new ResponseEntry(ResourceKind.csv, false, null, 2), kind);}
		
		#endregion //requests
		
		#region sort helpers
		 
		 /// <summary>
		 /// The sign of CompareTo is flipped, so later times sort first.
		 /// </summary>
		 public static int CompareDescending(ResponseEntry first, ResponseEntry second)
		 {
		 	return first.Time.CompareTo(second.Time)*-1;
		 }
		public static int CompareByName(NamedItem first,NamedItem second)
		{
			var result = first.Name.CompareTo(second.Name);
			return result;
		}
		#endregion
		
		#region hit zones
		/// <summary>
		/// Margin-wide bands along each edge map to side zones and their overlaps to corners; for
		/// example with margin 20 in a 100 by 100 area, (10, 90) gives BottomLeft. Left and top win
		/// when bands overlap in a small area.
		/// </summary>
		public static ViewState GetHitZone(PointerEventArgs pointer, Point offset, Size area, double margin)
		{
			ViewState zone=ViewState.None; double x=pointer.X, y=pointer.Y;

			// The offset is subtracted only while the tutorial is enabled; otherwise raw pointer
			// coordinates are used.
			if (ViewUtils.IsTutorialEnabled) 
			{
				x-=offset.X;
				y-=offset.Y;
			}
			
			if (x <= margin)
			{
				if (y <= margin)
				{
					zone=ViewState.TopLeft;
				}
				else if (y >= area.Height - margin)
				{
					zone=ViewState.BottomLeft;
				}
				else 
				{
					zone=ViewState.Left;
				}
			}
			else if (x >= area.Width - margin)
			{
				if (y <= margin)
				{
					zone=ViewState.TopRight;
				}
				else if (y >= area.Height - margin)
				{
					zone=ViewState.BottomRight;
				}
				else 
				{
					zone=ViewState.Right;
				}
			}
			else if (y <= margin)
			{
				zone=ViewState.Top;
			}
			else if (y >= area.Height - margin)
			{
				zone=ViewState.Bottom;
			}
			else 
			{
				zone=ViewState.Center;
			}
			
			return zone;
		}
		#endregion
		#region effects
		/// <summary>
		/// The secondary and tertiary values are divided by 100, so 50 becomes 0.5; the bounds are
		/// set only when the group is not inverted.
		/// </summary>
		public static Effect BuildEffect(ChartSeriesGroup group)
		{
			var setup = new SetupInfo();
			setup.Parameters.Start = group.PrimaryValue;
			
			if (group.IsInverted)
			{
				setup.Mode = ButtonState.Normal;
			}
			else
			{
				setup.Mode = ButtonState.Pressed;
				setup.Parameters.Minimum = group.SecondaryValue/100d;
				setup.Parameters.Maximum = group.TertiaryValue/100d;
			}
			
			var effect = new Effect();
			effect.Setup = setup;
			
			// Throws InvalidCastException if the group's model is not ModelData.
			if (((ModelData)group.Model).State == NodeState.Normal) {
				effect.Value = group.Value;
			}
			effect.Angle=group.Angle;
			return effect;
		}
		#endregion
	}
}
