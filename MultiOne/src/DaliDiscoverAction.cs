/*
 * Discovers DALI devices by scanning random addresses and commissioning them in one proxy call,
 * then initializes the devices found. ActionExecute marks the state DiscoverStarted, hooks the
 * status and done events and starts the scan. Status events show a found-device count. The done
 * event either passes the short addresses to InitAndIdentifyDevices or closes the table and takes
 * the error path. _discoveryState becomes Finished only once DeviceInitDone fires, and the abort
 * handler reads it to decide whether AbortScan is still sent.
 */
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using MultiOne;
using MultiOne.UserActions;
using System;
using System.Collections.Generic;
using System.Linq;

internal class DaliDiscoverAction : InitializationScreen
{
    internal DaliDiscoverAction(NetworkLayout.NetworkNode networkNode, DaliDiscoverProxy daliDiscoverProxy, CommInitializationProxy commInitializationProxy, DevLayer.DeviceLayer deviceLayer) :
        base(networkNode, deviceLayer, commInitializationProxy)
    {
        this._networkNode = networkNode;
        this._daliDiscoverProxy = daliDiscoverProxy;
    }

    protected override void ActionExecute()
    {
        // Set before the scan starts, so an abort arriving at any point before Finished reaches
        // AbortScan.
        this._discoveryState = MultiOne.UserActions.DiscoveryState.DiscoverStarted;

        this._daliDiscoverProxy.DiscoverStatusEvent += OnDiscoverStatusEvent;

        this._daliDiscoverProxy.ScanByRandomAddressAndCommissionDone += OnScanByRandomAddressAndCommissionDone;
        this._daliDiscoverProxy.ScanByRandomAddressAndCommission(44);
    }

    protected override void HandleAbortByUser()
    {
        MultiOne.UserActions.DiscoveryState currentDiscoveryState = this._discoveryState;

        // The state stays DiscoverStarted through device initialization as well, so an abort
        // during InitAndIdentifyDevices also sends AbortScan. After Finished only the button text
        // changes.
        if (currentDiscoveryState == MultiOne.UserActions.DiscoveryState.DiscoverStarted)
        {
            this._daliDiscoverProxy.AbortScan();
        }

        ChangeButtonText(false);
    }

    protected override string GetTitle()
    {
        return UserActionsStrings.Discovering;
    }

    protected override void CreateForm()
    {
        this.CreateForm(ShowForm, UserActionsStrings.ScanArea, UserActionsStrings.ScanNotCompleteDiscoveryFormRemainsOpenCanTakeSeveralMins, UserActionsStrings.DoNotCloseTheFormDuringScan, this._daliDiscoverProxy.AbortScanSupported());
    }

    void OnScanByRandomAddressAndCommissionDone(object sender, ScanByRandomAddressAndCommissionEventArgs e)
    {
        this._daliDiscoverProxy.ScanByRandomAddressAndCommissionDone -= OnScanByRandomAddressAndCommissionDone;
        this._daliDiscoverProxy.DiscoverStatusEvent -= OnDiscoverStatusEvent;

        if (e.Success)
        {
            // The map from the event args goes to InitAndIdentifyDevices unchanged; only its entry
            // count is shown on the form.
            this.OnShortAddressesAssigned(e.ShortAddresses);
        }
        else
        {
            // A failed scan closes the table with its completion texts before the error path runs.
            this.CloseTableUserAction(UserActionsStrings.ScanningCompletedSuccessfully, UserActionsStrings.SelectDeviceFromListAndClickDetailsButton);

            HandleErrorDuringExecution();
        }
    }

    void OnShortAddressesAssigned(Dictionary<byte, bool> shortAddresses)
    {
        string shortAddressesMessageString = string.Format(Strings.NumbersOfShortAddressesAssigned, shortAddresses.Count());

        CreateForm(UserActionsStrings.ShortAddressesAssigned, string.Empty, string.Empty, string.Empty, shortAddressesMessageString,this._daliDiscoverProxy.AbortDeviceIdentificationSupported());

        // Hooked before initialization starts; its handler is what marks the action Finished.
        this._daliDiscoverProxy.DeviceInitDone += OnAllDevicesInitializated;

        this._daliDiscoverProxy.InitAndIdentifyDevices(shortAddresses, _networkNode);
    }

    void OnAllDevicesInitializated(object sender, EventArgs e)
    {
        this._daliDiscoverProxy.DeviceInitDone -= OnAllDevicesInitializated;

        this._discoveryState = MultiOne.UserActions.DiscoveryState.Finished;

        HandleActionSuccessfullyFinished();
    }

    void OnDiscoverStatusEvent(object sender, DiscoverStatusEventArgs e)
    {
        string statusMessage = string.Format(Strings.NumbersOfDevicesFound, e.NumberOfDevicesFound);

        this.ChangeMessage(e.StatusMessage, statusMessage);
    }

    void ShowForm()
    {
        this.ChangeMessage(UserActionsStrings.ClickScan);
    }
}
