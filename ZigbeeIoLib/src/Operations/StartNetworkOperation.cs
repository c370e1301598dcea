/*
 * Asks the dongle to start a network and reports the resulting extended PAN id and outcome to the
 * caller. OnStart takes the controller's handle for extended PAN id 0 and sends the start request.
 * The reply comes back through the action runner, records the outcome and signals completion or
 * failure. OnCleanup then releases the handle and invokes the caller's callback at most once.
 */
namespace ZigbeeIoLib.Operations
{
    using System;

    using global::ZigbeeIoLib.Actions;
    using global::ZigbeeIoLib.ConnectionController;

    using Error = global::ZigbeeIoLib.Error;

    internal class StartNetworkOperation : Operation
    {
        public StartNetworkOperation(IActionRunner actionRunner, IConnectionController connectionController, EventHandler<NetworkStartedEventArgs> callback)
            : base(actionRunner, connectionController)
        {
            this.networkStartedCallback = callback;
        }

        protected override void OnInterrupt()
        {
        }

        protected override void OnStart()
        {
            this.connectionHandle = this.ConnectionController.GetConnectionHandleNetwork(0);
            this.connectionHandle.Dongle.Commissioning.StartNetwork(this.ActionRunner.EventActionDelegate<NetworkStartedEventArgs>(this.StartNetworkCallback));
        }

        protected override void OnCleanup()
        {
            this.ConnectionController.Release(this.connectionHandle);
            if (this.networkStartedCallback != null)
            {
                this.networkStartedCallback.Invoke(this, this.args);
                this.networkStartedCallback = null;
            }
        }

        private void StartNetworkCallback(object sender, NetworkStartedEventArgs e)
        {
            if (e.Errorcode == Error.ERR_OK)
            {
                // Writing the new id into the handle's node means
                // ConnectionController.GetConnectionHandleNetwork returns this same handle for
                // that id. For example, a start that yields id 7 is reused by a later request for
                // 7.
                this.connectionHandle.Node.ExtendedPanId = e.extendedPanId;
                this.connectionHandle.Dongle.Zdp.ClearCache();

                this.args = new NetworkStartedEventArgs(e.extendedPanId, Error.ERR_OK);
                this.OnOperationEvent(OperationEventArgs.OperationCompleted);
            }
            else
            {
                // Any dongle error is reported as ERR_FAILED, keeping the PAN id from the reply.
                this.args = new NetworkStartedEventArgs(e.extendedPanId, Error.ERR_FAILED);
                this.OnOperationEvent(OperationEventArgs.OperationFailed);
            }
        }

        private EventHandler<NetworkStartedEventArgs> networkStartedCallback;
        private ConnectionHandle connectionHandle;
        private NetworkStartedEventArgs args;
    }
}
