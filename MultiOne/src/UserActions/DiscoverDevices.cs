/*
 * Runs DALI device discovery as a two-stage user action: a scan by random address through the
 * proxy, then initialization and identification of the devices it finds. StartDiscovery attaches
 * the scan-done and status handlers before starting the scan. The done handler detaches both, then
 * either hands the found short addresses to the init stage or reports failure and completes.
 * Status events refresh the cancellable dialog with a found-device count. _discoveryState tells
 * InnerExecute whether a cancel must also abort the scan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DevLayer;
using NetworkLayout;

namespace MultiOne.UserActions
{
    class DiscoverDevices : ActionBase
    {
        internal DiscoverDevices(NetworkNode networkNode, DaliDiscoverProxy daliDiscoverProxy, CommInitializationProxy commInitializationProxy, DeviceLayer deviceLayer)
            :base(networkNode, deviceLayer, commInitializationProxy)
        {
            _networkNode = networkNode;
            _daliDiscoverProxy = daliDiscoverProxy;
        }

        protected override void StartDiscovery()
        {
            // The state is set before the scan starts, so a cancel that arrives during the scan
            // knows to abort it.
            _discoveryState = DiscoveryState.SCAN_WITHOUT_COMMISSION_REQUEST;
            // Register to events from DALI device
            _daliDiscoverProxy.ScanByRandomAddressAndCommissionDone += OnScanWithoutCommissionRequestDone;
            _daliDiscoverProxy.DiscoverStatusEvent += OnDiscoverStatusEvent;

            // Both handlers are attached before this call, so a done or status event raised as
            // soon as the scan runs is not missed.
            _daliDiscoverProxy.ScanByRandomAddressAndCommission(0xFF);
        }

        protected override void InnerExecute()
        {
            // The state stays at the scan value through initialization too, until OnDeviceInitDone
            // sets CLOSE_DIALOG, so AbortScan is called on any cancel before that point.
            if (_discoveryState == DiscoveryState.SCAN_WITHOUT_COMMISSION_REQUEST)
            {
                _daliDiscoverProxy.AbortScan();
            }
            ExecuteAborted(true);
        }

        protected override string GetActionLabel()
        {
            return UserActionsStrings.Epos_Discover_Devices_UID;
        }

        protected override void UpdateUI()
        {
            UpdateCancellableWithoutStatus(OnUserExitDiscover, UserActionsStrings.Strings_036, UserActionsStrings.Strings_033, UserActionsStrings.Strings_038, _daliDiscoverProxy.AbortScanSupported());
        }

        private void OnScanWithoutCommissionRequestDone(object sender, ScanByRandomAddressAndCommissionEventArgs e)
        {
            // Detaching both handlers stops status updates after the scan ends and avoids double
            // registration if discovery runs again.
            _daliDiscoverProxy.ScanByRandomAddressAndCommissionDone -= OnScanWithoutCommissionRequestDone;
            _daliDiscoverProxy.DiscoverStatusEvent -= OnDiscoverStatusEvent;

            if (e.Success)
            {
                this.DiscoverSuccessful(e.ShortAddresses);
            }
            else
            {
                ExecuteFailed(UserActionsStrings.Strings_034, UserActionsStrings.Strings_037);
                // Only the failure path completes here; on success, completion waits for
                // OnDeviceInitDone.
                ActionIsCompleted();
            }
        }

        /// <summary>
        ///  This is success callback function for discovering devices.
        /// </summary>
        /// <param name="shortAddresses">Detected devices's short addresses.</param>
        private void DiscoverSuccessful(Dictionary<byte, bool> shortAddresses)
        {
            // For example, three entries in shortAddresses put a count of 3 into the Strings_002
            // text.
            string sFoundNodes = string.Format(Strings.Strings_002, shortAddresses.Count());
            UpdateCancellableWithStatus(UserActionsStrings.Strings_031, string.Empty, string.Empty, string.Empty, sFoundNodes, _daliDiscoverProxy.AbortDeviceIdentificationSupported());
            // Attached before InitAndIdentifyDevices so that its completion event is caught.
            _daliDiscoverProxy.DeviceInitDone += OnDeviceInitDone;
            _daliDiscoverProxy.InitAndIdentifyDevices(shortAddresses, _networkNode); ;
        }
        
        private void OnDeviceInitDone(object sender, EventArgs e)
        {
            _daliDiscoverProxy.DeviceInitDone -= OnDeviceInitDone;
            // Leaving the scan state means a later InnerExecute skips AbortScan.
            _discoveryState = DiscoveryState.CLOSE_DIALOG;
            ActionIsCompleted();
        }

        /// <summary>
        ///  This function is called when user clicks on Abort Discover button.
        /// </summary>
        private void OnUserExitDiscover()
        {
            // Only the dialog text changes here; nothing is aborted in this method.
            UpdateCancellable(UserActionsStrings.Strings_035);
        }

        private void OnDiscoverStatusEvent(object sender, DiscoverStatusEventArgs e)
        {
            string sFoundNodes = string.Format(Strings.Strings_003, e.NumberOfDevicesFound);
            UpdateCancellableWithStatus(e.StatusMessage, sFoundNodes);
        }
    }
}
