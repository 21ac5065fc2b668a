/*
 * Stores three double values on a WidgetState, with constructors that pass a status code, level
 * and category to the base.
 */
namespace DalraVel
{
	public class Measurements: WidgetState
	{
		public double FirstValue;
		public double SecondValue;
		public double ThirdValue;
		public Measurements()
		{
		}
		/// <summary>
		/// Uses StatusCode.Code0 and CategoryKind.Default as the other two arguments, then chains
		/// to the three-argument constructor.
		/// </summary>
		public Measurements(StatusCode messageHandler):this(messageHandler, StatusCode.Code0, CategoryKind.Default)
		{
		}

		public Measurements(StatusCode messageHandler, StatusCode excodeEMLevel, CategoryKind emView):base(messageHandler, excodeEMLevel, emView)
		{
		}
	}
}
