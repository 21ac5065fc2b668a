namespace DalraVel
{
	/// <summary>
	/// The rotation of the screen.
	/// </summary>
	public enum RenderMode
	{
		UNDEFINED,
		PORTRAIT,
		LANDSCAPE,
		INVERTED_PORTRAIT,
		INVERTED_LANDSCAPE,
		// ConnectionTest:
		cgn,
		// RenderBenchmark, SearchTest: how a renderer draws: all of it, or off the screen.
		Full,
		Offscreen,
	}
}
