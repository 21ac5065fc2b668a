namespace DalraVel
{
	/// <summary>
	/// The owner of a virtual list, told of each row that the list adds or removes.
	/// </summary>
	public interface IChartView
	{
		void AddShape(IShape shape);
		void RemoveShape(IShape shape);
	}
}
