/*
 * Runs discovery and then identification on a network node through one proxy, and reports whether
 * identification finished with Status.Ok.
 */
using CommLayer;
using CommLayer.InterfaceProxy;
using NetworkLayout;
using CommLayerInterface;
using ActivitiesInterface;

internal class DiscoverActivity : ActivityBase
{
    private readonly DiscoverProxy _discoverProxy;
    private readonly NetworkNode _networkNode;

    internal DiscoverActivity(ICommunicationManager communicationManager, NetworkNode networkNode) : base()
    {
        _discoverProxy = new DiscoverProxy(communicationManager);
        _networkNode = networkNode;
    }

    public override void Start()
    {
        _discoverProxy.DiscoveryDone += DiscoveryDoneCommand;
        _discoverProxy.Discover(_networkNode);
    }


    private void DiscoveryDoneCommand(object sender, DiscoverResultEventArgs e)
    {
        // The discovery result is not checked, so identification always follows once discovery
        // completes. Each handler detaches itself, so repeated Starts don't accumulate handlers.
        _discoverProxy.DiscoveryDone -= DiscoveryDoneCommand;
        _discoverProxy.IdentifyDone += IdentifyDoneCommand;
        _discoverProxy.Identify(_networkNode);
    }
    private void IdentifyDoneCommand(object sender, IdentifyResultEventArgs e)
    {
        _discoverProxy.IdentifyDone -= IdentifyDoneCommand;
        base.OnFindDevicesDone((e.Status) == Status.Ok);
    }
}
