/*
 * Plain holder for two Dimensions and two Coordinates, with no behavior.
 */
namespace DalraVel
{
public class BoxPair
	{
		public Coordinates Limit;
		public Dimensions FirstBox;
		public Dimensions SecondBox;
		public Coordinates Actual;

		public BoxPair ()
		{
		}
	}
}
