namespace DalraVel
{
	public interface IBoundedProcessor
	{
		bool IsRunning();
		bool IsPaused();
	}
}
