namespace DalraVel
{
	/// <summary>
	/// A scene drawn as shapes.
	/// </summary>
	public class ShapeBuilder : SceneDescription
	{
	}
}
