// The device's one UI thread: runs what is posted to it in order; also the SynchronizationContext of the app's UI code.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace AndroidDevice
{
    public class UiThread : SynchronizationContext, IDisposable
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly Thread thread;
        readonly Action<Exception> crash;
        readonly TimeSpan timeout;
        volatile bool busy;

        public UiThread(Action<Exception> crash, TimeSpan timeout)
        {
            this.crash = crash;
            this.timeout = timeout;
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;
        public bool Idle => queue.Count == 0 && !busy;

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var a in queue.GetConsumingEnumerable())
            {
                busy = true;
                try { a(); } catch (Exception e) { crash(e); }
                busy = queue.Count > 0;
            }
        }

        public void Post(Action action) { try { queue.Add(action); } catch (InvalidOperationException) { } }
        public override void Post(SendOrPostCallback d, object state) => Post(() => d(state));
        public override void Send(SendOrPostCallback d, object state) => Run(() => d(state));
        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Runs the action on the UI thread and waits for it (at most the timeout: then the app is not responding); exceptions reach the caller.</summary>
        public T Run<T>(Func<T> f)
        {
            if (IsCurrent) return f();
            T result = default; Exception error = null;
            using var done = new ManualResetEventSlim();
            Post(() => { try { result = f(); } catch (Exception e) { error = e; } finally { done.Set(); } });
            if (!done.Wait(timeout)) throw new TimeoutException($"the app is not responding: its UI thread has been busy for {timeout.TotalSeconds:0} s");
            if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }
        public void Run(Action a) => Run(() => { a(); return 0; });

        public void Dispose() => queue.CompleteAdding();
    }
}
