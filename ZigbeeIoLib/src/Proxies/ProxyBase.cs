using ZigbeeIoLib.Actions;
using ZigbeeIoLib.DongleCommandHandler;

namespace ZigbeeIoLib.Proxies
{
    internal class ProxyBase
    {
        /// <summary>
        /// Keep a short timeout yet sufficient to reply.
        /// </summary>
        internal const int ShortTimeout = 5000;

        public ProxyBase(IDongleCmdHandler dongleCmdHandler, IActionRunner actionRunner, string component)
        {
            this.DongleCmdHandler = dongleCmdHandler;
            this.ActionRunner = actionRunner;
            this.Component = component;
            // Each proxy gets its own timer manager, so its timeouts don't touch other proxies.
            this.Timer = actionRunner.NewZigBeeIoTimerManager(); // Make a new timer for basic usage.
            // This registers a callback on the instance during construction, so acks can arrive
            // before a derived constructor has run.
            dongleCmdHandler.RegisterAckHandler(this.Component, ParseAckCommand);
        }

        #region Properties

        internal string Component { get; private set; }
        internal IDongleCmdHandler DongleCmdHandler { get; private set; }
        internal IActionRunner ActionRunner { get; private set; }
        internal IZigBeeIoTimerManager Timer { get; private set; }
        internal AcknowledgeMessage AckMessage { get; private set;} 
        protected byte SequenceNr { get; set; }

        #endregion

        // In case an ack is received update the variable and and signal the calling thread by returning TRUE.
        private bool ParseAckCommand(AcknowledgeMessage ackMessage)
        {
            // An ack for any other sequence number clears AckMessage, so the stored ack always
            // belongs to the current request.
            if (ackMessage.SequenceNumber == SequenceNr)
            {
                this.AckMessage = ackMessage;
                return true;
            }

            this.AckMessage = null;
            return false;
        }
    }
}
