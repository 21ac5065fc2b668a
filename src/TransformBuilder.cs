namespace DalraVel
{
	/// <summary>
	/// A scene drawn through a transform.
	/// </summary>
	public class TransformBuilder : SceneDescription
	{
	}
}
