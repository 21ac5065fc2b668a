namespace DalraVel
{
	public class Measurement
	{
	}
}
