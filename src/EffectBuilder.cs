using System;

namespace DalraVel
{
	/// <summary>
	/// A scene drawn with an effect of a kind; no scene is built for a plugin's effect (ArgumentException
	/// with the kind as its message).
	/// </summary>
	public class EffectBuilder : SceneDescription
	{
		public EffectBuilder(EffectKind kind) : base(kind)
		{
			if (kind == EffectKind.PLUGIN)
			{
				throw new ArgumentException(kind.ToString());
			}
		}
	}
}
