namespace DalraVel
{
	public interface IRegistrationSink
	{
		void Register(ViewArgs args);
		void Unregister(ViewArgs args);
	}
}
