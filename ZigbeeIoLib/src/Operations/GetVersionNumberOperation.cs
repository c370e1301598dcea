/*
 * Asks the dongle for its version number and passes the returned string and error to the caller's
 * callback during cleanup. OnStart borrows a connection handle for network 0, and OnCleanup
 * releases it.
 */
using System;
using ZigbeeIoLib.Actions;
using ZigbeeIoLib.ConnectionController;

namespace ZigbeeIoLib.Operations
{
    internal class GetVersionNumberOperation : Operation
    {
        private EventHandler<StringEventArgs> versionNumber;
        private ConnectionHandle connectionHandle;
        private StringEventArgs args;
        
        public GetVersionNumberOperation(IActionRunner actionRunner, IConnectionController connectionController, EventHandler<StringEventArgs> callback)
            : base(actionRunner, connectionController)
        {
            versionNumber = callback;
        }

        protected override void OnStart()
        {
            connectionHandle = this.ConnectionController.GetConnectionHandleNetwork(0);
            // Zero is a broadcast for all PAN networks, i.e. the dongle's own PAN network.  
            connectionHandle.Dongle.Upload.GetVersionNumber(
                ActionRunner.EventActionDelegate<StringEventArgs>(GetVersionNumberCallback));
        }

        protected override void OnCleanup()
        {
            this.ConnectionController.Release(connectionHandle);
            connectionHandle = null;
            // args is set only by the version reply, so it is null if cleanup runs without one.
            versionNumber.Invoke(this, args);
            versionNumber = null;
        }

        protected override void OnInterrupt()
        {
        }

        /// <summary>
        /// The null check drops a reply that arrives after cleanup has cleared the callback.
        /// Otherwise the reply's string and error are copied, and the operation reports completion
        /// whatever the error.
        /// </summary>
        private void GetVersionNumberCallback(object sender, StringEventArgs e)
        {
            if (versionNumber != null)
            {
                args = new StringEventArgs(e.str,e.err);
                OnOperationEvent(OperationEventArgs.OperationCompleted);
            }
        }
    }
}
