namespace DalraVel
{
	// Localizer: a screen's texts part (002: the state and presenter it follows); 001's cards translate through it too.
	public class Localizer
	{
		public HostContext State { get; set; }
		public ILifecycleComponent Presenter { get; set; }
	}
}
