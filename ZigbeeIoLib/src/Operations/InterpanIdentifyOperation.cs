/*
 * Runs one inter-PAN identify of a single target node through the dongle's commissioning interface
 * and reports the dongle's error code to the caller's callback. OnStart takes the controller's
 * handle for extended PAN id 0 and sends the request. The dongle's reply comes back through the
 * action runner, stores the result and signals completion. OnCleanup then releases the handle and
 * hands the stored result to the caller.
 */
namespace ZigbeeIoLib.Operations
{
    using System;

    using global::ZigbeeIoLib.Actions;
    using global::ZigbeeIoLib.ConnectionController;

    internal class InterpanIdentifyOperation : Operation
    {
        private EventHandler<ResultEventArgs> identifiedCallback;
        private ResultEventArgs resultEventArgs;

        private ConnectionHandle connectionHandle;

        private ZigBeeNode target;
        private ushort? identifyTimeout = null;

        public InterpanIdentifyOperation(IActionRunner actionRunner, IConnectionController connectionController, ZigBeeNode target, ushort? identifyTimeout, EventHandler<ResultEventArgs> callback)
            : base(actionRunner, connectionController)
        {
            this.target = target;
            // Multiplying a ushort? gives an int?, so this check cannot wrap: 30 becomes 300,
            // while 7000 gives 70000 and is clamped to 65535; null is passed on unchanged.
            if (identifyTimeout != null)
            {
                // Use deciseconds for internal time
                if (identifyTimeout * 10 > ushort.MaxValue)
                {
                    this.identifyTimeout = ushort.MaxValue;
                }
                else
                {
                    this.identifyTimeout = (ushort)(identifyTimeout * 10);
                }
            }
            else
            {
                this.identifyTimeout = identifyTimeout;
            }

            this.identifiedCallback = callback;
        }

        protected override void OnStart()
        {
            this.connectionHandle = this.ConnectionController.GetConnectionHandleNetwork(0);
            this.connectionHandle.Dongle.Commissioning.InterpanIdentify(this.target, this.identifyTimeout, this.ActionRunner.EventActionDelegate<ResultEventArgs>(this.InterpanIdentifyCallback));
        }

        protected override void OnCleanup()
        {
            this.ConnectionController.Release(this.connectionHandle);
            this.connectionHandle = null; 
            this.identifiedCallback.Invoke(this, this.resultEventArgs);
            this.identifiedCallback = null;
        }

        protected override void OnInterrupt()
        {
        }

        private void InterpanIdentifyCallback(object sender, ResultEventArgs e)
        {
            // OnCleanup clears the caller's callback, so a reply that arrives after cleanup is
            // ignored.
            if (this.identifiedCallback != null)
            {
                this.resultEventArgs = new ResultEventArgs(e.Errorcode);
                this.OnOperationEvent(OperationEventArgs.OperationCompleted);
            }
        }
    }
}
