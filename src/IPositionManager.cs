namespace DalraVel
{
	public interface IPositionManager
	{
		void Restore();
		void Rebalance();
	}
}
