namespace DalraVel
{
	/// <summary>
	/// A scene that is laid out as pages of text: pdlm keeps its pages between turns.
	/// </summary>
	public class GradientBuilder : SceneDescription
	{
		public ReflowState pdlm;
	}
}
