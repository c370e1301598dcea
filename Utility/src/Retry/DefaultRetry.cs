/*
 * Sets a success or failure flag and wakes a waiting caller, which then asks whether to retry.
 */
namespace Utility.Retry
{
    using System.Threading;

    public sealed class DefaultRetry : IRetrySync
    {
        /// <summary>
        /// Static, so one signal is shared by every DefaultRetry instance.
        /// </summary>
        static readonly ManualResetEvent sync = new(false);

        bool _isRetry;

        public void Reset()
        {
            sync.Reset();
        }

        public void Set(bool success)
        {
            _isRetry = success == false;
            sync.Set();
        }

        public bool Wait(int milliseconds = 0)
        {
            // Zero means wait with no timeout. A timed wait returns false if no signal arrives in
            // time.
            if (milliseconds != 0)
            {
                return sync.WaitOne(milliseconds);
            }

            return sync.WaitOne();
        }   
         
        public bool Retry()
        {
            return _isRetry;
        }
    }
}
