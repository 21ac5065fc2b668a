namespace DalraVel
{
	public class Rect
	{
		public double MinX;
		public double MinY;
		public double MaxX;
		public double MaxY;

		/// <summary>
		/// The arguments go in the order MinY, MinX, MaxX, MaxY. Keep this in step with
		/// LayoutFrame's constructor.
		/// </summary>
		public LayoutFrame ToBounds {
			get {
				return new LayoutFrame (MinY, MinX, MaxX, MaxY);
			}
		}
	}
}
