using System.Collections.Generic;

namespace DalraVel
{
	/// <summary>
	/// A holder of a scene's presenter; as a list's owner it keeps the rows that the list adds (Shapes).
	/// </summary>
	public class PresenterHolder : ResourceHolder, IChartView
	{
		public List<IShape> Shapes = new List<IShape>();

		public void AddShape(IShape shape)
		{
			Shapes.Add(shape);
		}

		public void RemoveShape(IShape shape)
		{
			Shapes.Remove(shape);
		}
	}
}
