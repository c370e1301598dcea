/*
 * Exposes a System.Diagnostics.Stopwatch through the IStopwatch interface, forwarding each call.
 */
namespace ZigbeeIoLib.ConnectionController
{
    internal class Stopwatch : IStopwatch
    {
        private readonly System.Diagnostics.Stopwatch internalStopWatch;

        public Stopwatch()
        {
            internalStopWatch = new System.Diagnostics.Stopwatch();
        }

        public long GetElapsedMilliseconds()
        {
            return internalStopWatch.ElapsedMilliseconds;
        }

        public bool IsRunning()
        {
            return internalStopWatch.IsRunning;
        }

        public void Start()
        {
            internalStopWatch.Start();
        }

        public void Stop()
        {
            internalStopWatch.Stop();
        }

        /// <summary>
        /// Reset before Start makes the elapsed count begin again from zero even if the watch was
        /// running; Start alone would keep adding to it.
        /// </summary>
        public void Restart()
        {
            internalStopWatch.Reset();
            internalStopWatch.Start();
        }
    }
}
