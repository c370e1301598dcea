namespace Utility
{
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
                // There is no loop here, so a wakeup can return true without this caller having
                // consumed a pulse.
                if (!this._eventRaised)
                {
                    retVal = timeout > -1 ? Monitor.Wait(this._waitObject, timeout) : Monitor.Wait(this._waitObject);
                }

                // The flag is cleared even on timeout, which drops a pulse that arrives between
                // the timeout and regaining the lock.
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
