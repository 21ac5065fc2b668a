namespace DalraVel
{
	/// <summary>
	/// Works out how an element's model is drawn: its layer above the screen's base (ZIndex).
	/// </summary>
	public class ModelBuilder
	{
		public int ZIndex;

		public ModelBuilder(ElementSource model)
		{
			ZIndex = 10 + model.Layer;
		}
	}
}
