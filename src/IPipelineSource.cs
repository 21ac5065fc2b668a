namespace DalraVel
{
	public interface IPipelineSource
	{
		void Pump(bool force);
	}
}
