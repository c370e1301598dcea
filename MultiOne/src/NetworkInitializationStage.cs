/// <summary>
/// Customizes the shared discovery flow for one network initialization stage by supplying its
/// title, cancel and abort texts. It forwards an abort to the initialization proxy. On failure it
/// empties the device layer and network node before the base failure handling runs.
/// </summary>
internal class NetworkInitializationStage : DiscoverAction
{
    internal NetworkInitializationStage(NetworkLayout.NetworkNode networkNode, CommLayer.InterfaceProxy.DiscoverProxy discoverProxy, CommLayer.InterfaceProxy.CommInitializationProxy commInitializationProxy, DevLayer.DeviceLayer deviceLayer) : base(networkNode, discoverProxy, commInitializationProxy, deviceLayer)
    {
        _networkNode = networkNode;
        _deviceLayer = deviceLayer;
    }
    #region protected abstract functions
    protected override string GetTitle()
    {
        return MultiOne.UserActions.UserActionsStrings.CANJoin;
    }

    protected override void FailFinish()
    {
        // Clearing comes first, so the base failure handling runs with no devices or nodes left.
        ClearNetwork();
        base.FailFinish();
    }

    protected override string GetCancelText()
    {
        return MultiOne.UserActions.UserActionsStrings.CANDiscover;
    }

    protected override string GetAbortText()
    {
        return MultiOne.UserActions.UserActionsStrings.CANGetIds;
    }
    
    protected override void AbortInitialization()
    {
        // The abort targets whichever communication type the device layer reports as current.
        _initializationProxy.AbortInitialization(_deviceLayer.CommManager.CurrentCommType);
    }
    private void ClearNetwork()
    {
        _deviceLayer.ClearDevices();

        _networkNode.ClearNodes();
    }
    #endregion
}
