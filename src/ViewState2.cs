namespace DalraVel
{
	/// <summary>
	/// The drawing style of a scene's element: the radius of its corners.
	/// </summary>
	public class ViewState2
	{
		public double CornerRadius;

		public ViewState2(SceneDescription scene)
		{
			CornerRadius = ContentLoaders.CornerUnit;
		}
	}
}
