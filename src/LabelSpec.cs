namespace DalraVel
{
	/// <summary>
	/// The settings of a text chip by its text (the chip's lbmm).
	/// </summary>
	public class LabelSpec : SliderSetting
	{
		public string Text
		{
			get { return lbmm; }
			set { lbmm = value; }
		}
	}
}
