// The phone's UI thread: continuations posted to it run in order on the console's thread, and the
// phone waits until the app has nothing left to do (no posted work, no async command or navigation
// in flight) before it draws the screen.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

namespace ZalbeVel.Phone
{
    public class PhoneContext : SynchronizationContext
    {
        private readonly BlockingCollection<(SendOrPostCallback, object)> _queue = new BlockingCollection<(SendOrPostCallback, object)>();
        private int _operations;

        public Func<bool> Waiting { get; set; } = () => false;

        public override void Post(SendOrPostCallback d, object state) => _queue.Add((d, state));

        public override void Send(SendOrPostCallback d, object state) => d(state);

        public override void OperationStarted() => Interlocked.Increment(ref _operations);

        public override void OperationCompleted() => Interlocked.Decrement(ref _operations);

        /// <summary>Runs posted work until the app is idle, or waits on the user (an alert).</summary>
        public void Settle(int timeoutMs = 10000)
        {
            var clock = Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < timeoutMs)
            {
                var idle = Volatile.Read(ref _operations) <= 0 || Waiting();
                if (_queue.TryTake(out var work, idle ? 20 : 100))
                {
                    try
                    {
                        work.Item1(work.Item2);
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine($"[phone] unhandled: {e}");
                    }
                }
                else if (idle)
                {
                    return;
                }
            }
        }
    }
}
