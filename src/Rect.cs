namespace DalraVel
{
	public class Rect
	{
		public double MinX;
		public double MinY;
		public double MaxX;
		public double MaxY;

		/// <summary>
		/// The arguments go in the order MinX, MinY, MaxX, MaxY (left, top, width, height). Keep this in step with
		/// LayoutFrame's constructor.
		/// </summary>
		public LayoutFrame ToBounds {
			get {
				return new LayoutFrame (MinX, MinY, MaxX, MaxY);
			}
		}
	}
}
