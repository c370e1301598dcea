using System.Linq;
using ZigBee;
using ZigBee.Zcl;
using ZigbeeIoLib.Actions;
using ZigbeeIoLib.ConnectionController;
using ZigbeeIoLib.Proxies;

namespace ZigbeeIoLib.Operations
{
  /// <summary>
  /// Base class for all network operations.
  /// 
  /// Network operations are zigbee operations aimed to control zigbee devices on a Zigbee network
  /// and need a ConnectionHandle to a network.
  /// </summary>
  internal abstract class NetworkOperation : Operation
  {
    internal const string WakeUpStopwatchKey = "WakeUp";
    /// <summary>
    /// Milliseconds; a wake-up within the last minute is considered still valid and is not
    /// repeated.
    /// </summary>
    internal const long WakeUpHoldbackTime = 60000L;
    internal const ushort ProfileidClsnpro = 0xC07F;
    internal const ushort ProfileIdZll = 0xC05E;
    internal const byte ZclEndpointUserControlMultione = 0x14;
    /// <summary>
    /// Settling delay in milliseconds after a successful wake-up before the connection is reported
    /// usable.
    /// </summary>
    internal const int ConnectedTimeout = 1000; // [ms]
    protected const int ZclTimeout = 2500;
    protected const int BroadcastDelay = 1000;
    protected const int UnicastDelay = 250;


    #region Implementation

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="actionRunner">Reference to the action runner that runs this operation object.</param>
    /// <param name="connectionController">The Connection Controller instance through which the network is reached.</param>
    /// <param name="extendedPanId">The extended network ID of the network to operate on.</param>
    protected NetworkOperation(IActionRunner actionRunner, IConnectionController connectionController, ulong extendedPanId)
      : base(actionRunner, connectionController)
    {
      ExtendedPanId = extendedPanId;
    }


    /// <summary>
    /// Read only property ConnectionHandle.
    /// 
    /// ConnectionHandle is an object holding a reference to a ActionRunner (see IActionRunner).
    /// </summary>
    internal ConnectionHandle ConnectionHandle { get; private set; }


    /// <summary>
    /// Read-only access to the Pan Extended Id instance.
    /// </summary>
    protected ulong ExtendedPanId { get; private set; }


    /// <summary>
    /// OnStart implementation.
    /// 
    /// The Abstract (this) implementation of this method will do the following:
    /// Obtain a connection to a dongle.
    /// Use the ConnectionHandle to join the zigbee network.
    /// Wakeup all devices.
    /// Call the abstract methods OnConnectSuccess or OnConnectFailure.
    /// </summary>
    protected override void OnStart()
    {
      //Establish a connection to the zigbee network
      ConnectionHandle = ConnectionController.GetConnectionHandleNetwork(ExtendedPanId);

      // An IEEE address of zero marks a handle whose node has not yet joined the network.
      if (ConnectionHandle.Node.IeeeAddress == 0) // Need one-time join with network
      {
        ConnectionHandle.Dongle.Commissioning.JoinNetwork(ConnectionHandle, ActionRunner.EventActionDelegate<NetworkJoinedEventArgs>(NetworkJoinedCallback));
      }
      else
      {
        // On the network already, see if device recently was woken up.
        if (ConnectionHandle.Stopwatches.ContainsKey(WakeUpStopwatchKey))
        {
          // Re-sends the wake-up only once the holdback time has passed since the last successful
          // one on this handle.
          if (ConnectionHandle.Stopwatches[WakeUpStopwatchKey].GetElapsedMilliseconds() > WakeUpHoldbackTime)
          {
            SendWakeUpCommand();
          }
          else
          {
            // Device has been woken up recently, so have connection already
            ActionRunner.SelfAction(OnConnectSuccess);
          }
        }
        else
        {
          SendWakeUpCommand();
        }
      }
    }


    /// <summary>
    /// OnCleanup implementation.
    /// 
    /// Will release the connection to the Network.
    /// as long as there still is a reference in the Connection Controller to the Connection Instance to be released.
    /// This will be the case if the Connection controller has executed operation objects that are not yet
    /// deleted by the owner (or have the chance to be re-used).
    /// The last object executed on a connection will force Connection Controller to release it.
    /// The amount of references of the instance bound to the Connection Handle
    /// inside the Connection Controller Instance is used to determine if the released connection needs to be removed.
    /// </summary>
    protected override void OnCleanup()
    {
      // The handle is shared; releasing drops this operation's reference and the controller
      // decides whether to tear down the connection.
      ConnectionController.Release(ConnectionHandle);
      ConnectionHandle = null;
    }


    #endregion


    #region NetworkJoinedCallback

    /// <summary>
    /// Call back handler for a network joined event.
    /// </summary>
    private void NetworkJoinedCallback(object sender, NetworkJoinedEventArgs e)
    {
      // A null handle means cleanup already ran, so a late join result is ignored.
      if (ConnectionHandle == null)
      {
        return;
      }
      ConnectionHandle = e.handle;

      if (e.Errorcode == Error.ERR_SUCCESS)
      {
        ConnectionHandle = e.handle;

        SendWakeUpCommand();
      }
      else
      {
        // Resetting the extended PAN id makes the node look unjoined for the next attempt.
        ConnectionHandle.Node.ExtendedPanId = 0; // No good, try again
        ActionRunner.SelfAction(OnConnectFailure);
        // Unlike OnConnectFailure this event is raised immediately, so owners may see
        // OperationFailed before the failure handler runs.
        OnOperationEvent(OperationEventArgs.OperationFailed);
      }
    }
    #endregion


    #region Wake-up related code

    /// <summary>
    /// Send the wake up command and wait for a callback.
    /// </summary>
    private void SendWakeUpCommand()
    {
      // Responses are suppressed unless there is an error, so success is reported by the callback
      // without device replies.
      var cmd = new ZigBee.Zcl.WakeUpCluster.WakeUp(ZclDisableDefaultResponse.OnlyOnError,ConnectionHandle.Dongle.Zcl.GetNextSequenceNumber());
      // Broadcast to all devices; the wake-up timestamp is shared by every operation using this
      // handle.
      ConnectionHandle.Dongle.Zcl.
      SendZclCommand(Address.Broadcast(BroadcastMode.AllDevices, 0xFF),
                     ZclEndpointUserControlMultione, cmd,
                     ActionRunner.
                     EventActionDelegate<ZclResultCallbackEventArgs>(WakeUpCallback));
    }


    /// <summary>
    /// ZclCallback wakeup.
    /// </summary>
    /// <param name="sender">The sender delegate.</param>
    /// <param name="e">The ZclResultCallbackEventArgs containing the reply from the wakeup command.</param>
    private void WakeUpCallback(object sender, ZclResultCallbackEventArgs e)
    {
      if (e.zclStatus == ZclStatus.SUCCESS)
      {
        // Wait a "long" time in case another broadcast wakeup is being sent
        Timer.Start(ConnectedTimerExpired, ConnectedTimeout);
        if (!ConnectionHandle.Stopwatches.ContainsKey(WakeUpStopwatchKey))
        {
          // Stopwatch is created once per handle and then reused by later operations for the
          // holdback check in OnStart.
          ConnectionHandle.Stopwatches[WakeUpStopwatchKey] = ConnectionController.CreateStopwatch();
        }
        ConnectionHandle.Stopwatches[WakeUpStopwatchKey].Restart();
      }
      else
      {
        ActionRunner.SelfAction(OnConnectFailure);
        OnOperationEvent(OperationEventArgs.OperationFailed);
      }
    }


    /// <summary>
    /// Timer expired handler to indicate that connection is good for use.
    /// </summary>
    private void ConnectedTimerExpired()
    {
      ActionRunner.SelfAction(OnConnectSuccess);
    }
    #endregion


    #region Abstract definition

    /// <summary>
    /// OnConnectSuccess handler - called when connection has been successfully made.
    /// </summary>
    protected abstract void OnConnectSuccess();


    /// <summary>
    /// OnConnectFailure handler - called when connection has failed.
    /// </summary>
    protected abstract void OnConnectFailure();
    #endregion
  }
}
