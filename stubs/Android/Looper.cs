// Stand-in for Android's main looper: one main thread with a message queue on the phone's own
// clock. It is the main thread's SynchronizationContext, so awaits come back to it, and it
// counts the app's running async void handlers so that the phone knows when the app is idle.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Android.OS
{
    public sealed class Looper : SynchronizationContext
    {
        readonly List<(long due, long seq, Action action)> queue = new List<(long, long, Action)>();
        Thread thread;
        long seq;
        int operations;

        public static Looper MainLooper { get; } = new Looper();

        /// <summary>
        /// The phone's clock in milliseconds; it moves only when the phone lets time pass.
        /// </summary>
        public long Now { get; private set; }
        public bool IsMainThread => Thread.CurrentThread == thread;

        public void Prepare()
        {
            thread = Thread.CurrentThread;
            SetSynchronizationContext(this);
        }

        public void Post(Action action, long delayMillis = 0)
        {
            lock (queue)
            {
                queue.Add((Now + delayMillis, seq++, action));
                Monitor.PulseAll(queue);
            }
        }

        public override void Post(SendOrPostCallback d, object state) => Post(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsMainThread)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Post(() => { d(state); done.Set(); });
                done.Wait();
            }
        }

        public override void OperationStarted() => Interlocked.Increment(ref operations);
        public override void OperationCompleted()
        {
            Interlocked.Decrement(ref operations);
            lock (queue)
                Monitor.PulseAll(queue);
        }

        /// <summary>
        /// Runs what is due until the queue holds nothing due and no handler is still running
        /// (or a minute of real time has passed).
        /// </summary>
        public void RunUntilIdle()
        {
            var watch = Stopwatch.StartNew();
            while (true)
            {
                Action next = null;
                lock (queue)
                {
                    int best = -1;
                    for (int i = 0; i < queue.Count; i++)
                    {
                        if (queue[i].due <= Now && (best < 0 || queue[i].due < queue[best].due || (queue[i].due == queue[best].due && queue[i].seq < queue[best].seq)))
                            best = i;
                    }
                    if (best >= 0)
                    {
                        next = queue[best].action;
                        queue.RemoveAt(best);
                    }
                    else if (Volatile.Read(ref operations) <= 0 || watch.Elapsed > TimeSpan.FromMinutes(1))
                        return;
                    else
                        Monitor.Wait(queue, 100);
                }
                next?.Invoke();
            }
        }

        /// <summary>
        /// Lets time pass on the phone's clock, a second at a time.
        /// </summary>
        public void Advance(TimeSpan time)
        {
            for (long end = Now + (long)time.TotalMilliseconds; Now < end;)
            {
                Now = Math.Min(end, Now + 1000);
                RunUntilIdle();
            }
        }
    }
}
