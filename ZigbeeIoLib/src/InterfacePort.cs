/*
 * Tracks whether the connection is open and gates operation starts and event delivery on it. The
 * gate starts closed; HandleConnectionEvent closes it on Closed and opens it on any other event
 * type. CallSafeOperationStart runs a start call on the caller's thread and reports an immediate
 * error through the given handler. BeginAsyncEventHandlerInvoke raises events through
 * Delegate.BeginInvoke one at a time, using callbackDoneEvent to wait until the previous handler
 * has finished.
 */
using System;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using ZigbeeIoLib.DongleCommandHandler;

namespace ZigbeeIoLib
{
    internal abstract class InterfacePort : IConnectionObserver
    {
        protected delegate Error StartOperationDelegate();

        private readonly object sync = new object();
        /// <summary>
        /// Starts signalled so the first event need not wait; it is reset while a handler runs and
        /// set again when that handler completes.
        /// </summary>
        private readonly ManualResetEvent callbackDoneEvent = new ManualResetEvent(true);

        protected InterfacePort()
        {
            Blocked = true;
        }

        private bool Blocked { get; set; }

        public void HandleConnectionEvent(object sender, ConnectionEventArgs args)
        {
            lock (sync)
            {
                Blocked = args.EventType == ConnectionEventType.Closed;
            }
        }

        protected void CallSafeOperationStart<T>(StartOperationDelegate startOperationDelegate, EventHandler<T> handler) where T : ResultEventArgs
        {
            if (Blocked)
            {
                throw new InvalidOperationException("Operation not allowed because interface is not initialized.");
            }
            Error errorCode = startOperationDelegate();
            // Success is reported later by the operation itself; only a failed start calls the
            // handler here, with T built from its single-Error constructor.
            if (errorCode != Error.ZIGBEEIO_ERR_SUCCESS)
            {
                T eventArgs = (T)Activator.CreateInstance(typeof(T), errorCode);
                handler(this, eventArgs);
            }
        }

        protected void BeginAsyncEventHandlerInvoke<T>(EventHandler<T> handler, T e) where T : EventArgs
        {
            lock (sync)
            {
                if (!Blocked)
                {
                    // Waiting inside the lock holds back other events and connection changes until
                    // the previous handler has returned.
                    callbackDoneEvent.WaitOne();
                    callbackDoneEvent.Reset();
                    // BeginInvoke on a delegate needs a single target, so a multicast event is
                    // wrapped in a single-target delegate.
                    EventHandler<T> singleTarget = (s, a) => handler(s, a);
                    singleTarget.BeginInvoke(this, e, CompletionCallback<T>, null);
                }
            }
        }

        private void CompletionCallback<T>(IAsyncResult iar) where T : EventArgs
        {
            AsyncResult ar = (AsyncResult)iar;
            EventHandler<T> handler = (EventHandler<T>)ar.AsyncDelegate;
            // EndInvoke surfaces a handler exception here; Set still runs so later events
            // are not blocked.
            try
            {
                handler.EndInvoke(iar);
            }
            finally
            {
                callbackDoneEvent.Set();
            }
        }
    }
}
