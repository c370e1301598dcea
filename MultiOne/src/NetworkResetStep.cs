/*
 * A discovery step that, on each menu refresh, empties the device layer and the network node tree
 * before the base step refreshes, and that aborts initialization on the communication type the
 * device manager currently reports.
 */
using CommLayer;
using CommLayer.InterfaceProxy;
using DevLayer;
using DevLayer.Communication.CommDeviceManager;
using MultiOne.UserActions;
using NetworkLayout;

internal class NetworkResetStep : DiscoveryStepBase
{
    private readonly CommInitializationProxy _initializationProxy;

    internal NetworkResetStep(NetworkNode networkNode, DiscoverProxy discoverProxy, CommInitializationProxy commInitializationProxy, DeviceLayer deviceLayer) : base(networkNode, discoverProxy, commInitializationProxy, deviceLayer)
    {
        _networkNode = networkNode;
        _deviceLayer = deviceLayer;
        _initializationProxy = commInitializationProxy;
    }

    protected override string GetStepTitle()
    {
        return UserActionsStrings.hes;
    }

    protected override void RefreshMenu()
    {
        // The clearing comes before the base call, so the base refresh always runs against an
        // emptied network.
        CleanTheNetwork();
        base.RefreshMenu();
    }

    protected override string GetAbortedMessage()
    {
        return UserActionsStrings.heh;
    }

    protected override string GetAbortButtonText()
    {
        return UserActionsStrings.heq;
    }

    protected override void AbortInitializationOnCommunicationType()
    {
        // The type is read when the abort happens, not stored at construction.
        _initializationProxy.AbortInitialization(_deviceLayer.CommManager.CurrentCommType);
    }

    private void CleanTheNetwork()
    {
        _deviceLayer.ClearDevices();
        _networkNode.ClearNodes();
    }
}
