/*
 * Maps requested types to concrete types and builds a new instance on every Resolve call through
 * the parameterless constructor. The map is filled once in the constructor, and several entries
 * map a class to itself, so even those classes are created fresh per call rather than shared.
 */
using System;
using System.Collections.Generic;

namespace DalraVel
{
    public class ServiceLocator : IServiceLocator
    {
        IDictionary<Type, Type> objects;

        public ServiceLocator()
        {
            objects = new Dictionary<Type, Type>();
            
            // Dictionary.Add throws on a duplicate key, so registering the same type twice makes
            // the locator's constructor fail.
            objects.Add(typeof(IExecutionContext), typeof(NullEditorView));
            objects.Add(typeof(ModelObserver), typeof(ModelObserver));
            objects.Add(typeof(IDataSource), typeof(NullView));
            objects.Add(typeof(PeerRegistry), typeof(PeerRegistry));
            objects.Add(typeof(IItemCollector), typeof(NullItemCollector));
            objects.Add(typeof(ConnectionMonitor), typeof(ConnectionMonitor));
            objects.Add(typeof(ContainerService), typeof(ContainerService));
            objects.Add(typeof(IGroupManager), typeof(SessionController));
            objects.Add(typeof(IComponentHost), typeof(NullListView));
            objects.Add(typeof(IVisualHost), typeof(NullEditorView2));
            objects.Add(typeof(ILogWriter), typeof(ReportViewer));
            objects.Add(typeof(IPollingTask), typeof(StatusController));
            objects.Add(typeof(ISessionView), typeof(NullMenuController));
            objects.Add(typeof(IInstrumentFeed), typeof(NullDialogHandler));
            objects.Add(typeof(IAccountBroker), typeof(AccountBroker));
            objects.Add(typeof(IPortfolioOperations), typeof(SessionHandler));
            objects.Add(typeof(IPositionManager), typeof(OrderController));
            objects.Add(typeof(IRealTimeSource), typeof(PlaybackSession));
            objects.Add(typeof(IBoundedProcessor), typeof(NullSession));
            objects.Add(typeof(IQueueProcessor), typeof(ViewControl));
        }
        /// <summary>
        /// An unregistered T throws KeyNotFoundException at the lookup, and a mapped type without a
        /// public parameterless constructor fails inside Activator; both are logged as full text
        /// before leaving.
        /// </summary>
        public T Resolve<T>()
        {
            try
            {
                return (T)Activator.CreateInstance(objects[typeof(T)]);
            }
            catch (Exception e)
            {
                ErrorLog.Write(e.ToString());
                // A bare throw keeps the original exception and stack trace, so callers still see
                // the real failure.
                throw;
            }
        }
    }
}
