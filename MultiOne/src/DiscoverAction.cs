/*
 * Runs a two-phase discovery: Discover on the network node, then Identify. Each phase has its own
 * done and status events, and the status handlers show a found-device count. _discoveryState
 * records the running phase so an abort cancels the right one, and it becomes Finished only when
 * Identify completes without an abort. Subclasses can change the form texts through GetAbortText
 * and GetCancelText, and can override OnDiscoveryDone, using StartIdentify and
 * HandleDiscoveryCompleted to continue or end the flow.
 */
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using MultiOne;
using MultiOne.Interfaces.UserActions;
using MultiOne.UI.Tree;
using MultiOne.UserActions;
using NetworkLayout;

internal class DiscoverAction : InitializationScreen
{
    internal DiscoverAction(NetworkNode networkNode, DiscoverProxy discoverProxy, CommInitializationProxy commInitializationProxy, DevLayer.DeviceLayer deviceLayer) 
        : base(networkNode, deviceLayer, commInitializationProxy)
    {
        this._networkNode = networkNode;
        this._discoverProxy = discoverProxy;
    }

    protected override void ActionExecute()
    {
        _discoveryState = DiscoveryState.DiscoverStarted;

        _discoverProxy.DiscoveryDone += OnDiscoveryDone;
        _discoverProxy.DiscoverStatusEvent += OnDiscoverStatus;

        _discoverProxy.Discover(_networkNode);
    }

    protected override void HandleAbortByUser()
    {
        ChangeButtonText(true);

        // Only the status handler is detached here. DiscoveryDone stays attached, so a completion
        // raised after AbortDiscover still reaches OnDiscoveryDone, which checks for an Aborted
        // status.
        if (this._discoveryState == DiscoveryState.DiscoverStarted)
        {
            this._discoverProxy.DiscoverStatusEvent -= OnDiscoverStatus;

            _discoverProxy.AbortDiscover();
        }
        else if (this._discoveryState == DiscoveryState.IdentifyStarted)
        {
            // IdentifyDone likewise stays attached, so OnIdentifyDone can route an Aborted result.
            _discoverProxy.IdentifyStatusEvent -= OnIdentifyStatusEvent;
            _discoverProxy.AbortIdentify();
        }
    }

    protected override string GetTitle()
    {
        return UserActionsStrings.Discovering;
    }

    protected override void CreateForm()
    {
        this.CreateForm(ShowForm, GetAbortText(), string.Empty, string.Empty, _discoverProxy.AbortSupported());
    }

    protected virtual string GetCancelText()
    {
        return UserActionsStrings.ClickScan;
    }

    protected virtual string GetAbortText()
    {
        return UserActionsStrings.ScanArea;
    }

    protected virtual void OnDiscoveryDone(object sender, DiscoverResultEventArgs eventArgs)
    {
        _discoverProxy.DiscoveryDone -= OnDiscoveryDone;

        _discoverProxy.DiscoverStatusEvent -= OnDiscoverStatus;

        // Only Aborted ends the flow here; every other status, Status.Error included, moves on to
        // Identify.
        if (eventArgs.Status == Status.Aborted)
        {
            HandleDiscoveryCompleted();
        }
        else
        {
            StartIdentify();
        }
    }

    protected void OnDiscoverStatus(object sender, DiscoverStatusEventArgs e)
    {
        string statusMessage = string.Format(Strings.NumbersOfDevicesFound, e.NumberOfDevicesFound);

        ChangeMessage(e.StatusMessage, statusMessage);
    }

    protected void StartIdentify()
    {
        // The state is switched before Identify starts, so an abort from then on sends
        // AbortIdentify rather than AbortDiscover.
        _discoveryState = DiscoveryState.IdentifyStarted;

        _discoverProxy.IdentifyDone += OnIdentifyDone;
        _discoverProxy.IdentifyStatusEvent += OnIdentifyStatusEvent;

        _discoverProxy.Identify(_networkNode);
    }

    protected void HandleDiscoveryCompleted()
    {
        // Shared by both phases on an Aborted result. The table is closed with its completion
        // texts and then the error path runs, so an aborted run does not report success.
        CloseTableUserAction(UserActionsStrings.ScanningCompletedSuccessfully, UserActionsStrings.SelectDeviceFromListAndClickDetailsButton);

        HandleErrorDuringExecution();
    }

    private void OnIdentifyDone(object sender, IdentifyResultEventArgs eventArgs)
    {
        _discoverProxy.IdentifyDone -= OnIdentifyDone;

        _discoverProxy.IdentifyStatusEvent -= OnIdentifyStatusEvent;

        if(eventArgs.Status == Status.Aborted)
        {
            HandleDiscoveryCompleted();
        }               
        else
        {
            _discoveryState = DiscoveryState.Finished;

            HandleActionSuccessfullyFinished();
        }
    }

    private void OnIdentifyStatusEvent(object sender, IdentifyStatusEventArgs e)
    {
        string statusMessage = string.Format(Strings.NumbersOfDevicesFound, e.NumberOfDevicesFound);

        this.ChangeMessage(e.StatusMessage, statusMessage);
    }

    private void ShowForm()
    {
        this.ChangeMessage(GetCancelText());
    }
}
