namespace DalraVel
{
	public interface IRealTimeSource
	{
		void Restore();
		void Start4();
	}
}
