/*
 * Resets the dongle to factory-new, begins a classic join, joins the network it returns,
 * broadcasts a WakeUp command, and completes 3000 ms after the broadcast succeeds. Each step is
 * started from the previous step's callback, and each callback ignores replies that do not match
 * the current state. A 6000 ms timer guards both the classic join and the network join, and its
 * expiry fails the operation. OnCleanup reports the node's extended PAN id with ERR_OK or
 * ERR_FAILED and releases the connection handle.
 */
using System;
using ZigbeeIoLib.Actions;
using ZigbeeIoLib.ConnectionController;
using ZigBee;
using ZigBee.Zcl;
using ZigbeeIoLib.Proxies;
namespace ZigbeeIoLib.Operations {
	internal class ClassicJoinOperation : Operation {

		private enum State {
			Idle,
			ResetToFactoryNew,
			StartClassicJoin,
			StartJoinNetwork,
			SendWakeUpCommand
		}

		/// <summary>
		/// Also used as the source endpoint for ZCL commands sent by other operations.
		/// </summary>
		internal const byte ZclEndpointUserControlMultione = 0x14;
		/// <summary>
		/// Key into the connection handle's Stopwatches; the stopwatch is created once per handle
		/// and restarted on each successful wake-up broadcast.
		/// </summary>
		internal const string WakeUpStopwatchKey = "WakeUp";

		private EventHandler<AddToNetworkEventArgs> classicJoinedCallback;
		private State state;
		private ConnectionHandle connectionHandle;
		/// <summary>
		/// Starts as Failed so that a cleanup before any conclusion reports ERR_FAILED.
		/// </summary>
		private OperationEventType operationEventType = OperationEventType.OperationFailed;

		public ClassicJoinOperation(IActionRunner actionRunner, IConnectionController connectionController,
			EventHandler<AddToNetworkEventArgs> callback)
			: base(actionRunner, connectionController) {
			this.classicJoinedCallback = callback;
		}

		protected override void OnInterrupt() {
		}

		protected override void OnStart() {
			// The handle is held across all steps until OnCleanup releases it.
			connectionHandle = this.ConnectionController.GetConnectionHandleNetwork(0);
			connectionHandle.Dongle.Upload.ResetToFactoryNew(ActionRunner.EventActionDelegate<StringEventArgs>(ResetToFactoryNewCallback));
			state = State.ResetToFactoryNew;
		}

		protected override void OnCleanup() {
			if (classicJoinedCallback != null) {
				Error errorOperation = operationEventType == OperationEventType.OperationCompleted ? Error.ERR_OK : Error.ERR_FAILED;
				// ExtendedPanId is updated only after a successful classic join; on earlier
				// failures it keeps its previous value.
				classicJoinedCallback.Invoke(this, new AddToNetworkEventArgs(connectionHandle.Node.ExtendedPanId, errorOperation));
				classicJoinedCallback = null;
			}
			this.ConnectionController.Release(connectionHandle);
			connectionHandle = null;
			state = State.Idle;
		}

		private void ConnectedTimerExpired() {
			ConcludeOperation(OperationEventType.OperationFailed);
		}

		private void WakeUpTimerExpired() {
			ConcludeOperation(OperationEventType.OperationCompleted);
		}

		private void ResetToFactoryNewCallback(object sender, StringEventArgs e) {
			if (state != State.ResetToFactoryNew) {
				return;
			}
			if (e.Errorcode == Error.ERR_OK) {
				// If BeginClassicJoin never calls back within 6000 ms, ConnectedTimerExpired fails
				// the operation.
				Timer.Start(ConnectedTimerExpired, 6000);
				connectionHandle.Dongle.Commissioning.BeginClassicJoin(ActionRunner.EventActionDelegate<AddToNetworkEventArgs>(ClassicJoinedEventedCallback));
				state = State.StartClassicJoin;
			}
			else {
				ConcludeOperation(OperationEventType.OperationFailed);
			}
		}

		private void ClassicJoinedEventedCallback(object sender, AddToNetworkEventArgs args) {
			if (state != State.StartClassicJoin) {
				return;
			}
			// The guard timer is stopped before it is restarted for the join step, so a stale
			// expiry cannot fail the next step.
			Timer.Stop(ConnectedTimerExpired);
			if (args.Errorcode == Error.ERR_OK) {
				connectionHandle.Node.ExtendedPanId = args.ExtendedPanId;
				connectionHandle.Dongle.Zdp.ClearCache();
				Timer.Start(ConnectedTimerExpired, 6000);
				connectionHandle.Dongle.Commissioning.JoinNetwork(connectionHandle, ActionRunner.EventActionDelegate<NetworkJoinedEventArgs>(NetworkJoinedCallback));
				state = State.StartJoinNetwork;
			}
			else {
				ConcludeOperation(OperationEventType.OperationFailed);
			}
		}

		private void NetworkJoinedCallback(object sender, NetworkJoinedEventArgs args) {
			// The guard timer is stopped before the state check, so even an unexpected join result
			// cancels it.
			Timer.Stop(ConnectedTimerExpired);
			if (state != State.StartJoinNetwork) {
				return;
			}
			if (args.Errorcode == Error.ERR_OK) {
				ZclCommand zclCommand = new ZigBee.Zcl.WakeUpCluster.WakeUp(ZclDisableDefaultResponse.OnlyOnError, connectionHandle.Dongle.Zcl.GetNextSequenceNumber());
				connectionHandle.Dongle.Zcl.SendZclCommand(ZigBee.Address.Broadcast(BroadcastMode.AllDevices, 255), ZclEndpointUserControlMultione, zclCommand,
					ActionRunner.EventActionDelegate<ZclResultCallbackEventArgs>(WakeUpCallback));
				state = State.SendWakeUpCommand;
			}
			else {
				ConcludeOperation(OperationEventType.OperationFailed);
			}
		}

		private void WakeUpCallback(object sender, ZclResultCallbackEventArgs e) {
			if (state != State.SendWakeUpCommand) {
				return;
			}
			if (e.zclStatus == ZclStatus.SUCCESS) {
				// Success of the send alone does not complete the operation; completion comes when
				// this 3000 ms timer expires.
				Timer.Start(WakeUpTimerExpired, 3000);
				if (!connectionHandle.Stopwatches.ContainsKey(WakeUpStopwatchKey)) {
					connectionHandle.Stopwatches[WakeUpStopwatchKey] = this.ConnectionController.CreateStopwatch();
				}
				connectionHandle.Stopwatches[WakeUpStopwatchKey].Restart();
			}
			else {
				ConcludeOperation(OperationEventType.OperationFailed);
			}
		}

		private void ConcludeOperation(OperationEventType eventType) {
			// Makes repeated conclusions, for example a timer firing after a failure, no-ops.
			if (state == State.Idle) {
				return;
			}
			state = State.Idle;
			OnOperationEvent(new OperationEventArgs(eventType));
			operationEventType = eventType;
		}
	}
}
