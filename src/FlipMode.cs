namespace DalraVel
{
	public enum FlipMode
	{
		None,
		Vertical,
	}
}
