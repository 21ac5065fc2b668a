/*
 * Implements portfolio, lifecycle, event, recovery and disposal contracts whose members return at
 * once. Each property getter yields null, zero or ScreenKind.Undefined, each void method has an
 * empty body, and each async method awaits an already finished task. The only state is the
 * disposed flag. Dispose(bool) sets it on the first call, so later calls, including the one from
 * the finalizer, return early. No other member reads or writes shared state, so calls can come in
 * any order without affecting one another.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Threading.Tasks;

#endregion

namespace DalraVel
{
    public class SessionHandler : IPortfolioOperations, ILifecycleComponent, IEventSource, IRecoverable, IDisposable
    {
        #region Control de la aplicación

        #region Destrucción
        // Flag: Has Dispose already been called?
        private bool disposed=false;

        /// <summary>
        /// A second call only reaches the early return in Dispose(bool), and SuppressFinalize stops
        /// the finalizer from calling it again.
        /// </summary>
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposing argument is not read, so the explicit path and the finalizer path do the
        /// same thing: set the flag once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // Note that this is not thread safe.
            // Another thread could start disposing the object
            // before the disposed flag is set to true.
            // If thread safety is necessary, it must be
            // implemented by the client.

            // Note disposing has been done.
            disposed = true;

        }

        // Use C# destructor syntax for finalization code.
        // This destructor will run only if the Dispose method
        // does not get called.
        ~SessionHandler()
        {
            // Passes false, the finalizer side of the pattern, since objects this instance
            // references may already have been finalized.
            Dispose(false);
        }
        #endregion

        public object Owner
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Retry does not change this count, so it stays 0 however many times Retry is called.
        /// </summary>
        public int RetryCount
        {
            get
            {
                return 0;
            }
        }

     
        #region Comportamiento
        /// <summary>
        /// Retry, Recover and Reset leave RetryCount and every other property unchanged.
        /// </summary>
        public void Retry()
        {

        }

        public void Recover()
        {

        }

        public void Reset()
        {
            
        }

        /// <summary>
        /// The batch is never dereferenced, so passing null does not throw here.
        /// </summary>
        public void Commit(ChangeBatch<ListItem> items)
        {
        }

        public void Attach(LayoutHost host)
        {

        }

        #endregion

        #region Atributos

        public string Key
        {
            get {
                return null;
            }
        }

        /// <summary>
        /// Status stays ScreenKind.Undefined after Start, Stop, Pause, Activate or any other call.
        /// </summary>
        public ScreenKind Status
        {
            get {
                return ScreenKind.Undefined;
            }
        }

        public object Owner2
        {
            get {
                return null;
            }
        }

        public int Priority
        {
            get {
                return 0;
            }
        }

        public object Payload
        {
            get {
                return null;
            }
        }

        public void SetEnabled(bool enabled)
        {

        }

        #endregion
        #endregion

        #region Control de la interfaz de usuario

        #region Comportamiento


        public void Start()
        {

        }

        public void Stop()
        {
            
        }

        public void Pause()
        {
            
        }

        public void Resume()
        {
            
        }

        public void ApplySpeed()
        {
            
        }

        public void ProcessBatch(List<LabelItem> items)
        {

        }

        /// <summary>
        /// Awaiting a completed task continues synchronously, so the returned task is already
        /// complete when the method returns, and the item is never used.
        /// </summary>
        public async Task ProcessAsync(LabelItem item)
        {
            await Task.FromResult(true);
        }

        public void Process(LabelItem item)
        {

        }

        /// <summary>
        /// As with ProcessAsync, the value is not read and the task is complete on return.
        /// ExecuteAndWaitAsync therefore has nothing extra to wait for.
        /// </summary>
        public async Task ExecuteAsync(NumericValue value)
        {
            await Task.FromResult(true);
        }

        public async Task ExecuteAndWaitAsync(NumericValue value)
        {
            await Task.FromResult(true);
        }

        /// <summary>
        /// The OnStart through OnError handlers ignore their EventInfo and raise nothing further.
        /// </summary>
        public void OnStart(EventInfo info)
        {

        }

        public void OnStop(EventInfo info)
        {

        }

        public void OnPause(EventInfo info)
        {

        }

        public void OnResume(EventInfo info)
        {

        }

        public void OnComplete(EventInfo info)
        {

        }

        public void OnError(EventInfo info)
        {

        }

        /// <summary>
        /// Neither argument is read, so null item or info passes without error.
        /// </summary>
        public void OnEvent(ComboItem item, EventInfo info)
        {

        }
        #endregion
        #endregion

        #region Control de sistema

        public void Begin() 
        {
        }

        public void Finish()
        {
            
        }

        public void Refresh()
        {
            
        }

        public void Reload()
        {
            
        }

        public void Tick()
        {
            
        }

        /// <summary>
        /// Nothing is queued to flush, and the returned task completes before the caller sees it.
        /// </summary>
        public async Task FlushAsync()
        {
            await Task.FromResult(true);
        }

        public void Reset5()
        {
            
        }

        public void SetState(Visibility state)
        {

        }

        public void Activate()
        {
            
        }

        public void Deactivate()
        {
            
        }

        public void SetPaused(bool paused)
        {

        }

        public void Commit()
        {
            
        }

        #endregion


        #region User location tracking - GPS

        /// <summary>
        /// Neither rectangle, the state nor the animated flag is read, so no layout or animation
        /// takes place.
        /// </summary>
        public void Apply(
            ScreenRect source,
            ScreenRect target,
            Visibility state,
            bool animated)
        {

        }

        public void SetActive(bool active)
        {

        }
        public void SetVisible(bool visible)
        {

        }

        public void Show()
        {
            
        }
        public void Hide()
        {
            
        }

        public void Enable(bool value)
        {
        }
        public void Disable(bool value)
        {
        }
        /// <summary>
        /// SetLocked and Unlock keep no lock state, so Unlock works without a prior SetLocked.
        /// </summary>
        public void SetLocked(bool value)
        {
        }

        public void Unlock()
        {
            
        }

        public void Load()
        {

        }

        public void Unload()
        {

        }
        public void Bind(ScreenRect rect)
        {

        }
        public void SetDirty(bool dirty)
        {
        }

        #endregion

        #region Upgrade

        /// <summary>
        /// No position is placed or recorded, and all PriceRange and SideKind inputs are ignored.
        /// </summary>
        public async Task OpenPositionAsync(PriceRange entry, PriceRange stop, PriceRange target, SideKind side)
        {
            await Task.FromResult(true);
        }
        public async Task ClosePositionAsync(StatusCode status, PriceRange price)
        {
            await Task.FromResult(true);
        }
        public async Task ReplacePositionAsync(PriceRange current, StatusCode status, PriceRange replacement)
        {
            await Task.FromResult(true);
        }
        /// <summary>
        /// Like Flatten below, returns without touching any position.
        /// </summary>
        public async Task FlattenAsync()
        {
            await Task.FromResult(true);
        }

        #endregion

        #region Lee preferencias y estado inicial ()

        public void Flatten()
        {
            
        }

        public void Save()
        {

        }

        public void Restore()
        {

        }

        public void Reset6()
        {

        }

        public void Hedge()
        {

        }

        public void Rebalance()
        {
            
        }

        /// <summary>
        /// Any double, including NaN or a negative value, is accepted, since the level is never
        /// read.
        /// </summary>
        public void SetLevel(double level)
        {

        }

        public void SetLimit(StatusCode limit)
        {

        }

        /// <summary>
        /// Performs no checks and throws nothing, so it passes for any state.
        /// </summary>
        public void Validate()
        {
        }
        #endregion



    }
}
