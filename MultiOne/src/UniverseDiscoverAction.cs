/*
 * Extends the two-phase discovery with a universe choice between Discover and Identify. When
 * discovery succeeds, the universes reported by the proxy decide the step: several open a
 * selection dialog, one is selected directly, and none leaves the universe unchanged before
 * Identify starts. Status.Error goes to the error path, and any other status ends through
 * HandleDiscoveryCompleted.
 */
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using MultiOne.Forms;
using MultiOne.Interfaces.UserActions;
using MultiOne.UI.Tree;
using MultiOne.UserActions;
using NetworkLayout;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows.Forms;

internal class UniverseDiscoverAction : DiscoverAction
{
    internal UniverseDiscoverAction(NetworkNode networkNode, DiscoverProxy discoverProxy, CommInitializationProxy commInitializationProxy, DevLayer.DeviceLayer deviceLayer,UniverseProxy universeProxy) :
        base(networkNode, discoverProxy, commInitializationProxy, deviceLayer)
    {
        this._discoverProxy = discoverProxy;
        this._universeProxy = universeProxy;
    }

    protected override void OnDiscoveryDone(object sender, DiscoverResultEventArgs eventArgs)
    {
        // Fresh delegates for the same method and instance compare equal, so these lines detach
        // the handlers the base class attached.
        _discoverProxy.DiscoveryDone -= new EventHandler<DiscoverResultEventArgs>(OnDiscoveryDone);
        _discoverProxy.DiscoverStatusEvent -= new EventHandler<DiscoverStatusEventArgs>(OnDiscoverStatus);

        if (eventArgs.Status == Status.Success)
        {
            List<int> universes = _universeProxy.GetUniverses();

            if (universes.Count > 1)
            {
                // The dialog is run through Utility.Threading.ExecuteAction with the tree form. OK
                // changes the universe and starts Identify. A cancel or close calls
                // HandleAbortByUser, which sends AbortDiscover because the state is still
                // DiscoverStarted, and then takes the error path.
                Utility.Threading.ExecuteAction(() =>
                {
                    int? selected = this.SelectUniverse(universes);

                    if (selected.HasValue)
                    {
                        _universeProxy.ChangeUniverse(selected.Value);

                        this.StartIdentify();
                    }
                    else
                    {
                        this.HandleAbortByUser();

                        this.HandleErrorDuringExecution();
                    }
                }, _hCallingTreeForm);
            }
            else if(universes.Count == 1)
            {
                _universeProxy.ChangeUniverse(universes[0]);

                this.StartIdentify();
            }
            else
            {
                this.StartIdentify();
            }                    
        }
        else if (eventArgs.Status == Status.Error)
        {
            HandleErrorDuringExecution();
        }
        else
        {
            HandleDiscoveryCompleted();
        }
    }

    private int? SelectUniverse(IEnumerable<int> universes)
    {
        using (DiscoveryUniverseForm discoveryUniverseForm = new DiscoveryUniverseForm(universes))
        {
            // Only an OK result returns the chosen universe; any other dialog result yields null.
            if (((DialogResult)discoveryUniverseForm.ShowDialog(_hCallingTreeForm) == DialogResult.OK))
            {
                return discoveryUniverseForm.Universe;
            }
        }

        return null;
    }
}
