/*
 * Keeps at most one pending one-shot timer per callback delegate. Start replaces any timer already
 * registered for the same callback, then arms a System.Threading.Timer that fires once after
 * timeout milliseconds. When it fires, it hands the callback to actionRunner.SelfAction instead of
 * calling it on the timer thread, and the timer then disposes itself. Fired timers stay in the
 * dictionary until the next Start sweeps them out, and Stop cancels and removes one early.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace ZigbeeIoLib.Actions
{
    internal class ZigBeeIoTimerManager : IZigBeeIoTimerManager
    {
        private readonly IActionRunner actionRunner;
        /// <summary>
        /// Keyed by delegate, so a delegate with the same target and method as an earlier one finds
        /// the earlier timer.
        /// </summary>
        private readonly Dictionary<ZigBeeIoTimerCallback, ZigBeeIoTimer> timers;

        public ZigBeeIoTimerManager(IActionRunner actionRunner)
        {
            this.actionRunner = actionRunner;
            timers = new Dictionary<ZigBeeIoTimerCallback, ZigBeeIoTimer>();
        }

        public void Start(ZigBeeIoTimerCallback callback, int timeout)
        {
            // Stopping first means two Starts for one callback, e.g. 500 ms then 1000 ms, leave
            // only the 1000 ms timer; without it Dictionary.Add would throw on the duplicate key.
            Stop(callback);
            timers.Add(callback, new ZigBeeIoTimer(timeout, delegate { actionRunner.SelfAction(() => callback()); }));
            CleanupDisposedTimers();
        }

        public void Stop(ZigBeeIoTimerCallback callback)
        {
            if (timers.ContainsKey(callback))
            {
                timers[callback].Dispose();
                timers.Remove(callback);
            }
        }

        private void CleanupDisposedTimers()
        {
            List<ZigBeeIoTimerCallback> disposed = new List<ZigBeeIoTimerCallback>();
            foreach (KeyValuePair<ZigBeeIoTimerCallback, ZigBeeIoTimer> entry in timers)
            {
                if (entry.Value.Disposed)
                {
                    disposed.Add(entry.Key);
                }
            }

            foreach (ZigBeeIoTimerCallback callback in disposed)
            {
                timers.Remove(callback);
            }
        }

        private class ZigBeeIoTimer : IDisposable
        {
            private Timer timer;
            public bool Disposed
            {
                // A null timer is the only disposed marker; Dispose sets it to null under a lock
                // on this.
                get { return timer == null; }
            }

            public ZigBeeIoTimer(int timeout, ZigBeeIoTimerCallback callback)
            {
                timer = new Timer(TimerCallback, callback, timeout, Timeout.Infinite);
            }

            public void Stop()
            {
                if (!Disposed)
                {
                    timer.Change(Timeout.Infinite, Timeout.Infinite);
                }
            }

            public void Dispose()
            {
                lock (this)
                {
                    if (!Disposed)
                    {
                        timer.Dispose();
                        timer = null;
                    }
                }
            }

            private void TimerCallback(object state)
            {
                if (!Disposed)
                {
                    ZigBeeIoTimerCallback callback = state as ZigBeeIoTimerCallback;
                    if (callback != null)
                    {
                        callback();
                        Dispose();
                    }
                }
            }
        }
    }
}
