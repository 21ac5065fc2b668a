namespace DalraVel
{
	public interface IQueueProcessor
	{
		void SetActive(bool active);
		void Restore();
		void Start6();
		void Stop3();
		void Rebalance();
	}
}
