/*
 * Provides an order and position controller whose members, apart from the disposal pair, return at
 * once with a fixed value: properties yield null, zero or ScreenKind.Glasses, void methods do
 * nothing, and each async method awaits an already completed task. The only state is the disposed
 * flag, which Dispose and the finalizer both reach through Dispose(bool), so only the first of
 * those calls sets it. None of the other members depend on being called in any order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;

namespace DalraVel
{
    /// <summary>
    /// Implements five interfaces at once, so one instance can be passed to code expecting
    /// IPositionManager, ILifecycleComponent, IEventSource, IRecoverable or IDisposable. No
    /// constructor is declared, so the default parameterless one is used and the flag starts false.
    /// </summary>
    public class OrderController : IPositionManager, ILifecycleComponent, IEventSource, IRecoverable, IDisposable
    {
        /// <summary>
        /// Starts false and is set once by Dispose(bool). No other member reads it, so calls made
        /// after disposal behave the same as before.
        /// </summary>
        private bool disposed;

        public object Owner
        {
            get
            {
                return null;
            }
        }

        public int RetryCount
        {
            get
            {
                return 0;
            }
        }

        public void Retry()
        {

        }

        public void Recover()
        {

        }

        public void Reset()
        {

        }

        public void Commit(ChangeBatch<ListItem> changes)
        {

        }

        public void Attach(LayoutHost host)
        {

        }

        public string Key
        {
            get
            {
                return null;
            }
        }

        public ScreenKind Status
        {
            get
            {
                // Reports Glasses on every read, whatever calls to Start, Stop, SetState or
                // SetVisible came before, since none of them change any state.
                return ScreenKind.Glasses;
            }
        }

        public object Owner2
        {
            get
            {
                return null;
            }
        }

        public int Priority
        {
            get
            {
                return 0;
            }
        }

        public object Payload
        {
            get
            {
                return null;
            }
        }

        public void SetEnabled(bool enabled)
        {

        }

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

        public async Task ProcessAsync(LabelItem item)
        {
            // Task.FromResult returns a task that is already complete, so the await continues at
            // once and the method runs to its end synchronously. The Task handed back to the
            // caller is therefore already complete, and the boolean result is discarded.
            await Task.FromResult(true);
        }

        public void Process(LabelItem item)
        {

        }

        public async Task ExecuteAsync(NumericValue value)
        {
            await Task.FromResult(true);
        }

        public async Task ExecuteAndWaitAsync(NumericValue value)
        {
            await Task.FromResult(true);
        }

        public void OnStart(EventInfo eventInfo)
        {

        }

        public void OnStop(EventInfo eventInfo)
        {

        }

        public void OnPause(EventInfo eventInfo)
        {

        }

        public void OnResume(EventInfo eventInfo)
        {

        }

        public void OnComplete(EventInfo eventInfo)
        {

        }

        public void OnError(EventInfo eventInfo)
        {

        }

        public void OnEvent(ComboItem label, EventInfo eventInfo)
        {

        }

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

        public void Apply(ScreenRect first, ScreenRect second, Visibility state, bool flag)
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

        public void SetLevel(System.Double level)
        {

        }

        public void SetLimit(StatusCode limit)
        {

        }

        public void Validate()
        {

        }

        public async Task CloseOrderAsync(ExecutionNode node)
        {
            await Task.FromResult(true);
        }

        public decimal GetBalance()
        {
            // Returns 0.0m on every call rather than a figure computed from any orders or
            // positions.
            return 0.0m;
        }

        /// <summary>
        /// Seeks playback position by percent.
        /// </summary>
        /// <param name="positionInPercent">value from interval [0, 1.0]</param>
        public async Task SetPositionPercentAsync(System.Double positionInPercent)
        {
            // As in ProcessAsync, the awaited task is already complete. The percentage is never
            // read, so a value outside [0, 1.0] completes exactly like one inside it.
            await Task.FromResult(true);
        }

        public void Flatten()
        {

        }

        public void Save()
        {

        }

        public void Restore()
        {

        }

        public void Rebalance()
        {

        }

        public async Task ModifyOrderAsync(StatusCode status)
        {
            await Task.FromResult(true);
        }

        public async Task CancelOrderAsync(StatusCode status)
        {
            await Task.FromResult(true);
        }

        #region IDisposable implementation

        public void Dispose()
        {
            Dispose(true);
            // Follows Dispose(true) so the runtime will not call the finalizer below for an object
            // that was already disposed explicitly.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Destructor

        ~OrderController()
        {
            // Passes false, marking a finalizer-driven call. Here that path only sets the same
            // flag as the explicit one.
            Dispose(false);
        }

        /// <summary>
        /// Implements Dispose Pattern suggested by MSDN at
        /// http://msdn.microsoft.com/en-us/library/b1yfkh5e(v=VS.100).aspx
        /// </summary>
        /// <param name="disposing">Indicates if managed code should be disposed.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Makes repeated calls harmless: the first call, from Dispose() or the finalizer, sets
            // the flag, and every later call returns here without doing anything.
            if (this.disposed)
            {
                return;
            }

            // Setting the flag is the only effect of disposing, whether disposing is true or
            // false. A derived override that calls this base method gets the same once-only guard.
            this.disposed = true;
        }
        #endregion
    }
}
