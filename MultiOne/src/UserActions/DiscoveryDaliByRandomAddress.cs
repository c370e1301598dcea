/*
 * Scans by random address and commissions the devices found, then initializes and identifies them,
 * as a waiting-form user action. MainFunction starts the combined scan on the DALI discover proxy.
 * Its completion handler passes the resulting short-address map to InitAndIdentifyDevices, and the
 * init completion finishes the job. _discoveryState decides whether Abort also cancels the scan.
 */
using DevLayer;
using NetworkLayout;
using CommLayerInterface;
using System;
using System.Linq;
using MultiOne.Forms;
using Utility;
using CommLayer.InterfaceProxy;

namespace MultiOne.UserActions
{
    internal class DiscoveryDaliByRandomAddress : WaitingFormUserActionsTemplate
    {
        private readonly CommLayer.InterfaceProxy.DaliDiscoverProxy _daliDiscoverProxy;
        private readonly NetworkNode _networkNode;
        /// <summary>
        /// Set to Discovery when the scan starts and to LoadDevices only after device init
        /// completes. It therefore still reads Discovery during identification, and an abort then
        /// also calls AbortScan.
        /// </summary>
        private DiscoveryState _discoveryState;

        internal DiscoveryDaliByRandomAddress(NetworkNode networkNode, CommLayer.InterfaceProxy.DaliDiscoverProxy daliDiscoverProxy, CommLayer.InterfaceProxy.CommInitializationProxy commInitializationProxy, DeviceLayer deviceLayer) : base(networkNode, deviceLayer, commInitializationProxy)
        {
            _networkNode = networkNode;
            _daliDiscoverProxy = daliDiscoverProxy;
        }

        protected override void MainFunction()
        {
            _discoveryState = DiscoveryState.Discovery;
            _daliDiscoverProxy.ScanByRandomAddressAndCommissionDone += ProxyOnScanByRandomAddressAndCommissionDone;
            _daliDiscoverProxy.DiscoverStatusEvent += ProxyOnDiscoverStatusEvent;
            _daliDiscoverProxy.ScanByRandomAddressAndCommission(255);
        }

        protected override void Abort()
        {
            // AbortScan runs only while the state is Discovery. AbortLoadDevices(false) runs in
            // every state, after the scan abort.
            if (_discoveryState == DiscoveryState.Discovery)
            {
                _daliDiscoverProxy.AbortScan();
            }
            AbortLoadDevices(false);
        }

        protected override string GetNoDevicesMessage()
        {
            return UserActionsStrings.ScanningNoDevicesFoundWired;
        }

        protected override void StartSpecific()
        {
            ShowWaitingForm(() => Initialize(UserActionsStrings.Initializing), UserActionsStrings.ScanningForDevices, UserActionsStrings.ScanningByRandomAddress, UserActionsStrings.ScanningPreferences, _daliDiscoverProxy.AbortScanSupported());
        }

        private void ProxyOnScanByRandomAddressAndCommissionDone(object sender, ScanByRandomAddressAndCommissionEventArgs e)
        {
            _daliDiscoverProxy.ScanByRandomAddressAndCommissionDone -= ProxyOnScanByRandomAddressAndCommissionDone;
            _daliDiscoverProxy.DiscoverStatusEvent -= ProxyOnDiscoverStatusEvent;
            // On success the event already carries a short-address-to-flag dictionary, which is
            // passed on unchanged. On failure the job ends with the scan error dialog.
            if (e.Success)
            {
                IdentifyDevices(e.ShortAddresses);
            }
            else
            {
                ShowErrorDialog(UserActionsStrings.ScanningFailed, UserActionsStrings.ScanningFailedTitle);
                FinalizeJob();
            }
        }
        private void IdentifyDevices(System.Collections.Generic.Dictionary<byte, bool> shortAddresses)
        {
            string numberOfDevices = string.Format(Strings.IdentifyingDevices, shortAddresses.Count());
            UpdateWaitingForm(UserActionsStrings.Identifying, string.Empty, string.Empty, string.Empty, numberOfDevices, _daliDiscoverProxy.AbortDeviceIdentificationSupported());
            // Attached before InitAndIdentifyDevices so its completion is not missed.
            _daliDiscoverProxy.DeviceInitDone += ProxyOnDeviceInitDone;
            _daliDiscoverProxy.InitAndIdentifyDevices(shortAddresses, _networkNode);
        }

        private void ProxyOnDeviceInitDone(object sender, EventArgs e)
        {
            _daliDiscoverProxy.DeviceInitDone -= ProxyOnDeviceInitDone;
            _discoveryState = DiscoveryState.LoadDevices;
            // Unlike the other discovery and commissioning actions, this completion finishes the
            // job with FinalizeJob rather than calling LoadDevices.
            FinalizeJob();
        }
        private void ProxyOnDiscoverStatusEvent(object sender, DiscoverStatusEventArgs e)
        {
            // Shows the proxy's status message with the formatted count of devices found so far.
            string devicesFoundLabel = string.Format(Strings.DevicesFoundDuringDiscovery, e.NumberOfDevicesFound);
            ShowProgress(e.StatusMessage, devicesFoundLabel);
        }
    }
}
