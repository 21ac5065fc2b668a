// Stand-in for the Android host: the UI-thread loop; everything posted to it runs on the thread that runs it.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace AndroidHost
{
    public sealed class UiLoop : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        Thread thread;

        public override void Post(SendOrPostCallback d, object state) { queue.Add((d, state)); }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == thread) { d(state); return; }
            using var done = new ManualResetEventSlim();
            Exception error = null;
            Post(_ => { try { d(state); } catch (Exception e) { error = e; } finally { done.Set(); } }, null);
            done.Wait();
            if (error != null) throw error;
        }

        public override SynchronizationContext CreateCopy() { return this; }

        /// <summary>Runs posted work on the calling thread until <paramref name="stop"/> says so or the deadline passes.</summary>
        public void Run(Func<bool> stop, DateTime deadline)
        {
            thread = Thread.CurrentThread;
            SetSynchronizationContext(this);
            while (!stop())
            {
                var wait = deadline - DateTime.UtcNow;
                if (wait <= TimeSpan.Zero) return;
                if (queue.TryTake(out var work, wait > TimeSpan.FromMilliseconds(50) ? TimeSpan.FromMilliseconds(50) : wait))
                    work.Item1(work.Item2);
            }
        }
    }
}
