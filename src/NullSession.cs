namespace DalraVel {
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public class NullSession : IBoundedProcessor, ILifecycleComponent, IEventSource, IRecoverable, IDisposable {
        // Flag: Has Dispose already been called?
        private bool disposed = false;

        public void Retry() {
        }

        public object Owner {
            // Always null, so callers reading Owner, Key, Owner2 or Payload from this object must
            // cope with a null value.
            get { return null; }
        }

        public int RetryCount {
            get { return 0; }
        }

        public void Recover() {
        }

        public void Reset() {
        }

        public void Commit(ChangeBatch<ListItem> batch) {
        }

        public void Attach(LayoutHost host) {
        }

        public string Key {
            get { return null; }
        }

        public ScreenKind Status {
            // Always LogOff, whether or not Start, Stop, Activate or any other lifecycle method
            // has been called.
            get { return ScreenKind.LogOff; }
        }

        public object Owner2 {
            get { return null; }
        }

        public int Priority {
            get { return 0; }
        }

        public object Payload {
            get { return null; }
        }

        public void SetEnabled(bool enabled) {
        }

        public void Start() {
        }

        public void Stop() {
        }

        public void Pause() {
        }

        public void Resume() {
        }

        public void ApplySpeed() {
        }

        public void ProcessBatch(List<LabelItem> items) {
        }

        public async Task ProcessAsync(LabelItem item) {
            // Awaiting an already completed Task.FromResult continues synchronously, so the
            // returned task is already complete by the time the method returns.
            await Task.FromResult(true);
        }

        public void Process(LabelItem item) {
        }

        public async Task ExecuteAsync(NumericValue value) {
            await Task.FromResult(true);
        }

        public async Task ExecuteAndWaitAsync(NumericValue value) {
            await Task.FromResult(true);
        }

        public void OnStart(EventInfo eventInfo) {
        }

        public void OnStop(EventInfo eventInfo) {
        }

        public void OnPause(EventInfo eventInfo) {
        }

        public void OnResume(EventInfo eventInfo) {
        }

        public void OnComplete(EventInfo eventInfo) {
        }

        public void OnError(EventInfo eventInfo) {
        }

        public void OnEvent(ComboItem item, EventInfo eventInfo) {
        }

        public void Begin() {
        }

        public void Finish() {
        }

        public void Refresh() {
        }

        public void Reload() {
        }

        public void Tick() {
        }

        public async Task FlushAsync() {
            await Task.FromResult(true);
        }

        public void Reset5() {
        }

        public void SetState(Visibility state) {
        }

        public void Activate() {
        }

        public void Deactivate() {
        }

        public void SetPaused(bool paused) {
        }

        public void Commit() {
        }

        /// <summary>
        /// Ignores both rectangles, the visibility state and the animate flag, so nothing moves or
        /// redraws.
        /// </summary>
        public void Apply(ScreenRect from, ScreenRect to, Visibility state, bool animate) {
        }

        public void SetActive(bool active) {
        }

        public void SetVisible(bool visible) {
        }

        public void Show() {
        }

        public void Hide() {
        }

        public void Enable(bool value) {
        }

        public void Disable(bool value) {
        }

        public void SetLocked(bool final) {
        }

        public void Unlock() {
        }

        public void Load() {
        }

        public void Unload() {
        }

        public void Bind(ScreenRect rect) {
        }

        public void SetDirty(bool dirty) {
        }

        public void Save() {
        }

        public void Restore() {
        }

        public void SetLevel(double level) {
        }

        /// <summary>
        /// This overload and SetLimit(string, double) below are told apart only by their parameter
        /// types; both discard their arguments.
        /// </summary>
        public void SetLimit(StatusCode status) {
        }

        public void Validate() {
        }

        public void Start5() {
        }

        public void Pause6() {
        }

        public void Resume4() {
        }

        /// <summary>
        /// Always returns true, independent of Start, Stop, Pause or Resume calls.
        /// </summary>
        public bool IsRunning() {
            return true;
        }

        /// <summary>
        /// Also always true, so a caller querying both gets true from IsRunning and IsPaused at the
        /// same time.
        /// </summary>
        public bool IsPaused() {
            return true;
        }

        public void Drain() {
        }

        public void Flush() {
        }

        public void SetLimit(string label, double limit) {
        }

        public void Reset8() {
        }

        public void Dispose() {
            Dispose(true);
            // Suppressing finalization after Dispose(true) keeps the finalizer from running
            // Dispose(false) later for this object.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) {
            // The flag makes repeated Dispose calls harmless; setting it is the only effect, since
            // no resources are held.
            if (!disposed) {
                disposed = true;
            }
        }

        ~NullSession() {
            // Passing false marks a garbage collector call rather than an explicit Dispose, though
            // both paths only set the flag.
            Dispose(false);
        }
    }
}
