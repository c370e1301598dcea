/*
 * Runs NFC discovery through the shared Discovery base. Before the base start it clears all
 * devices from the device layer and the nodes of the network node, so the scan begins empty. It
 * supplies NFC-specific initializing, header and no-devices texts. Abort only cancels
 * communication initialization for the current comm type and does not call the base Abort.
 */
using CommLayer;
using CommLayer.InterfaceProxy;
using DevLayer;
using NetworkLayout;

namespace MultiOne.UserActions
{
    internal class DiscoveryNfc : Discovery
    {
        private readonly NetworkNode _networkNode;
        private readonly DeviceLayer _deviceLayer;

        internal DiscoveryNfc(NetworkNode networkNode, DiscoverProxy discoverProxy, CommInitializationProxy commInitializationProxy, DeviceLayer deviceLayer)
            : base(networkNode, discoverProxy, commInitializationProxy, deviceLayer)
        {
            _networkNode = networkNode;
            _deviceLayer = deviceLayer;
        }

        protected override string GetNoDevicesMessage()
        {
            return UserActionsStrings.ScanningNoDevicesFoundWireless;
        }

        /// <summary>
        /// Clearing runs before base.StartSpecific, so results from an earlier scan do not mix with
        /// the new ones.
        /// </summary>
        protected override void StartSpecific()
        {
            InitializeProtocolSpecific();
            base.StartSpecific();
        }

        protected override string GetInitializeText()
        {
            return UserActionsStrings.InitializingNfc;
        }

        protected override string GetHeaderText()
        {
            return UserActionsStrings.ScanningNfc;
        }

        protected override void Abort()
        {
            InitializationProxy.AbortInitialization(_deviceLayer.CommManager.CurrentCommType);
        }

        private void InitializeProtocolSpecific()
        {
            _deviceLayer.ClearDevices();
            _networkNode.ClearNodes();
        }
    }
}
