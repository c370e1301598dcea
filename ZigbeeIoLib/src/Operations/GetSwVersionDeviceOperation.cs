/*
 * Reads a device's software version attribute from its Basic cluster. A broadcast network-address
 * request resolves the node's IEEE address, a match-descriptor request finds the endpoint, and a
 * ReadAttributes request is then sent and its response matched by sequence number. The state field
 * gates every reply handler, and a timeout allows one resend. OnCleanup unsubscribes and reports
 * swVersion with error, which is ERR_FAILED by default, ERR_OK when the attribute was found and
 * ERR_TIMEOUT after a second timeout.
 */
using System;
using ZigbeeIoLib.Actions;
using ZigbeeIoLib.ConnectionController;
using ZigBee;
using ZigBee.Zcl;
using ZigBee.Zcl.BasicCluster;
using ZigBee.Zcl.Foundation;
using ZigbeeIoLib.Proxies;

namespace ZigbeeIoLib.Operations {
	internal class GetSwVersionDeviceOperation : NetworkOperation {

		private enum State {
			Idle,
			ResolveNetworkAddress,
			FindEndpoint,
			GetSwVersion
		}

		private readonly ZigBeeNode zigBeeNode;
		private EventHandler<StringEventArgs> getSwVersionCallback;
		private State state;
		private byte sequenceNumber;
		private ushort networkAddressTargetEndpoint;
		private byte targetBasicAreaEndpoint;
		/// <summary>
		/// Changed only when the version attribute is found or when the retry is exhausted; every
		/// other failure path reports ERR_FAILED.
		/// </summary>
		private Error error = Error.ERR_FAILED;
		private string swVersion;
		private bool retry;

		public GetSwVersionDeviceOperation(IActionRunner actionRunner, IConnectionController connectionController, ZigBeeNode zigBeeNode, EventHandler<StringEventArgs> callback) 
		: base(actionRunner, connectionController, zigBeeNode.ExtendedPanId) {
			this.zigBeeNode = zigBeeNode;
			this.getSwVersionCallback = callback;
		}

		protected override void OnInterrupt() {
		}

		protected override void OnConnectSuccess() {
			// Subscribes before the first request so the read response cannot be missed; OnCleanup
			// removes the handler.
			ConnectionHandle.Dongle.Zcl.ZclCommandReceived += HandleZclCommandReceived;
			// The network address of the target is not known yet, so the request is broadcast to
			// rx-on-when-idle devices and looked up by IEEE address.
			NwkAddressReq(ZigBee.Address.Broadcast(BroadcastMode.RxOnWhenIdle, 0), zigBeeNode.IeeeAddress);
			state = State.ResolveNetworkAddress;
		}

		protected override void OnConnectFailure() {
		}

		protected override void OnCleanup() {
			ConnectionHandle.Dongle.Zcl.ZclCommandReceived -= HandleZclCommandReceived;
			getSwVersionCallback.Invoke(this, new StringEventArgs(swVersion, error));
			getSwVersionCallback = null;
			base.OnCleanup();
		}

		private void NwkAddressRsp(object sender, ZdpAddressResponseCallbackEventArgs e) {
			if (state == State.ResolveNetworkAddress) {
				if (e.Errorcode == Error.ERR_OK) {
					networkAddressTargetEndpoint = e.NetworkAddressRemoteDevice;
					MatchDescReq(ZigBee.Address.Short(networkAddressTargetEndpoint), networkAddressTargetEndpoint, 0xC05F, 0x00);
					state = State.FindEndpoint;
				}
				else {
					ConcludeOperation(OperationEventType.OperationFailed);
				}
			}
		}

		private void MatchDescRsp(object sender, ZdpMatchDescriptorResponseCallbackEventArgs e) {
			if (state == State.FindEndpoint) {
				if (e.Errorcode == Error.ERR_OK && e.MatchList.Count >= 1) {
					// Only the first matching endpoint is read; an empty list fails the operation.
					targetBasicAreaEndpoint = e.MatchList[0];
					GetSwVersion();
					// Set after the first read is sent, so HandleZclTimeout can resend exactly
					// once.
					retry = true;
					state = State.GetSwVersion;
				}
				else {
					ConcludeOperation(OperationEventType.OperationFailed);
				}
			}
		}

		private void ZclResultCallback(object sender, global::ZigbeeIoLib.Proxies.ZclResultCallbackEventArgs e) {
			if (state == State.GetSwVersion) {
				if (e.zclStatus != ZclStatus.SUCCESS) {
					ConcludeOperation(OperationEventType.OperationFailed);
				}
			}
		}

		private void HandleZclCommandReceived(object sender, ZclCommandReceivedEventArgs e) {
			if (state == State.GetSwVersion) {
				var readResponse = e.zclCommand.As<ReadAttributesResponse>();
				// The null-callback check drops responses that arrive after cleanup has reported.
				if (readResponse != null && getSwVersionCallback != null && e.zclCommand.SequenceNumber == sequenceNumber) {
					// Stopping the timer first prevents a resend after a valid reply has arrived.
					Timer.Stop(HandleZclTimeout);
					foreach (var zclAttribute in readResponse.Attributes) {
						if (zclAttribute.Value != null && zclAttribute.ClusterId == ZclClusterId.Basic) {
							var attributeId = zclAttribute.AttributeId;
							if (attributeId == SoftwareVersionAttribute.AttributeId) {
								swVersion = zclAttribute.Value.ToString();
								error = Error.ERR_OK;
							}
						}
					}
					// Completes even if no software version attribute was present. In that case
					// swVersion stays null and error stays ERR_FAILED, and that is what the
					// callback reports.
					ConcludeOperation(OperationEventType.OperationCompleted);
				}
			}
		}

		private void HandleZclTimeout() {
			if (state == State.GetSwVersion) {
				if (retry) {
					// The resend takes a new sequence number, so only a reply to this attempt is
					// accepted.
					GetSwVersion();
					retry = false;
				}
				else {
					error = Error.ERR_TIMEOUT;
					ConcludeOperation(OperationEventType.OperationFailed);
				}
			}
		}

		private void NwkAddressReq(ZigBee.Address destAddr, ulong ieeeAddrOfInterest) {
			ConnectionHandle.Dongle.Zdp.NwkAddrReq(destAddr, ieeeAddrOfInterest, ActionRunner.EventActionDelegate<ZdpAddressResponseCallbackEventArgs>(NwkAddressRsp));
		}

		private void MatchDescReq(ZigBee.Address destAddr, ushort nwkAddrOfInterest, ushort profileId, ushort clusterId) {
			ConnectionHandle.Dongle.Zdp.MatchDescReq(destAddr, nwkAddrOfInterest, profileId, clusterId,
				ActionRunner.EventActionDelegate<ZdpMatchDescriptorResponseCallbackEventArgs>(MatchDescRsp));
		}

		private void GetSwVersion() {
			sequenceNumber = ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();
			ZclCommand zclCommand = new ReadAttributes(sequenceNumber, new ZclAttribute[] { new SoftwareVersionAttribute() });
			SendZclCommand(ZigBee.Address.Short(networkAddressTargetEndpoint, targetBasicAreaEndpoint), zclCommand);
			// HandleZclTimeout fires if no matching response arrives within ZclTimeout.
			Timer.Start(HandleZclTimeout, ZclTimeout);
		}

		private void SendZclCommand(ZigBee.Address destAddr, ZclCommand zclCommand) {
			ConnectionHandle.Dongle.Zcl.SendZclCommand(destAddr, ClassicJoinOperation.ZclEndpointUserControlMultione, zclCommand,
				ActionRunner.EventActionDelegate<global::ZigbeeIoLib.Proxies.ZclResultCallbackEventArgs>(ZclResultCallback));
		}

		private void ConcludeOperation(OperationEventType eventType) {
			// The Idle guard makes later conclusions no-ops, for example from a send-status
			// failure that arrives after the response.
			if (state != State.Idle) {
				state = State.Idle;
				OnOperationEvent(new OperationEventArgs(eventType));
			}
		}
	}
}
