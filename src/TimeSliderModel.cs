using System;

namespace DalraVel
{
	/// <summary>
	/// The settings of a chip that shows a time (rglm: the time as h:mm:ss, with a minus sign before it).
	/// </summary>
	public class TimeSliderModel : SliderSetting
	{
		public TimeSpan Time;

		public string rglm()
		{
			TimeSpan time = Time.Duration();
			return (Time < TimeSpan.Zero ? "-" : "") + (int)time.TotalHours + time.ToString("\\:mm\\:ss");
		}
	}
}
