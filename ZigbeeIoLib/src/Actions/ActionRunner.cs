using System;
using System.Collections.Concurrent;
using System.Threading;
using ZigbeeIoLib.DongleCommandHandler;

namespace ZigbeeIoLib.Actions
{
    internal interface IAction
    {
        void Execute();
    }

    internal delegate void SelfActionDelegate();

    internal delegate void ZigBeeIoTimerCallback();

    internal interface IZigBeeIoTimerManager
    {
        void Start(ZigBeeIoTimerCallback callback, int timeout);
        void Stop(ZigBeeIoTimerCallback callback);
    }

    internal interface IActionRunner
    {
        void SelfAction(SelfActionDelegate selfActionDelegate);
        EventHandler<T> EventActionDelegate<T>(EventHandler<T> handler) where T : EventArgs;
        void DeviceMessageAction(DeviceMessageReceivedDelegate callback, DeviceMessage message);
        IZigBeeIoTimerManager NewZigBeeIoTimerManager();
        long GetElapsedMilliseconds();
    }

    /// <summary>
    /// Runs queued actions one after another on its own background thread, in the order they
    /// were queued, so the code they call never runs concurrently.
    /// </summary>
    internal class ActionRunner : IActionRunner
    {
        private readonly BlockingCollection<IAction> actions = new BlockingCollection<IAction>();
        private readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

        public ActionRunner()
        {
            Thread thread = new Thread(Run) { IsBackground = true, Name = "ZigbeeIoLib actions" };
            thread.Start();
        }

        public void SelfAction(SelfActionDelegate selfActionDelegate)
        {
            actions.Add(new SelfAction(selfActionDelegate));
        }

        /// <summary>
        /// The returned handler queues a call of the given one, so an event raised on any thread
        /// is handled on the runner's thread.
        /// </summary>
        public EventHandler<T> EventActionDelegate<T>(EventHandler<T> handler) where T : EventArgs
        {
            return (sender, e) => SelfAction(() => handler(sender, e));
        }

        public void DeviceMessageAction(DeviceMessageReceivedDelegate callback, DeviceMessage message)
        {
            actions.Add(new DeviceMessageAction(callback, message));
        }

        public IZigBeeIoTimerManager NewZigBeeIoTimerManager()
        {
            return new ZigBeeIoTimerManager(this);
        }

        public long GetElapsedMilliseconds()
        {
            return clock.ElapsedMilliseconds;
        }

        private void Run()
        {
            foreach (IAction action in actions.GetConsumingEnumerable())
            {
                action.Execute();
            }
        }
    }
}
