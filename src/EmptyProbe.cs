namespace DalraVel
{
	/// <summary>
	/// A probe that measures nothing: what the in-app tests build to time a bare construction.
	/// </summary>
	public class EmptyProbe
	{
	}
}
