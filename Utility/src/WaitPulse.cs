namespace Utility
{
    using System;
    using System.Threading;

    /// <summary>
    /// A simple Wait and Pulse lock for multithreading.
    /// </summary>
    public class WaitPulse
    {
        private readonly object _waitObject;
        /// <summary>
        /// Holds a pulse until a waiter consumes it, so a Pulse sent before Wait is not lost. Only
        /// read or written under the lock.
        /// </summary>
        private bool _eventRaised;

        /// <summary>
        /// Initializes a new instance of the <see cref="WaitPulse"/> class.
        /// </summary>
        public WaitPulse()
        {
            this._waitObject = new object();
        }

        /// <summary>
        /// Wait indefinitely until Pulse is send elsewhere.
        /// </summary>
        public void Wait()
        {
            lock (this._waitObject)
            {
                // The loop re-checks the flag, which guards against spurious wakeups and against
                // another waiter taking the signal first.
                while (!this._eventRaised)
                {
                    Monitor.Wait(this._waitObject);
                }

                // Consuming the signal resets it, so each Pulse releases at most one Wait.
                this._eventRaised = false;
            }
        }

        /// <summary>
        /// Wait until Pulse is send elsewhere or timeout elapses.
        /// </summary>
        /// <param name="timeout">Timeout in milliseconds. Use -1 to wait indefinitely.</param>
        /// <returns>A value indicating if the wait was successful (not timed out).</returns>
        public bool Wait(int timeout)
        {
            bool retVal = true;
            lock (this._waitObject)
            {
                // The loop re-checks the flag, so a wakeup only succeeds once this caller consumes
                // a pulse.
                int start = Environment.TickCount;
                while (!this._eventRaised)
                {
                    if (timeout > -1)
                    {
                        int remaining = timeout - unchecked(Environment.TickCount - start);
                        if (remaining <= 0 || !Monitor.Wait(this._waitObject, remaining))
                        {
                            break;
                        }
                    }
                    else
                    {
                        Monitor.Wait(this._waitObject);
                    }
                }

                // A pulse held in the flag is consumed even if it arrived as the wait timed out.
                retVal = this._eventRaised;
                this._eventRaised = false;
            }

            return retVal;
        }

        /// <summary>
        /// Signal other threads to stop waiting.
        /// </summary>
        public void Pulse()
        {
            Monitor.Enter(this._waitObject);
            try
            {
                this._eventRaised = true;
                // Pulse wakes a single waiter; the others keep waiting for later pulses.
                Monitor.Pulse(this._waitObject);
            }
            finally
            {
                Monitor.Exit(this._waitObject);
            }
        }
    }
}
