namespace DalraVel
{
	/// <summary>
	/// A visual effect: its setup (a range or a press mode), its value, angle and opacity.
	/// </summary>
	public class Effect
	{
		public SetupInfo Setup;
		public double Value;
		public double Angle;
		public double Opacity = 1;

		public Effect Clone()
		{
			var clone = (Effect)MemberwiseClone();
			clone.Fill = new PointSpec { Color = Fill.Color };
			return clone;
		}

		// 001 widgets:
		public PointSpec Fill = new PointSpec();
		public double Weight;
	}
}
