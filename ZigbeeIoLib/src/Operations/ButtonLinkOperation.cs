/*
 * Runs button-link commissioning on the dongle. On connect it either starts button link and a
 * timer for the link period, or stops button link. Each device that links is then handled in turn:
 * a match-descriptor request finds its Commissioning-cluster endpoint, three control-area group
 * ids from the profile are written to that endpoint, and a restart-device command is sent. The
 * state field decides which reply each handler acts on, and the retry flag allows one resend per
 * step. After each device, evaluateStartStopButtonLink either restarts button link or stops it,
 * depending on whether the period has expired.
 */
using System;
using ZigbeeIoLib.Actions;
using ZigbeeIoLib.ConnectionController;
using ZigBee;
using ZigBee.Zcl;
using ZigBee.Zcl.CommissioningCluster;
using ZigBee.Zcl.Foundation;
using ZigbeeIoLib.Proxies;

namespace ZigbeeIoLib.Operations {
	internal class ButtonLinkOperation : NetworkOperation {

		// Used in a switch statement located in HandleZclCommandReceived
		private enum State {
			Idle,
			StartButtonLinkDevice,
			StopButtonLinkDevice,
			FindCommissioingEndpoint,
			WriteControlAreaAttributes,
			SendRestartDevice
		}

		private EventHandler<DeviceButtonLinkedEventArgs> deviceButtonLinkedCallback;
		private ulong deviceIeeeAddress;
		private uint linkPeriod;
		private ushort deviceNetworkAddress;
		private ControlAreaProfile controlAreaProfile;
		private OperationEventType operationEventType;
		private bool startButtonLink;
		private byte commissioningEndpoint;
		/// <summary>
		/// Holds the ZCL sequence number of the last write or restart sent; incoming responses
		/// carrying any other number are ignored.
		/// </summary>
		private byte sequenceNumber;
		private State state;
		/// <summary>
		/// Set to true after the first send of a step; the first failure or timeout resends once
		/// and clears it, and the second one abandons the device.
		/// </summary>
		private bool retry;
		private bool buttonLinkStopped;
		/// <summary>
		/// Set by the period timer or by an interrupt; evaluateStartStopButtonLink reads it after
		/// each device to decide between starting and stopping button link.
		/// </summary>
		private bool linkPeriodExpired;

		public ButtonLinkOperation(
			IActionRunner actionRunner, IConnectionController connectionController,
			bool startButtonLink, ulong extendedPanId, uint linkPeriod, ControlAreaProfile controlAreaProfile,
			EventHandler<DeviceButtonLinkedEventArgs> callback)
			: base(actionRunner, connectionController, extendedPanId)
		{
			this.startButtonLink = startButtonLink;
			this.linkPeriod = linkPeriod;
			this.deviceButtonLinkedCallback = callback;
			this.controlAreaProfile = controlAreaProfile;
			this.state = State.Idle;
		}

		protected override void OnConnectSuccess() {
			// Subscribes before anything is sent so no response is missed; OnCleanup removes the
			// handler.
			ConnectionHandle.Dongle.Zcl.ZclCommandReceived += HandleZclCommandReceived;
			if (startButtonLink) {
				StartButtonLink();
				// Cleared before the timer starts so that only this run's expiry can end the link
				// loop.
				linkPeriodExpired = false;
				Timer.Start(ButtonLinkPeriodTimerElapsed, (int)linkPeriod);
				state = State.StartButtonLinkDevice;
			}
			else {
				StopButtonLink();
				state = State.StopButtonLinkDevice;
			}
		}

		protected override void OnConnectFailure() {
		}

		protected override void OnInterrupt() {
			// Reuses the period handler: the flag is set and, if a start result is still awaited,
			// stop is sent at once; otherwise the flag takes effect at the next evaluation.
			ButtonLinkPeriodTimerElapsed();
		}

		protected override void OnCleanup() {
			state = State.Idle;
			ConnectionHandle.Dongle.Zcl.ZclCommandReceived -= HandleZclCommandReceived;
			// Completed reports the last device's IEEE address and stopped flag with ERR_OK; any
			// other outcome reports address 0, stopped true and ERR_FAILED.
			if (operationEventType == OperationEventType.OperationCompleted) {
				deviceButtonLinkedCallback.Invoke(this, new DeviceButtonLinkedEventArgs(deviceIeeeAddress, buttonLinkStopped, Error.ERR_OK));
			}
			else {
				deviceButtonLinkedCallback.Invoke(this, new DeviceButtonLinkedEventArgs(0, true, Error.ERR_FAILED));
			}
			// After this, ConcludeOperation no longer stops timers or records the event type.
			deviceButtonLinkedCallback = null;
			base.OnCleanup();
		}

		private void ButtonLinkPeriodTimerElapsed() {
			linkPeriodExpired = true;
			// A device that is partway through commissioning is not cut off here; the flag is
			// picked up by evaluateStartStopButtonLink when that device finishes.
			if (state == State.StartButtonLinkDevice) {
				StopButtonLink();
				state = State.StopButtonLinkDevice;
			}
		}

		/// <summary>
		/// The start and stop requests share this handler, and the state tells them apart. For
		/// example, a start result of ERR_OK with network address 0x1234 sends a match request to
		/// 0x1234 and moves on to FindCommissioingEndpoint.
		/// </summary>
		private void ButtonLinkDeviceDone(object sender, DeviceButtonLinkedExtEventArgs e) {
			switch (state) {
				case State.StartButtonLinkDevice:
					if (e.Errorcode == Error.ERR_OK) {
						deviceIeeeAddress = e.ieeeAddress;
						deviceNetworkAddress = e.networkAddress;
						buttonLinkStopped = e.buttonLinkStopped;
						retry = true;
						// The first match attempt uses profile 0xC05F; if it fails, MatchDescRsp
						// tries once more with ProfileIdZll.
						MatchDescReq(ZigBee.Address.Short(deviceNetworkAddress), deviceNetworkAddress, 0xC05F, (ushort)ZclClusterId.Commissioning);
						state = State.FindCommissioingEndpoint;
					}
					else {
						ConcludeOperation(OperationEventType.OperationFailed);
					}
					break;
				case State.StopButtonLinkDevice:
					if (e.Errorcode == Error.ERR_OK) {
						deviceIeeeAddress = e.ieeeAddress;
						deviceNetworkAddress = e.networkAddress;
						buttonLinkStopped = e.buttonLinkStopped;
						// The dongle confirmed the stop, so the operation completes and OnCleanup
						// reports this device's address.
						if (buttonLinkStopped) {
							ConcludeOperation(OperationEventType.OperationCompleted);
						}
						else {
							// ZLL button release
							retry = true;
							MatchDescReq(ZigBee.Address.Short(deviceNetworkAddress), deviceNetworkAddress, 0xC05F, (ushort)ZclClusterId.Commissioning);
							state = State.FindCommissioingEndpoint;
						}
					}
					else {
						ConcludeOperation(OperationEventType.OperationFailed);
					}
					break;
			}
		}

		private void MatchDescRsp(object sender, ZdpMatchDescriptorResponseCallbackEventArgs e) {
			if (state == State.FindCommissioingEndpoint) {
				// Only the first matching endpoint is used; an empty match list is treated as a
				// failure.
				if (e.Errorcode == Error.ERR_OK && e.MatchList.Count >= 1) {
					this.commissioningEndpoint = e.MatchList[0];
					state = State.WriteControlAreaAttributes;
					WriteControlAreaAttributes();
					retry = true;
				}
				else {
					if (retry) {
						retry = false;
						MatchDescReq(ZigBee.Address.Short(deviceNetworkAddress), deviceNetworkAddress, ProfileIdZll, (ushort)ZclClusterId.Commissioning);
					}
					else {
						// A second match failure reports this device as failed (address 0, not
						// stopped) and continues the loop without concluding the operation.
						deviceButtonLinkedCallback.Invoke(this, new DeviceButtonLinkedEventArgs(0, false, Error.ERR_FAILED));
						evaluateStartStopButtonLink();
					}
				}
			}
		}

		private void ZclResultCallback(object sender, ZclResultCallbackEventArgs e) {
			if (state == State.WriteControlAreaAttributes || state == State.SendRestartDevice) {
				// This is the send status of the write or restart; a non-success status fails this
				// device and continues the loop.
				if (e.zclStatus != ZclStatus.SUCCESS) {
					deviceButtonLinkedCallback.Invoke(this, new DeviceButtonLinkedEventArgs(0, false, Error.ERR_FAILED));
					evaluateStartStopButtonLink();
				}
			}
		}

		private void HandleZclCommandReceived(object sender, ZclCommandReceivedEventArgs e) {
			switch (state) {
				case State.WriteControlAreaAttributes:
					var writeResponse = e.zclCommand.As<WriteAttributesResponse>();
					if (writeResponse != null && e.zclCommand.SequenceNumber == sequenceNumber) {
						// An empty attribute list in the write response is treated as all three
						// writes succeeding; any returned records count as failure.
						if (writeResponse.Attributes.Length == 0) {
							SendRestartDevice();
							retry = true;
							state = State.SendRestartDevice;
						}
						else {
							deviceButtonLinkedCallback.Invoke(this, new DeviceButtonLinkedEventArgs(0, false, Error.ERR_FAILED));
							evaluateStartStopButtonLink();
						}
					}
					break;
				case State.SendRestartDevice:
					var restartResponse = e.zclCommand.As<RestartDeviceResponse>();
					if (restartResponse != null && e.zclCommand.SequenceNumber == sequenceNumber) {
						// The restart result is reported for this device with stopped false, and
						// the loop continues either way.
						if (restartResponse.Status == (byte)ZclCommissioningRestartDeviceResponseStatus.Success) {
							deviceButtonLinkedCallback.Invoke(this, new DeviceButtonLinkedEventArgs(deviceIeeeAddress, false, Error.ERR_OK));
						}
						else {
							deviceButtonLinkedCallback.Invoke(this, new DeviceButtonLinkedEventArgs(0, false, Error.ERR_FAILED));
						}
						evaluateStartStopButtonLink();
					}
					break;
			}
		}

		/// <summary>
		/// Each step gets one resend; after a second timeout the loop moves on without invoking the
		/// callback for this device.
		/// </summary>
		private void HandleZclTimeout() {
			switch (state) {
				case State.WriteControlAreaAttributes:
					if (retry) {
						WriteControlAreaAttributes();
						retry = false;
					}
					else {
						evaluateStartStopButtonLink();
					}
					break;
				case State.SendRestartDevice:
					if (retry) {
						SendRestartDevice();
						retry = false;
					}
					else {
						evaluateStartStopButtonLink();
					}
					break;
			}
		}

		private void WriteControlAreaAttributes() {
			// A new sequence number is taken on every send, including resends, so a late reply to
			// the earlier attempt no longer matches.
			sequenceNumber = ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();
			ZclCommand zclCommand = new WriteAttributes(sequenceNumber, new ZclAttribute[]
			{
				new ControlAreaIdAttribute(controlAreaProfile.ControlAreaGroupId),
				new HeartbeatIdAttribute(controlAreaProfile.HeartbeatGroupId),
				new ConfigurationIdAttribute(controlAreaProfile.ConfigurationGroupId)
			});
			SendZclCommand(ZigBee.Address.Short(deviceNetworkAddress, commissioningEndpoint), zclCommand);
			Timer.Start(HandleZclTimeout, ZclTimeout);
		}

		private void SendRestartDevice() {
			sequenceNumber = ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber();
			ZclCommand zclCommand = new RestartDevice(
				sequenceNumber,
				RestartDevice.StartupModeOption.RestartUsingCurrentParameterSet,
				RestartDevice.ImmediateOption.DeviceMustRestartImmediatelyAfterDelay,
				0,
				0);
			SendZclCommand(ZigBee.Address.Short(deviceNetworkAddress, commissioningEndpoint), zclCommand);
			Timer.Start(HandleZclTimeout, ZclTimeout);
		}

		/// <summary>
		/// Called after each device's outcome and keeps the link loop running until the period has
		/// expired.
		/// </summary>
		private void evaluateStartStopButtonLink() {

			Console.WriteLine("Evaluate " + state.ToString());
			if (this.linkPeriodExpired) {
				state = State.StopButtonLinkDevice;
				StopButtonLink();
			}
			else {
				state = State.StartButtonLinkDevice;
				StartButtonLink();
			}
		}

		private void StartButtonLink() {
			// Passing true starts button link and false stops it; both results come back through
			// ButtonLinkDeviceDone.
			ConnectionHandle.Dongle.Commissioning.ButtonLinkDevice(true, ActionRunner.EventActionDelegate<DeviceButtonLinkedExtEventArgs>(ButtonLinkDeviceDone));
		}

		private void StopButtonLink() {
			ConnectionHandle.Dongle.Commissioning.ButtonLinkDevice(false, ActionRunner.EventActionDelegate<DeviceButtonLinkedExtEventArgs>(ButtonLinkDeviceDone));
		}

		private void MatchDescReq(ZigBee.Address destAddr, ushort nwkAddrOfInterest, ushort profileId, ushort clusterId) {
			ConnectionHandle.Dongle.Zdp.MatchDescReq(destAddr, nwkAddrOfInterest, profileId, clusterId,
				ActionRunner.EventActionDelegate<ZdpMatchDescriptorResponseCallbackEventArgs>(MatchDescRsp));
		}

		private void SendZclCommand(ZigBee.Address destAddr, ZclCommand zclCommand) {
			// Uses the source endpoint constant defined on ClassicJoinOperation.
			ConnectionHandle.Dongle.Zcl.SendZclCommand(destAddr, ClassicJoinOperation.ZclEndpointUserControlMultione, zclCommand,
				ActionRunner.EventActionDelegate<ZclResultCallbackEventArgs>(ZclResultCallback));
		}

		private void ConcludeOperation(OperationEventType eventType) {
			// The Idle guard makes repeated calls no-ops; timers are stopped and the event type is
			// recorded only while the callback is still set.
			if (state != State.Idle) {
				state = State.Idle;
				if (deviceButtonLinkedCallback != null) {
					Timer.Stop(HandleZclTimeout);
					Timer.Stop(ButtonLinkPeriodTimerElapsed);
					operationEventType = eventType;
				}
				OnOperationEvent(new OperationEventArgs(eventType));
			}
		}
	}
}
