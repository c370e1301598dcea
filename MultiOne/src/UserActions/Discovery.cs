/*
 * Scans a network node for devices as a waiting-form user action, in three phases tracked by
 * _discoveryState: discovery, identification, then loading devices. MainFunction starts discovery
 * on the proxy. The discovery completion handler calls Identify, whose completion handler calls
 * LoadDevices, and each completion handler first detaches its own progress and completion
 * handlers. Abort reads the phase to decide which proxy operation to cancel. DiscoveryArtNet
 * overrides only the discovery completion, adding a universe choice between discovery and
 * identification.
 */
using System.Windows.Forms;
using CommLayerInterface;
using MultiOne.Forms;
using NetworkLayout;
using System.Collections.Generic;
using DevLayer;
using Utility;
using CommLayer.InterfaceProxy;

namespace MultiOne.UserActions
{
    /// <summary>
    /// Picks a universe through the universe proxy between discovery and identification. It treats
    /// an aborted discovery as the end of the job rather than going on to identify.
    /// </summary>
    internal class DiscoveryArtNet : Discovery
    {
        private readonly CommLayer.InterfaceProxy.DiscoverProxy _discoverProxy;
        private readonly CommLayer.InterfaceProxy.UniverseProxy _universeProxy;

        internal DiscoveryArtNet(NetworkNode networkNode, CommLayer.InterfaceProxy.DiscoverProxy discoverProxy, CommLayer.InterfaceProxy.CommInitializationProxy commInitializationProxy, DeviceLayer deviceLayer, CommLayer.InterfaceProxy.UniverseProxy universeProxy) : base(networkNode, discoverProxy, commInitializationProxy, deviceLayer)
        {
            _discoverProxy = discoverProxy;
            _universeProxy = universeProxy;
        }

        protected override void ProxyOnDiscoveryDone(object sender, DiscoverResultEventArgs eventArgs)
        {
            _discoverProxy.DiscoveryDone -= ProxyOnDiscoveryDone;
            _discoverProxy.DiscoverStatusEvent -= ProxyOnDiscoverStatusEvent;
            // With zero universes it identifies without switching, with exactly one it switches
            // silently, and with more it asks the user. E.g. universes [1, 4] opens the dialog,
            // and choosing 4 calls ChangeUniverse(4) before Identify.
            if (eventArgs.Status == Status.Ok)
            {
                var universes = _universeProxy.GetUniverses();
                if (universes.Count == 0)
                {
                    Identify();
                }
                else if (universes.Count == 1)
                {
                    _universeProxy.ChangeUniverse(universes[0]);
                    Identify();
                }
                else
                {
                    // The choice is made in a modal dialog owned by Owner, run through
                    // Threading.ExecuteAction rather than directly inside this proxy callback.
                    Threading.ExecuteAction(
                        () =>
                        {
                            var universe = ShowUniverseForm(universes);
                            if (universe != null)
                            {
                                _universeProxy.ChangeUniverse(universe.Value);
                                Identify();
                            }
                            else
                            {
                                // Cancelling the dialog aborts the job. Identify has not run, so
                                // _discoveryState is still Discovery, and Abort goes through
                                // AbortLoadDevices and AbortDiscover before FinalizeJob.
                                Abort();
                                FinalizeJob();
                            }
                        }, Owner);
                }
            }
            else if (eventArgs.Status == Status.Aborted)
            {
                FinalizeJob();
            }
            else
            {
                ShowError();
            }
        }

        /// <summary>
        /// Returns the dialog's universe only when it closes with OK, and any other result yields
        /// null. The using block disposes the form either way.
        /// </summary>
        private int? ShowUniverseForm(IEnumerable<int> universes)
        {
            using (var universeForm = new DiscoveryUniverseForm(universes))
            {
                if (universeForm.ShowDialog(Owner) == DialogResult.OK)
                {
                    return universeForm.Universe;
                }
            }
            return null;
        }
    }

    internal class Discovery : WaitingFormUserActionsTemplate
    {
        private readonly CommLayer.InterfaceProxy.DiscoverProxy _discoverProxy;
        private readonly NetworkNode _networkNode;
        /// <summary>
        /// Current phase: set to Discovery in MainFunction, Identifying in Identify, and
        /// LoadDevices once identification has not failed. Abort relies on it.
        /// </summary>
        private DiscoveryState _discoveryState;

        internal Discovery(NetworkNode networkNode, CommLayer.InterfaceProxy.DiscoverProxy discoverProxy, CommLayer.InterfaceProxy.CommInitializationProxy commInitializationProxy, DeviceLayer deviceLayer) : base(networkNode, deviceLayer, commInitializationProxy)
        {
            _networkNode = networkNode;
            _discoverProxy = discoverProxy;
        }
        
        protected override void MainFunction()
        {
            _discoveryState = DiscoveryState.Discovery;
            _discoverProxy.DiscoveryDone += ProxyOnDiscoveryDone;
            _discoverProxy.DiscoverStatusEvent += ProxyOnDiscoverStatusEvent;
            _discoverProxy.Discover(_networkNode);
        }
        
        protected override void Abort()
        {
            // AbortLoadDevices runs in every phase, and the proxy abort that follows matches the
            // phase; in the LoadDevices phase nothing else is cancelled. Only the progress handler
            // is detached here, while the completion handler stays attached and detaches itself
            // when it runs.
            AbortLoadDevices(true);
            if (_discoveryState == DiscoveryState.Discovery)
            {
                _discoverProxy.DiscoverStatusEvent -= ProxyOnDiscoverStatusEvent;
                _discoverProxy.AbortDiscover();
            }
            if (_discoveryState == DiscoveryState.Identifying)
            {
                _discoverProxy.IdentifyStatusEvent -= ProxyOnIdentifyStatusEvent;
                _discoverProxy.AbortIdentify();
            }
        }

        protected override string GetNoDevicesMessage()
        {
            return UserActionsStrings.ScanningNoDevicesFoundWired;
        }

        protected override void StartSpecific()
        {
            ShowWaitingForm(() => Initialize(GetInitializeText()), GetHeaderText(), string.Empty, string.Empty, _discoverProxy.AbortSupported());
        }

        /// <summary>
        /// Overridable texts for the waiting form; DiscoveryArtNet keeps these defaults.
        /// </summary>
        protected virtual string GetInitializeText()
        {
            return UserActionsStrings.Initializing;
        }

        protected virtual string GetHeaderText()
        {
            return UserActionsStrings.ScanningForDevices;
        }

        protected virtual void ProxyOnDiscoveryDone(object sender, DiscoverResultEventArgs eventArgs)
        {
            _discoverProxy.DiscoveryDone -= ProxyOnDiscoveryDone;
            _discoverProxy.DiscoverStatusEvent -= ProxyOnDiscoverStatusEvent;
            // Any status other than Failed, including an aborted discovery, proceeds to
            // identification. DiscoveryArtNet instead finishes the job on Aborted.
            if (eventArgs.Status != Status.Failed)
            {
                Identify();
            }
            else
            {
                ShowError();
            }
        }

        protected void ProxyOnDiscoverStatusEvent(object sender, DiscoverStatusEventArgs e)
        {
            string devicesFoundLabel = string.Format(Strings.DevicesFoundDuringDiscovery, e.NumberOfDevicesFound);
            ShowProgress(e.StatusMessage, devicesFoundLabel);
        }

        protected void Identify()
        {
            // The phase is set before subscribing and starting, so an Abort during identification
            // cancels through AbortIdentify instead of AbortDiscover.
            _discoveryState = DiscoveryState.Identifying;
            _discoverProxy.IdentifyDone += ProxyOnIdentifyDone;
            _discoverProxy.IdentifyStatusEvent += ProxyOnIdentifyStatusEvent;
            _discoverProxy.Identify(_networkNode);
        }

        protected void ShowError()
        {
            ShowErrorDialog(UserActionsStrings.ScanningFailed, UserActionsStrings.ScanningFailedTitle);
            FinalizeJob();
        }

        private void ProxyOnIdentifyDone(object sender, IdentifyResultEventArgs eventArgs)
        {
            _discoverProxy.IdentifyDone -= ProxyOnIdentifyDone;
            _discoverProxy.IdentifyStatusEvent -= ProxyOnIdentifyStatusEvent;
            // As with discovery, only Failed counts as an error, and every other status moves to
            // the LoadDevices phase.
            if (eventArgs.Status != Status.Failed)
            {
                _discoveryState = DiscoveryState.LoadDevices;
                LoadDevices();
            }
            else
            {
                ShowError();
            }
        }

        private void ProxyOnIdentifyStatusEvent(object sender, IdentifyStatusEventArgs e)
        {
            string devicesFoundLabel = string.Format(Strings.DevicesFoundDuringDiscovery, e.NumberOfDevicesFound);
            ShowProgress(e.StatusMessage, devicesFoundLabel);
        }
    }
}
