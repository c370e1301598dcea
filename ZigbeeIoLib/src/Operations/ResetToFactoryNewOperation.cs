/*
 * Tells the dongle to reset itself to factory-new and reports the outcome to the caller's callback
 * in cleanup. On success it also clears the handle node's extended PAN ID and the ZDP cache, so
 * later lookups do not rely on data from before the reset.
 */
using System;
using ZigbeeIoLib.Actions;
using ZigbeeIoLib.ConnectionController;

namespace ZigbeeIoLib.Operations
{
    internal class ResetToFactoryNewOperation : Operation
    {
        private EventHandler<StringEventArgs> resetToFactoryNewCommandExecuted;
        private ConnectionHandle connectionHandle;
        private StringEventArgs args;

        public ResetToFactoryNewOperation(IActionRunner actionRunner, IConnectionController connectionController, EventHandler<StringEventArgs> callback)
            : base(actionRunner, connectionController)
        {
            resetToFactoryNewCommandExecuted = callback;
        }

        protected override void OnInterrupt()
        {
        }

        protected override void OnStart()
        {      
            connectionHandle = this.ConnectionController.GetConnectionHandleNetwork(0);
            // Zero is a broadcast for all PAN networks, i.e. the dongle's own PAN network.   
            connectionHandle.Dongle.Upload.ResetToFactoryNew(
                ActionRunner.EventActionDelegate<StringEventArgs>(ResetToFactoryNewCallback));
        }

        protected override void OnCleanup()
        {
            this.ConnectionController.Release(connectionHandle);
            connectionHandle = null;
            // The guard makes the callback fire at most once; args is null if no reset reply
            // arrived.
            if (resetToFactoryNewCommandExecuted != null)
            {
                resetToFactoryNewCommandExecuted.Invoke(this, args);
                resetToFactoryNewCommandExecuted = null;
            }
        }
                
        /// <summary>
        /// Runs through the action runner when the dongle answers the reset request.
        /// </summary>
        private void ResetToFactoryNewCallback(object sender, StringEventArgs e)
        {
            // Any error other than ERR_OK is reported as ERR_FAILED, with the reply's string kept.
            if (e.err == Error.ERR_OK)
            {
                connectionHandle.Node.ExtendedPanId = 0;  // reset connection handle node     
                connectionHandle.Dongle.Zdp.ClearCache();
                args = new StringEventArgs(e.str, Error.ERR_OK);                
                OnOperationEvent(OperationEventArgs.OperationCompleted);
            }
            else
            {
                args = new StringEventArgs(e.str, Error.ERR_FAILED);     
                OnOperationEvent(OperationEventArgs.OperationFailed);
            }
        }
    }
}
