namespace DalraVel
{
	public interface IRecoverable
	{
		object Owner { get; }
		int RetryCount { get; }
		void Retry();
		void Recover();
		void Reset();
	}
}
