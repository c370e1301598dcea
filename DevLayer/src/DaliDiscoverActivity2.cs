/*
 * Scans by random address and commissions devices through a proxy, then initializes and identifies
 * the returned short addresses under the given network node. The result is reported through
 * OnFindDevicesDone. Start subscribes to the scan-done event before starting the scan, and each
 * handler detaches itself when it runs. A successful scan chains into InitAndIdentifyDevices. An
 * unsuccessful scan reports false straight away.
 */
using ActivitiesInterface;
using static ActivitiesInterface.LoggableEventArgs;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using NetworkLayout;
using System;

internal class DaliDiscoverActivity2 : ActivityBase
{
    #region Private declarations

    private readonly DaliDiscoverProxy _daliDiscoverProxy;
    private readonly NetworkNode _networkNode;
    /// <summary>
    /// Optional address for the scan; when null, Start passes 192 instead.
    /// </summary>
    private readonly byte? _communicationAddress;

    #endregion

    #region Constructor

    internal DaliDiscoverActivity2(CommLayer.ICommunicationManager communicationManager, NetworkNode networkNode, byte? communicationAddress)
    {
        _daliDiscoverProxy = new DaliDiscoverProxy(communicationManager);
        _networkNode = networkNode;
        _communicationAddress = communicationAddress;
    }

    #endregion

    public override void Start()
    {
        Log(DevLayer.Strings.SingleDeviceInitialization, Levels.Info);

        // Attached before the scan starts so a completion raised during the call is still handled.
        _daliDiscoverProxy.ScanByRandomAddressAndCommissionDone += OnScanByRandomAddressAndCommissionDone;
        if (_communicationAddress.HasValue)
        {
            _daliDiscoverProxy.ScanByRandomAddressAndCommission(_communicationAddress.Value);
        }
        else
        {
            _daliDiscoverProxy.ScanByRandomAddressAndCommission(192);
        }

    }

    private void OnScanByRandomAddressAndCommissionDone(object sender, ScanByRandomAddressAndCommissionEventArgs e)
    {
        _daliDiscoverProxy.ScanByRandomAddressAndCommissionDone -= OnScanByRandomAddressAndCommissionDone;
        if (e.Success)
        {
            if (e is ScanByRandomAddressAndCommissionEventArgs commissionEventArgs)
            {
                // Subscribed before InitAndIdentifyDevices so its completion event is not missed.
                _daliDiscoverProxy.DeviceInitDone += OnDeviceInitDone;
                _daliDiscoverProxy.InitAndIdentifyDevices(commissionEventArgs.ShortAddresses, _networkNode);
                return;
            }
        }
        // Reached when the scan reports no success; no initialization is attempted.
        OnFindDevicesDone(false);
    }

    private void OnDeviceInitDone(object sender, System.EventArgs e)
    {
        _daliDiscoverProxy.DeviceInitDone -= OnDeviceInitDone;
        // Reports success whatever the event arguments contain.
        OnFindDevicesDone(true);
    }
}
