/*
 * Runs an area scan for one network node as a waiting-form user action. StartSpecific shows a
 * waiting form that runs Initialize. MainFunction subscribes to the proxy's AreaScanned event and
 * starts the scan. The handler then loads devices on success, or shows an error and finalizes the
 * job on failure.
 */
using CommLayer.InterfaceProxy;
using DevLayer;
using NetworkLayout;
using Utility.EventArgs;

namespace MultiOne.UserActions
{
    internal class AreaScanning : WaitingFormUserActionsTemplate
    {
        private readonly NetworkBuilderProxy _networkBuilderProxy;
        private readonly NetworkNode _networkNode;

        internal AreaScanning(NetworkNode networkNode, NetworkBuilderProxy networkBuilderProxy, CommInitializationProxy commInitializationProxy, DeviceLayer deviceLayer) : base(networkNode, deviceLayer, commInitializationProxy)
        {
            _networkNode = networkNode;
            _networkBuilderProxy = networkBuilderProxy;
        }

        protected override void MainFunction()
        {
            // Subscribing before ScanArea means a result raised during that call is still handled.
            _networkBuilderProxy.AreaScanned += ProxyOnAreaScanned;
            _networkBuilderProxy.ScanArea(_networkNode);
        }

        protected override void Abort()
        {
        }

        protected override string GetNoDevicesMessage()
        {
            return UserActionsStrings.ScanningNoDevicesFoundWireless;
        }

        protected override void StartSpecific()
        {
            // The final argument tells the waiting form whether the proxy supports aborting a
            // scan.
            ShowWaitingForm(() => Initialize(UserActionsStrings.Initializing), UserActionsStrings.ScanningForDevices, string.Empty, string.Empty, _networkBuilderProxy.AbortScanAreaSupported());
        }
        
        private void ProxyOnAreaScanned(object sender, ResultEventArgs e)
        {
            // Detaching first means each scan's handler runs once and repeated scans don't stack
            // handlers on the proxy.
            _networkBuilderProxy.AreaScanned -= ProxyOnAreaScanned;

            if (e.Result)
            {
                LoadDevices();
            }
            else
            {
                // On failure no devices are loaded, and the job is finalized right after the
                // dialog.
                ShowErrorDialog(UserActionsStrings.ScanningFailed, UserActionsStrings.ScanningFailedTitle);
                FinalizeJob();
            }
        }
    }
}
