/*
 * Builds the concrete waiting-form job for a requested user action and communication type. The
 * public method first moves the network layout's selected node for that comm type back to its
 * root. It then creates Commissioning or AreaScanning directly, or hands discovery to a helper
 * that picks a variant by comm type and, for Dali, by the preferred scan method. Each job receives
 * the node, new proxies wrapping the shared CommunicationManager instance, and
 * DeviceLayer.GetInstance. An unknown action or scan method throws ArgumentOutOfRangeException.
 */
using System;
using MultiOne.Forms;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DevLayer;
using NetworkLayout;

namespace MultiOne.UserActions {
    internal static class WaitingFormUserActionsFactory {
        internal static WaitingFormUserActionsTemplate GetWaitingFormUserActionsTemplate(
            WaitingFormUserAction action, CommType commType, 
            Preferences preferences, NetworkNode node) {
            // The selection is reset before any job is built, so every action starts with the
            // layout's root selected, whatever was selected before.
            CommunicationManager.Instance.GetNetworkLayout(commType).SelectedNode = CommunicationManager.Instance.GetNetworkLayout(commType).Root;
            switch (action) {
                case WaitingFormUserAction.Commissioning:
                    return new Commissioning(node, 
                        new CommissionProxy(CommunicationManager.Instance), 
                        new CommInitializationProxy(CommunicationManager.Instance), 
                        DeviceLayer.GetInstance);
                                
                case WaitingFormUserAction.Discovery:
                    // Only the discovery path uses preferences; commissioning and area scanning
                    // ignore them.
                    return GetDiscoveryUserActionsTemplate(commType, preferences, node);

                case WaitingFormUserAction.AreaScanning:
                    return new AreaScanning(node, 
                        new NetworkBuilderProxy(CommunicationManager.Instance), 
                        new CommInitializationProxy(CommunicationManager.Instance), 
                        DeviceLayer.GetInstance);

                default:
                    throw new ArgumentOutOfRangeException("action");
            }
        }
        
        private static WaitingFormUserActionsTemplate GetDiscoveryUserActionsTemplate(
            CommType commType, Preferences preferences, NetworkNode node) {
            CommunicationManager.Instance.GetNetworkLayout(commType).SelectedNode = CommunicationManager.Instance.GetNetworkLayout(commType).Root;
            // ArtNet discovery is the only variant that also gets a UniverseProxy.
            if (commType == CommType.ArtNet) {
                return new DiscoveryArtNet(node, 
                    new DiscoverProxy(CommunicationManager.Instance), 
                    new CommInitializationProxy(CommunicationManager.Instance), 
                    DeviceLayer.GetInstance,
                    new UniverseProxy(CommunicationManager.Instance));
            }

            if (commType == CommType.Nfc) {
                return new DiscoveryNfc(node,
                                 new DiscoverProxy(CommunicationManager.Instance),
                                 new CommInitializationProxy(CommunicationManager.Instance),
                                 DeviceLayer.GetInstance);
            }

            // For Dali the scan method decides the class, and discovery by short address
            // additionally needs a CommissionProxy.
            if (commType == CommType.Dali) {
                switch (preferences.ScanMethod) {
                    case ScanMethod.ByRandomAddress:
                        return new DiscoveryDaliByRandomAddress(node,
                            new DaliDiscoverProxy(CommunicationManager.Instance),
                            new CommInitializationProxy(CommunicationManager.Instance),
                            DeviceLayer.GetInstance);

                    case ScanMethod.ByShortAddress:
                        return new DiscoveryDaliByShortAddress(node,
                            new DaliDiscoverProxy(CommunicationManager.Instance),
                            new CommissionProxy(CommunicationManager.Instance),
                            new CommInitializationProxy(CommunicationManager.Instance),
                            DeviceLayer.GetInstance);

                    default:
                        // The exception names the preference property rather than a parameter,
                        // because the bad value comes from the preferences object.
                        throw new ArgumentOutOfRangeException("preferences.ScanMethod");
                }
            }
            // Any comm type other than ArtNet, Nfc or Dali falls back to the generic Discovery
            // job.
            return new Discovery(node,
                new DiscoverProxy(CommunicationManager.Instance),
                new CommInitializationProxy(CommunicationManager.Instance),
                DeviceLayer.GetInstance);
        }
    }
}
