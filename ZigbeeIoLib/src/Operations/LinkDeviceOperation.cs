/*
 * Links a device to the network through the dongle's commissioning service, then configures it
 * over ZCL, as a chain of asynchronous steps. After the connection succeeds, LinkDevice starts the
 * chain. The link result supplies the device's network address, and a match-descriptor request
 * then finds its commissioning endpoint. The operation writes three control-area group IDs to that
 * endpoint and finally asks the device to restart. Each callback acts only when `state` names the
 * step it answers, and ConcludeOperation records the outcome that OnCleanup reports through the
 * callback.
 */
using System;
using ZigBee;
using ZigBee.Zcl;
using ZigBee.Zcl.Foundation;
using ZigBee.Zcl.CommissioningCluster;
using ZigbeeIoLib.ConnectionController;
using ZigbeeIoLib.Actions;

namespace ZigbeeIoLib.Operations
{
    internal class LinkDeviceOperation : NetworkOperation
    {

        // Parameters
        private EventHandler<ResultEventArgs> deviceLinkedCallback;
        private ulong deviceIeeeAddress;
        /// <summary>
        /// Taken from the link result and, together with `commissioningEndpoint`, used as the
        /// destination of both ZCL commands.
        /// </summary>
        private ushort deviceNetworkAddress;
        private ControlAreaProfile controlAreaProfile;
        /// <summary>
        /// Set by ConcludeOperation and read by OnCleanup: only OperationCompleted is reported as
        /// ERR_OK, and every other value is reported as ERR_FAILED.
        /// </summary>
        private OperationEventType operationEventType;

        // State
        byte commissioningEndpoint;
        /// <summary>
        /// Sequence number of the most recent ZCL command sent. Responses are accepted only when
        /// they carry it, and each resend draws a new number, so a late reply to the first attempt
        /// is ignored.
        /// </summary>
        private byte sequenceNumber;
        private State state;
        /// <summary>
        /// Set to true after the first send of a step. The first timeout clears it and resends
        /// once, and a second timeout fails the operation.
        /// </summary>
        private bool retry;
 

        /// <summary>
        /// Callbacks check this before acting, so a reply that arrives after its step has passed,
        /// or after the operation has concluded (Idle), has no effect.
        /// </summary>
        private enum State
        {
            Idle,
            LinkDevice,
            FindCommissioingEndpoint,
            WriteControlAreaAttributes,
            SendRestartDevice,
            Completed
        }

        public LinkDeviceOperation(IActionRunner actionRunner, IConnectionController connectionController, ulong extendedPanId, ulong deviceIeeeAddress, ControlAreaProfile controlAreaProfile, EventHandler<ResultEventArgs> callback) :
            base(actionRunner, connectionController, extendedPanId)
        {
            this.deviceIeeeAddress = deviceIeeeAddress;
            this.deviceLinkedCallback = callback;
            this.controlAreaProfile = controlAreaProfile;

            state = State.Idle;
        }

        /// <summary>
        /// The ZCL subscription stays in place for the whole operation because the write and
        /// restart replies arrive as unsolicited commands. OnCleanup removes it.
        /// </summary>
        protected override void OnConnectSuccess()
        {
            ConnectionHandle.Dongle.Zcl.ZclCommandReceived += HandleZclCommandReceived;
            LinkDevice(deviceIeeeAddress);
            state = State.LinkDevice;
        }

        protected override void OnConnectFailure()
        {
        }

        protected override void OnInterrupt()
        {
        }

        /// <summary>
        /// Unsubscribes, then invokes the caller's callback exactly once and drops the reference to
        /// it before the base class cleans up.
        /// </summary>
        protected override void OnCleanup()
        {
            state = State.Idle;

            ConnectionHandle.Dongle.Zcl.ZclCommandReceived -= HandleZclCommandReceived;
            if (operationEventType == OperationEventType.OperationCompleted)
                deviceLinkedCallback(this, new ResultEventArgs(Error.ERR_OK));
            else
                deviceLinkedCallback(this, new ResultEventArgs(Error.ERR_FAILED));
            deviceLinkedCallback = null;

            base.OnCleanup();
        }

        /// <summary>
        /// Ignored unless the operation is still waiting for the link result. On success the next
        /// step queries the device about itself, using its new short address as both the
        /// destination and the address of interest.
        /// </summary>
        private void LinkDeviceDone(object sender, Proxies.DeviceLinkedEventArgs e)
        {
            if (state == State.LinkDevice)
            {
                if (e.Errorcode == Error.ERR_OK)
                {
                    deviceNetworkAddress = e.networkAddress;
                    MatchDescReq(Address.Short(deviceNetworkAddress), deviceNetworkAddress, 0xC05F, (ushort)ZclClusterId.Commissioning);
                    state = State.FindCommissioingEndpoint;
                }
                else
                {
                    ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }

        /// <summary>
        /// Uses only the first matching endpoint. An error or an empty match list fails the
        /// operation, because there is no endpoint to send the commissioning commands to.
        /// </summary>
        private void MatchDescRsp(object sender, Proxies.ZdpMatchDescriptorResponseCallbackEventArgs e)
        {
            if (state == State.FindCommissioingEndpoint)
            {
                if (e.Errorcode == Error.ERR_OK && e.MatchList.Count >= 1)
                {
                    commissioningEndpoint = e.MatchList[0];
                    WriteControlAreaAttributes();
                    retry = true;
                    state = State.WriteControlAreaAttributes;
                }
                else
                {
                    ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }

        /// <summary>
        /// Reports whether the command could be sent, not the device's answer. A send failure ends
        /// the operation at once, while success leaves the step waiting for a reply or a timeout.
        /// </summary>
        private void ZclResultCallback(object sender, Proxies.ZclResultCallbackEventArgs e)
        {
            if (state == State.WriteControlAreaAttributes || state == State.SendRestartDevice)
            {
                if (e.zclStatus != ZclStatus.SUCCESS)
                {
                    ConcludeOperation(OperationEventType.OperationFailed);
                }
            }
        }

        #region ZclCommandHandlers
        /// <summary>
        /// Receives every ZCL command the dongle gets. A command is acted on only if it converts to
        /// the response type of the current step and carries the expected sequence number; anything
        /// else is dropped silently.
        /// </summary>
        void HandleZclCommandReceived(object sender, Proxies.ZclCommandReceivedEventArgs e)
        {
            switch (state)
            {
                case State.WriteControlAreaAttributes:
                    WriteAttributesResponse zclResponse = e.zclCommand.As<WriteAttributesResponse>();
                    if (zclResponse != null && e.zclCommand.SequenceNumber == this.sequenceNumber)
                    { 
                        // Write Attributes Response records are treated as failures here. An empty
                        // list counts as every write succeeding, and any record fails the whole
                        // operation.
                        if (zclResponse.Attributes.Length == 0)
                        {
                            SendRestartDevice();
                            retry = true;
                            state = State.SendRestartDevice;
                        }
                        else
                        {
                            ConcludeOperation(OperationEventType.OperationFailed);
                        }
                    }
                    break;
                case State.SendRestartDevice:
                    RestartDeviceResponse zclCommand = e.zclCommand.As<RestartDeviceResponse>();
                    if (zclCommand != null && e.zclCommand.SequenceNumber == this.sequenceNumber)
                    { 
                        // A status of zero means the device accepted the restart, which completes
                        // the operation.
                        if (zclCommand.Status == 0)
                        {
                            ConcludeOperation(OperationEventType.OperationCompleted);
                        }
                        else
                        {
                            ConcludeOperation(OperationEventType.OperationFailed);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region ZclTimeoutHandler
        /// <summary>
        /// Runs when the timer started by the current step expires. Outside the write and restart
        /// steps it does nothing.
        /// </summary>
        void HandleZclTimeout()
        {
            switch (state)
            {
                case State.WriteControlAreaAttributes:
                    if (retry)
                    {
                        WriteControlAreaAttributes();
                        retry = false;
                    }
                    else
                    {
                        ConcludeOperation(OperationEventType.OperationFailed);
                    }
                    break;
                case State.SendRestartDevice:
                    if (retry)
                    {
                        SendRestartDevice();
                        retry = false;
                    }
                    else
                    {
                        ConcludeOperation(OperationEventType.OperationFailed);
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Writes the control-area, heartbeat and configuration group IDs from the profile in a
        /// single command. It also restarts the reply timer using the base class's ZclTimeout.
        /// </summary>
        private void WriteControlAreaAttributes()
        {
            sequenceNumber = ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();
            var zclCommand = new WriteAttributes(sequenceNumber, new ZclAttribute[] {
                new ControlAreaIdAttribute(controlAreaProfile.ControlAreaGroupId),
                new HeartbeatIdAttribute(controlAreaProfile.HeartbeatGroupId),
                new ConfigurationIdAttribute(controlAreaProfile.ConfigurationGroupId)
            });

            SendZclCommand(Address.Short(deviceNetworkAddress, commissioningEndpoint), zclCommand);
            Timer.Start(HandleZclTimeout, ZclTimeout);
        }

        private void SendRestartDevice()
        {
            sequenceNumber = ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();
            // Asks for a restart with the current parameter set, immediately after the delay, with
            // both trailing numeric arguments set to zero.
            var zclCommand = new RestartDevice(sequenceNumber, RestartDevice.StartupModeOption.RestartUsingCurrentParameterSet, RestartDevice.ImmediateOption.DeviceMustRestartImmediatelyAfterDelay, 0, 0);

            SendZclCommand(Address.Short(deviceNetworkAddress, commissioningEndpoint), zclCommand);
            Timer.Start(HandleZclTimeout, ZclTimeout);
        }

        private void LinkDevice(ulong deviceIeeeAddress)
        {
            ConnectionHandle.Dongle.Commissioning.LinkDevice(deviceIeeeAddress, ActionRunner.EventActionDelegate<Proxies.DeviceLinkedEventArgs>(LinkDeviceDone));
        }

        private void MatchDescReq(Address destAddr, ushort nwkAddrOfInterest, ushort profileId, ushort clusterId)
        {
            ConnectionHandle.Dongle.Zdp.MatchDescReq(destAddr, nwkAddrOfInterest, profileId, clusterId,
                ActionRunner.EventActionDelegate<Proxies.ZdpMatchDescriptorResponseCallbackEventArgs>(MatchDescRsp));
        }

        private void SendZclCommand(Address destAddr, ZclCommand zclCommand)
        {
            ConnectionHandle.Dongle.Zcl.SendZclCommand(destAddr, 20, zclCommand, ActionRunner.EventActionDelegate<Proxies.ZclResultCallbackEventArgs>(ZclResultCallback));
        }

        /// <summary>
        /// Only the first conclusion counts: the Idle check makes later calls do nothing. When the
        /// callback is still present, the timer is stopped so a pending timeout cannot trigger a
        /// resend.
        /// </summary>
        private void ConcludeOperation(OperationEventType eventType)
        {
            if (state != State.Idle)
            {
                state = State.Idle;

                if (deviceLinkedCallback != null)
                {
                    Timer.Stop(HandleZclTimeout);
                    operationEventType = eventType;
                }

                OnOperationEvent(new OperationEventArgs(eventType));
            }
        }
    }
}
