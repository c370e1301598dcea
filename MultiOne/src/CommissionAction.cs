/*
 * Runs commissioning of unassigned devices as a form-driven action. ActionExecute hooks the
 * proxy's status and done events and starts CommissionAllDevices. Status events update the form
 * message with a device count, and the done event picks the next step from the result. On success
 * the returned short addresses are shown as a count and passed to InitAndIdentifyDevices, and the
 * action finishes only when DeviceInitDone fires. Each handler detaches itself before acting, so a
 * later raise of the same event does not re-enter the flow.
 */
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using MultiOne;
using MultiOne.Interfaces.UserActions;
using MultiOne.UI.Tree;
using MultiOne.UserActions;
using MultiOne.UserActions.Forms;
using NetworkLayout;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

internal class CommissionAction : InitializationScreen
{
    internal CommissionAction(NetworkNode networkNode, CommissionProxy commissionProxy, CommInitializationProxy commInitializationProxy, DevLayer.DeviceLayer deviceLayer) :
        base(networkNode, deviceLayer, commInitializationProxy)
    {
        this._networkNode = networkNode;
        this._commissionProxy = commissionProxy;
    }

    protected override void ActionExecute()
    {
        // Handlers are attached before starting, so events raised during CommissionAllDevices
        // itself are still received.
        _commissionProxy.CommissioningDone += OnCommissioningDone;
        _commissionProxy.CommissioningStatusEvent += OnCommissioningStatusEvent;

        // On a false return the handlers are detached here, then the unassigned-devices table is
        // closed with its warning texts and the error path runs.
        if (!_commissionProxy.CommissionAllDevices())
        {
            _commissionProxy.CommissioningDone -= OnCommissioningDone;

            _commissionProxy.CommissioningStatusEvent -= OnCommissioningStatusEvent;

            CloseTableUserAction(UserActionsStrings.WarningAllUnassignedDevicesCommissioned, UserActionsStrings.ThisWarningWonAffectGrouping);

            HandleErrorDuringExecution();
        }
    }

    protected override void HandleAbortByUser()
    {
        _commissionProxy.AbortCommissioning();
    }

    protected override string GetTitle()
    {
        return UserActionsStrings.AssigningShortAddressesToDevices;
    }

    protected override void CreateForm()
    {
        this.CreateForm(ShowForm, UserActionsStrings.UnassignedDevices, string.Empty, string.Empty, this._commissionProxy.AbortCommissioningSupported());
    }

    void OnCommissioningDone(object sender, CommissioningResultEventArgs e)
    {
        _commissionProxy.CommissioningDone -= OnCommissioningDone;
        _commissionProxy.CommissioningStatusEvent -= OnCommissioningStatusEvent;

        // Aborted closes the table with the warning texts before the error path. Failure goes
        // straight to the error path. Any other status only leaves the handlers detached.
        if (e.ResultStatus == CommissioningStatus.Success)
        {
            OnShortAddressesAssigned(e.CommissionedDevices);
        }
        else if (e.ResultStatus == CommissioningStatus.Aborted)
        {
            CloseTableUserAction(UserActionsStrings.WarningAllUnassignedDevicesCommissioned, UserActionsStrings.ThisWarningWonAffectGrouping);

            HandleErrorDuringExecution();
        }
        else if(e.ResultStatus == CommissioningStatus.Failure)
        {
            HandleErrorDuringExecution();
        }
    }

    void OnShortAddressesAssigned(List<byte> shortAddresses)
    {
        string shortAddressesString = string.Format(Strings.NumbersOfShortAddressesAssigned, shortAddresses.Count());

        this.CreateForm(
            UserActionsStrings.ShortAddressesAssigned, 
            string.Empty, 
            string.Empty, 
            string.Empty, 
            shortAddressesString, 
            this._commissionProxy.AbortDeviceIdentificationSupported());
        
        // Every address maps to false, e.g. [3, 7] becomes {3: false, 7: false}. Addresses must be
        // distinct, since ToDictionary throws on a repeated key.
        var shortAddressWithIdentify = shortAddresses.ToDictionary(device => device, device => false);

        // Attached just before the call that raises it and detached in OnAllDevicesInitializated,
        // which alone reports success.
        this._commissionProxy.DeviceInitDone += OnAllDevicesInitializated;

        this._commissionProxy.InitAndIdentifyDevices(shortAddressWithIdentify, _networkNode);
    }

    void OnAllDevicesInitializated(object sender, EventArgs e)
    {
        this._commissionProxy.DeviceInitDone -= OnAllDevicesInitializated;

        HandleActionSuccessfullyFinished();
    }

    void OnCommissioningStatusEvent(object sender, DiscoverStatusEventArgs e)
    {
        string numberString = string.Format(Strings.NumbersOfDevicesCommissioned, e.NumberOfDevicesFound);

        ChangeMessage(e.StatusMessage, numberString);
    }

    void ShowForm()
    {
        this.ChangeMessage(UserActionsStrings.ClickScan);
    }
}
