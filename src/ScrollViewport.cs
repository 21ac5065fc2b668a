namespace DalraVel
{
	public class ScrollViewport
	{
	}
}
