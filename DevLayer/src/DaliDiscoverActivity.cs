/*
 * Scans for a single DALI device and commissions it, then initializes and identifies it on the
 * given network node before reporting success. Each step subscribes to the proxy's completion
 * event before issuing its call and unsubscribes inside the handler, so every Start drives one
 * scan-then-init chain.
 */
using ActivitiesInterface;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using NetworkLayout;
using System;
using System.Collections.Generic;

internal class DaliDiscoverActivity : ActivityBase
{
    private readonly DaliDiscoverProxy _daliDiscoverProxy;
    private readonly NetworkNode _networkNode;

    public DaliDiscoverActivity(ICommunicationManager communicationManager, NetworkNode networkNode) : base()
    {
        _daliDiscoverProxy = new DaliDiscoverProxy(communicationManager);
        _networkNode = networkNode;
    }

    public override void Start()
    {
        base.Log("Start scansione nuovo dispositivo", LoggableEventArgs.Levels.Info);
        _daliDiscoverProxy.ScanSingleDeviceAndCommissionDone += ScanSingleDeviceAndCommissioneResult;
        _daliDiscoverProxy.ScanSingleDeviceAndCommission();
    }

    private void ScanSingleDeviceAndCommissioneResult(object sender, ScanSingleDeviceAndCommissionEventArgs e)
    {
        _daliDiscoverProxy.ScanSingleDeviceAndCommissionDone -= ScanSingleDeviceAndCommissioneResult;

        // A failed scan, or a scan that returns no short address, ends the chain with a false
        // result and skips initialization.
        if (e.Success == false || e.ShortAddress == null)
        {
            base.OnFindDevicesDone(false);
        }
        else
        {
            // The init call takes a map keyed by short address; here it holds only the address the
            // scan returned, flagged true.
            var deviceNewMap = new Dictionary<byte, bool>();
            deviceNewMap.Add(e.ShortAddress.Value, true);
            _daliDiscoverProxy.DeviceInitDone += DeviceInitResult;
            _daliDiscoverProxy.InitAndIdentifyDevices(deviceNewMap, _networkNode);
        }
    }

    private void DeviceInitResult(object sender, EventArgs e)
    {
        // Completion is reported as success without inspecting the event arguments.
        _daliDiscoverProxy.DeviceInitDone -= DeviceInitResult;
        base.OnFindDevicesDone(true);
    }
}
