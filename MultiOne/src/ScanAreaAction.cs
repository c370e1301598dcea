/*
 * Scans the area of a network node through the network builder proxy as a single step.
 * ActionExecute hooks AreaScanned and starts ScanArea. The handler detaches itself and then either
 * finishes the action or closes the table and takes the error path.
 */
using CommLayer.InterfaceProxy;
using MultiOne.Interfaces.UserActions;
using MultiOne.UI.Tree;
using MultiOne.UserActions;
using MultiOne.UserActions.Forms;
using NetworkLayout;
using System;
using System.Collections.Concurrent;
using System.Windows.Forms;

internal class ScanAreaAction : InitializationScreen
{
    internal ScanAreaAction(NetworkNode networkNode, NetworkBuilderProxy networkBuilderProxy, CommInitializationProxy commInitializationProxy, DevLayer.DeviceLayer deviceLayer) :
        base(networkNode, deviceLayer, commInitializationProxy)
    {
        this._networkNode = networkNode;
        this._networkBuilderProxy = networkBuilderProxy;
    }

    protected override void ActionExecute()
    {
        _networkBuilderProxy.AreaScanned += OnAreaScanned;

        _networkBuilderProxy.ScanArea(_networkNode);
    }

    /// <summary>
    /// Left empty, so a user abort here sends no cancel request to the proxy.
    /// </summary>
    protected override void HandleAbortByUser()
    {
    }

    protected override string GetTitle()
    {
        return UserActionsStrings.ScanningArea;
    }

    protected override void CreateForm()
    {
        this.CreateForm(ShowForm, UserActionsStrings.ScanArea, string.Empty, string.Empty, _networkBuilderProxy.AbortScanAreaSupported());
    }

    void OnAreaScanned(object sender, Utility.EventArgs.ResultEventArgs e)
    {
        this._networkBuilderProxy.AreaScanned -= this.OnAreaScanned;

        // A true result finishes at once; the return keeps the failure steps below from also
        // running.
        if (e.Result)
        {
            HandleActionSuccessfullyFinished();
            return;
        }

        CloseTableUserAction(UserActionsStrings.ScanningCompletedSuccessfully, UserActionsStrings.SelectDeviceFromListAndClickDetailsButton);

        HandleErrorDuringExecution();
    }

    void ShowForm()
    {
        this.ChangeMessage(UserActionsStrings.ClickScan);
    }
}
