namespace DalraVel
{
	/// <summary>
	/// Builds the class registered for a service type.
	/// </summary>
	public interface IServiceLocator
	{
		T Resolve<T>();
	}
}
