/*
 * Commissions all devices through a proxy built on the communication manager, then initializes and
 * identifies the commissioned ones under the given network node. The outcome is reported through
 * OnFindDevicesDone. Each handler detaches itself on entry, so any later event from the same proxy
 * is ignored. A Success status leads on to device initialization. Any other status, or a false
 * return from CommissionAllDevices, reports false.
 */
using System.Collections.Generic;
using System.Linq;
using ActivitiesInterface;
using static ActivitiesInterface.LoggableEventArgs;
using CommLayer.InterfaceProxy;
using CommLayerInterface;

internal class CommissionDevicesActivity : ActivityBase
{
    private readonly CommissionProxy _commissionProxy;
    private readonly NetworkLayout.NetworkNode _networkNode;

    internal CommissionDevicesActivity(CommLayer.ICommunicationManager communicationManager, NetworkLayout.NetworkNode networkNode)
    {
        _commissionProxy = new CommissionProxy(communicationManager);
        _networkNode = networkNode;
    }

    public override void Start()
    {
        Log(ResourceLookup.rl(8553), Levels.Info);
        // Subscribed before the call so that a completion raised during CommissionAllDevices is
        // not missed.
        _commissionProxy.CommissioningDone += OnCommissioningDone;
        if (!_commissionProxy.CommissionAllDevices())
        {
            // On a false return the handler is detached again and failure is reported at once,
            // without waiting for the event.
            _commissionProxy.CommissioningDone -= OnCommissioningDone;

            OnFindDevicesDone(false);
        }
    }

    private void OnCommissioningDone(object sender, CommissioningResultEventArgs e)
    {
        _commissionProxy.CommissioningDone -= OnCommissioningDone;

        switch (e.ResultStatus)
        {
            case CommissioningStatus.Success:
            {
                List<byte> commissionedDevices = e.CommissionedDevices;
                // Maps each commissioned device byte to true; ToDictionary throws if the list
                // holds the same byte twice.
                Dictionary<byte, bool> devicesDictionary = commissionedDevices.ToDictionary(device => device, device => true);

                _commissionProxy.DeviceInitDone += OnDeviceInitDone;
                _commissionProxy.InitAndIdentifyDevices(devicesDictionary, _networkNode);
                break;
            }
            default:
            {
                OnFindDevicesDone(false);
                break;
            }
        }
    }

    private void OnDeviceInitDone(object sender, System.EventArgs e)
    {
        _commissionProxy.DeviceInitDone -= OnDeviceInitDone;
        // Reports success whatever the event arguments contain.
        OnFindDevicesDone(true);
    }
}
