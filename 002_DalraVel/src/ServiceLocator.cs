using System;
using System.Collections.Generic;

namespace DalraVel
{
    /// <summary>
    /// Maps each service interface to the concrete type to build; every Resolve call creates a
    /// fresh instance, nothing is cached.
    /// </summary>
    public class ServiceLocator : IServiceLocator
    {
        IDictionary<Type, Type> objects;

        public ServiceLocator()
        {
            // Dictionary.Add throws on a duplicate key, so each interface can be registered only
            // once.
            objects = new Dictionary<Type, Type>();
            
            objects.Add(typeof(IRegistrationKey01), typeof(RegistrationImpl01));
            objects.Add(typeof(IRegistrationKey02), typeof(RegistrationImpl02));
            objects.Add(typeof(IDataSource), typeof(RegistrationImpl03));
            objects.Add(typeof(IOrderRouter), typeof(RegistrationImpl04));
            objects.Add(typeof(IItemCollector), typeof(RegistrationImpl05));
            objects.Add(typeof(IConnectionHandler), typeof(RegistrationImpl06));
            objects.Add(typeof(IAdapterLink), typeof(RegistrationImpl07));
            objects.Add(typeof(IGroupManager), typeof(RegistrationImpl08));
            objects.Add(typeof(IComponentHost), typeof(RegistrationImpl09));
            objects.Add(typeof(IVisualHost), typeof(RegistrationImpl10));
            objects.Add(typeof(ILogWriter), typeof(RegistrationImpl11));
            objects.Add(typeof(IPollingTask), typeof(RegistrationImpl12));
            objects.Add(typeof(ISessionView), typeof(RegistrationImpl13));
            objects.Add(typeof(IInstrumentFeed), typeof(RegistrationImpl14));
            objects.Add(typeof(IAccountBroker), typeof(RegistrationImpl15));
            objects.Add(typeof(IPortfolioOperations), typeof(RegistrationImpl16));
            objects.Add(typeof(IPositionManager), typeof(RegistrationImpl17));
            objects.Add(typeof(IRealTimeSource), typeof(RegistrationImpl18));
            objects.Add(typeof(IBoundedProcessor), typeof(RegistrationImpl19));
            objects.Add(typeof(IQueueProcessor), typeof(RegistrationImpl20));
        }
        public T Resolve<T>()
        {
            try
            {
                // An unregistered T raises KeyNotFoundException here; the implementation type
                // needs a public parameterless constructor.
                return (T)Activator.CreateInstance(objects[typeof(T)]);
            }
            catch (Exception e)
            {
                // Logs before rethrowing so the caller still gets the original exception and stack
                // trace.
                ErrorLog.Write(e.ToString());
                throw;
            }
        }
    }
}
