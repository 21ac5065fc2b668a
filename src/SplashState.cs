namespace DalraVel
{
	/// <summary>
	/// The steps of the splash screen: the logo first, then waiting for a touch, then the final image.
	/// </summary>
	public enum SplashState
	{
		Initial,
		Displaying,
		Waiting,
	}
}
