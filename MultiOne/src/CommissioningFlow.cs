/*
 * Scans the bus by short address through the discover proxy, decides from the scan result whether
 * devices need commissioning, and ends by initializing and identifying the resulting short
 * addresses against the network node. Control moves through event handlers: SubscribeScanEvents
 * starts the scan, the scan-done handler branches into dialogs or commissioning, the
 * commissioning-done handler merges new addresses with the unique ones from the scan, and
 * identification ends the action through Abort. _state records which proxy operation is running so
 * an abort reaches the right proxy. Each handler detaches itself before acting, so a later run
 * does not receive stale events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DevLayer;
using MultiOne;
using MultiOne.UserActions;
using NetworkLayout;
using Utility;

partial class CommissioningFlow : ActionBase
{
    internal CommissioningFlow(NetworkNode networkNode, DaliDiscoverProxy daliDiscoverProxy, CommissionProxy commissionProxy, CommInitializationProxy commInitializationProxy, DeviceLayer deviceLayer)
        : base(networkNode, deviceLayer, commInitializationProxy)
    {
        _networkNode = networkNode;
        _daliDiscoverProxy = daliDiscoverProxy;
        _commissionProxy = commissionProxy;
        // Starting in Default means an abort before the scan reaches no proxy and only calls
        // Abort(false).
        _state = OperationState.Default;
    }

    protected override void SubscribeScanEvents()
    {
        // Both handlers are attached before ScanByShortAddress starts, so no progress or
        // completion event can be missed.
        _daliDiscoverProxy.ScanByShortAddressDone += DiscoverAllDevices_DiscoverAllDevicesDone;
        _daliDiscoverProxy.DiscoverStatusEvent += GetDiscoverStatusMessage;
        _daliDiscoverProxy.ScanByShortAddress();
    }

    /// <summary>
    /// Aborts the running scan or commissioning.
    /// </summary>
    protected override void DoAbortUserAction()
    {
        // The abort goes only to the proxy whose operation _state marks as running. In any other
        // state, only the base Abort(false) runs.
        switch (_state)
        {
            case OperationState.InstanciateDiscoverAllDevices:
                _daliDiscoverProxy.AbortScan();
                break;
            case OperationState.Commissioning:
                _commissionProxy.AbortCommissioning();
                break;
            default:
                break;
        }
        Abort(false);
    }

    protected override string GetDefaultTitle()
    {
        return UserActionsStrings.ScanningTitle;
    }

    protected override void DoSkipAction()
    {
        // The scan state is set first so that an abort raised during the partial-abort dialog goes
        // to the discover proxy. The last argument tells PartialAbort whether that proxy can abort
        // a scan at all.
        _state = OperationState.InstanciateDiscoverAllDevices;
        PartialAbort(() => { SkipScanAndIdentify(); },
                UserActionsStrings.CommissionSkipScanTitle,
                UserActionsStrings.CommissionSkipScanMessage,
                UserActionsStrings.CommissionSkipScanButtonText,
                _daliDiscoverProxy.AbortScanSupported());
    }

    private void DiscoverAllDevices_DiscoverAllDevicesDone(object sender, ScanByShortAddressEventArgs e)
    {
        // The scan handlers are removed before branching, because commissioning and identification
        // subscribe to other events and must not trigger this one again.
        _daliDiscoverProxy.ScanByShortAddressDone -= DiscoverAllDevices_DiscoverAllDevicesDone;
        _daliDiscoverProxy.DiscoverStatusEvent -= GetDiscoverStatusMessage;
        if (e.Success)
        {
            // The scan reports a device count per short address. For example, {3: Single, 7:
            // Multiple, 9: Single} gives unique addresses [3, 9] and duplicates [7]. The unique
            // list is kept in a field so it can be merged in after commissioning.
            _discoveredUniqueShortAddresses = e.DiscoveredDevices.DevicesByShortAddress.Where(device => device.Value == NumberOfDevices.Single).Select(device => device.Key).ToList();
            var duplicateShortAddresses = e.DiscoveredDevices.DevicesByShortAddress.Where(device => device.Value == NumberOfDevices.Multiple).Select(device => device.Key).ToList();
            // Commissioning is offered whenever the scan reports any uncommissioned devices,
            // regardless of address conflicts.
            var commissionAll = e.DiscoveredDevices.UncommissionedDevices != 0;
            // Duplicates plus uncommissioned devices let the user pick a mode. Duplicates alone
            // ask whether to resolve them. Uncommissioned devices alone ask whether to commission
            // them. With neither, the single addresses are identified directly.
            if (duplicateShortAddresses.Any())
            {
                if (commissionAll)
                {
                    CommissionIntResults(duplicateShortAddresses, e.DiscoveredDevices);
                }
                else
                {
                    AskCommissionDuplicates(duplicateShortAddresses, e.DiscoveredDevices);
                }
            }
            else
            {
                if (commissionAll)
                {
                    AskCommissionUncommissioned(e.DiscoveredDevices);
                }
                else
                {
                    var unCommissionedShortAddresses = e.DiscoveredDevices.DevicesByShortAddress.Where(device => device.Value == NumberOfDevices.Single).Select(device => device.Key).ToList();
                    IdentifyDevices(unCommissionedShortAddresses);
                }
            }
        }
        else
        {
            // A failed scan shows an error and ends the action. Nothing is commissioned or
            // identified.
            MessageBoxWindow(UserActionsStrings.ScanFailedTitle, UserActionsStrings.ScanFailedMessage);
            Abort();
        }
    }

    private void AskCommissionDuplicates(List<byte> duplicateShortAddresses, DiscoveredDevices allDiscoveredDevices)
    {
        // Yes commissions the duplicates together with any uncommissioned devices. No skips
        // commissioning and identifies every address whose count is not zero, including the
        // duplicated ones.
        if (MessageBoxWindow(UserActionsStrings.CommissionDuplicatesTitle, UserActionsStrings.CommissionDuplicatesMessage, MessageBoxButtons.YesNo) == DialogResult.Yes)
        {
            CommissionIntResults(duplicateShortAddresses);
            return;
        }
        var shortAddresses = allDiscoveredDevices.DevicesByShortAddress.Where(device => device.Value != 0).Select(device => device.Key).ToList();
        IdentifyDevices(shortAddresses);
    }

    private void AskCommissionUncommissioned(DiscoveredDevices allDiscoveredDevices)
    {
        if (MessageBoxWindow(UserActionsStrings.CommissionUncommissionedTitle, UserActionsStrings.CommissionUncommissionedMessage, MessageBoxButtons.YesNo) == DialogResult.Yes)
        {
            CommissionIntResults();
            return;
        }
        var shortAddresses = allDiscoveredDevices.DevicesByShortAddress.Where(device => device.Value != 0).Select(device => device.Key).ToList();
        IdentifyDevices(shortAddresses);
    }

    private void CommissionIntResults(List<byte> duplicateShortAddresses, DiscoveredDevices allDiscoveredDevices)
    {

        // The mode choice runs through Utility.Threading.ExecuteAction with the abort-waiting
        // delegate. CommissionAll also resolves the duplicates, CommissionUncommissioned leaves
        // them alone, and None skips straight to identification. Any other value throws.
        Utility.Threading.ExecuteAction(() =>
        {
            switch (SelectCommissioningType())
            {
                case CommissionMode.CommissionAll:
                    CommissionIntResults(duplicateShortAddresses);
                    break;
                case CommissionMode.CommissionUncommissioned:
                    CommissionIntResults();
                    break;
                case CommissionMode.None:
                    var shortAddresses = allDiscoveredDevices.DevicesByShortAddress.Where(device => device.Value != 0).Select(device => device.Key).ToList();
                    IdentifyDevices(shortAddresses);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }, _abortWaitingWindowDelegate);
    }

    private void CommissionIntResults(List<byte> duplicateShortAddresses)
    {
        // The state is set before anything starts so that an abort during commissioning is
        // forwarded to _commissionProxy.
        _state = OperationState.Commissioning;
        UpdateUi(UserActionsStrings.CommissioningTitle, string.Empty, string.Empty, UserActionsStrings.CommissioningMessage, string.Empty,
            _commissionProxy.AbortCommissioningSupported());
        _commissionProxy.CommissioningDone += CommissioningFlow_CommissioningIntResultsDone;
        _commissionProxy.CommissioningStatusEvent += _commissionProxy_CommissioningStatusEvent;
        var success = _commissionProxy.CommissionUncommissionedDevicesAndDevicesOnShortAddress(duplicateShortAddresses);

        // On a false return, the handlers just attached are removed again, the failure is
        // reported, and the action ends.
        if (success == false)
        {
            _commissionProxy.CommissioningDone -= CommissioningFlow_CommissioningIntResultsDone;
            _commissionProxy.CommissioningStatusEvent -= _commissionProxy_CommissioningStatusEvent;
            MessageBoxWindow(UserActionsStrings.CommissioningFailedTitle, UserActionsStrings.CommissioningFailedMessage);
            Abort();
        }
    }

    private void CommissionIntResults()
    {
        _state = OperationState.Commissioning;
        UpdateUi(UserActionsStrings.CommissioningTitle, string.Empty, string.Empty, UserActionsStrings.CommissioningMessage, string.Empty,
            _commissionProxy.AbortCommissioningSupported());
        _commissionProxy.CommissioningDone += CommissioningFlow_CommissioningIntResultsDone;
        _commissionProxy.CommissioningStatusEvent += _commissionProxy_CommissioningStatusEvent;
        // Unlike the overload with a list, this call addresses only uncommissioned devices and
        // leaves duplicated short addresses unresolved.
        var success = _commissionProxy.CommissionUncommissionedDevices();

        if (success == false)
        {
            _commissionProxy.CommissioningDone -= CommissioningFlow_CommissioningIntResultsDone;
            _commissionProxy.CommissioningStatusEvent -= _commissionProxy_CommissioningStatusEvent;
            MessageBoxWindow(UserActionsStrings.CommissioningFailedTitle, UserActionsStrings.CommissioningFailedMessage);
            Abort();
        }
    }

    private void _commissionProxy_CommissioningStatusEvent(object sender, DiscoverStatusEventArgs e)
    {
        // The running device count from the proxy is formatted into the progress line shown under
        // the status message.
        string message = string.Format(Strings.CommissionIntResultsUi, e.NumberOfDevicesFound);
        UpdateUi(e.StatusMessage, message);
    }

    private void CommissioningFlow_CommissioningIntResultsDone(object sender, CommissioningResultEventArgs e)
    {
        _commissionProxy.CommissioningDone -= CommissioningFlow_CommissioningIntResultsDone;
        _commissionProxy.CommissioningStatusEvent -= _commissionProxy_CommissioningStatusEvent;
        // Success merges the commissioned addresses with the scan's unique ones. For example, [7,
        // 12] plus [3, 7] becomes [7, 12, 3] after Distinct. Failed shows an error and ends the
        // action. Aborted only shows the abort message and calls no Abort here.
        if (e.ResultStatus == CommissioningStatus.Success)
        {
            var list = e.CommissionedDevices;
            // AddRange appends to the list taken from the event arguments rather than to a new
            // list.
            list.AddRange(_discoveredUniqueShortAddresses);
            // Distinct matters here: a repeated address would make the ToDictionary call in
            // IdentifyDevices throw.
            IdentifyDevices(list.Distinct().ToList());
        }
        else if (e.ResultStatus == CommissioningStatus.Failed)
        {
            // Failed
            MessageBoxWindow(UserActionsStrings.CommissioningFailedTitle, UserActionsStrings.CommissioningFailedMessage);
            Abort();
        }
        else if (e.ResultStatus == CommissioningStatus.Aborted)
            ShowAbortMessage();
    }

    private void GetDiscoverStatusMessage(object sender, DiscoverStatusEventArgs e)
    {
        string message = string.Format(Strings.InstancesCreatedUi, e.NumberOfDevicesFound);
        UpdateUi(e.StatusMessage, message);
    }

    private void IdentifyDevices(List<byte> shortAddresses)
    {
        string message = string.Format(Strings.IdentifyDevicesUi, shortAddresses.Count());
        // The identify screen offers abort only when the discover proxy supports aborting
        // identification.
        UpdateUi(UserActionsStrings.CommissionIntResultsUiTitle, string.Empty, string.Empty, string.Empty, message,
            _daliDiscoverProxy.AbortDeviceIdentificationSupported());

        
        // Every address starts mapped to false before it is handed to the proxy. ToDictionary
        // throws on a repeated key, so callers must pass distinct addresses.
        Dictionary<byte, bool> dictionary = shortAddresses.ToDictionary(device => device, device => false);
        _daliDiscoverProxy.DeviceInitDone += _daliDiscoverProxy_InitAndIdentifyDone;
        _daliDiscoverProxy.InitAndIdentifyDevices(dictionary, _networkNode);
    }

    private void _daliDiscoverProxy_InitAndIdentifyDone(object sender, EventArgs e)
    {
        // Finishing initialization and identification is the normal end of the flow, so the
        // handler detaches itself and closes the action.
        _daliDiscoverProxy.DeviceInitDone -= _daliDiscoverProxy_InitAndIdentifyDone;
        Abort();
    }

    private void SkipScanAndIdentify()
    {
        // Skipping the scan only changes the info text. The scan, commissioning and identification
        // steps are not started from here.
        InfoUpdateUi(UserActionsStrings.CommissioningMessage);
    }

    /// <summary>
    /// Tracks which proxy operation is running so that DoAbortUserAction can route an abort.
    /// </summary>
    private enum OperationState
    {
        Default,
        InstanciateDiscoverAllDevices,
        FindShortAddressList,
        Commissioning,
        Identify
    }
}
