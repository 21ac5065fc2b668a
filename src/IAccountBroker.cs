namespace DalraVel
{
	public interface IAccountBroker
	{
		void Restore();
		void Pause4();
		void Clear();
		void Rebalance();
		void Resume2();
		void Enable();
		void Start3();
		void Stop2();
		void Validate2();
		void Subscribe(string key);
		void Unsubscribe(string key);
		void Remove(string key);
	}
}
