/*
 * Commissions every device on a network node as a waiting-form user action, then identifies the
 * devices that were commissioned and loads them. MainFunction starts commissioning on the proxy.
 * Its completion handler then chooses identification, an error dialog or loading devices.
 * Identification ends in a second proxy event that calls LoadDevices. Both completion handlers
 * detach themselves from the shared proxy before acting on the result.
 */
using CommLayerInterface;
using DevLayer;
using NetworkLayout;
using System;
using System.Linq;
using MultiOne.Forms;
using Utility;
using CommLayer.InterfaceProxy;
using System.Windows.Forms;

namespace MultiOne.UserActions
{
    internal class Commissioning : WaitingFormUserActionsTemplate
    {
        private readonly CommLayer.InterfaceProxy.CommissionProxy _commissionProxy;
        private readonly NetworkNode _networkNode;

        internal Commissioning(NetworkNode networkNode, CommLayer.InterfaceProxy.CommissionProxy commissionProxy, CommLayer.InterfaceProxy.CommInitializationProxy commInitializationProxy, DeviceLayer deviceLayer) : base(networkNode, deviceLayer, commInitializationProxy)
        {
            _networkNode = networkNode;
            _commissionProxy = commissionProxy;
        }

        protected override void MainFunction()
        {
            // Handlers are attached before CommissionAllDevices is called, so a completion raised
            // while that call is still running is still handled.
            _commissionProxy.CommissioningDone += ProxyOnCommissioningDone;
            _commissionProxy.CommissioningStatusEvent += ProxyOnCommissioningStatusEvent;
            // On a false return the handlers are detached before the error dialog, so a later
            // event from the proxy cannot re-enter this action, and FinalizeJob ends the job.
            if (!_commissionProxy.CommissionAllDevices())
            {
                _commissionProxy.CommissioningDone -= ProxyOnCommissioningDone;
                _commissionProxy.CommissioningStatusEvent -= ProxyOnCommissioningStatusEvent;

                ShowErrorDialog(UserActionsStrings.CommissioningFailed, UserActionsStrings.CommissioningFailedTitle);
                FinalizeJob();
            }
        }

        protected override void Abort()
        {
            // Cancels through the proxy in any phase. The event handlers stay attached until their
            // own completion events run.
            _commissionProxy.AbortCommissioning();
        }

        protected override string GetNoDevicesMessage()
        {
            return UserActionsStrings.CommissioningNoDevicesFound;
        }

        protected override void StartSpecific()
        {
            ShowWaitingForm(() => Initialize(UserActionsStrings.Initializing), UserActionsStrings.Commissioning, string.Empty, string.Empty, _commissionProxy.AbortCommissioningSupported());
        }

        private void ProxyOnCommissioningDone(object sender, CommLayerInterface.CommissioningResultEventArgs e)
        {
            _commissionProxy.CommissioningDone -= ProxyOnCommissioningDone;
            _commissionProxy.CommissioningStatusEvent -= ProxyOnCommissioningStatusEvent;
            // Success goes on to identify the reported short addresses. Failed ends the job with
            // an error. Aborted still goes on to LoadDevices instead of finishing the job
            // directly.
            if (e.ResultStatus == CommissioningStatus.Success)
            {
                IdentifyDevices(e.CommissionedDevices);
            }
            else if (e.ResultStatus == CommissioningStatus.Failed)
            {
                ShowErrorDialog(UserActionsStrings.CommissioningFailed, UserActionsStrings.CommissioningFailedTitle);
                FinalizeJob();
            }
            else if (e.ResultStatus == CommissioningStatus.Aborted)
            {
                LoadDevices();
            }
        }

        private void IdentifyDevices(System.Collections.Generic.List<byte> shortAddresses)
        {
            string numberOfDevices = string.Format(Strings.IdentifyingDevices, shortAddresses.Count());

            UpdateWaitingForm(UserActionsStrings.Identifying, string.Empty, string.Empty, string.Empty, numberOfDevices, _commissionProxy.AbortDeviceIdentificationSupported());
            // Maps each commissioned short address to false, e.g. [3, 7] becomes {3: false, 7:
            // false}. ToDictionary throws if the list holds the same address twice.
            var shortAddressesToIdentify = shortAddresses.ToDictionary(device => device, device => false);
            // Subscribed before InitAndIdentifyDevices so the init completion, which leads to
            // LoadDevices, is not missed.
            _commissionProxy.DeviceInitDone += ProxyOnDeviceInitDone;
            _commissionProxy.InitAndIdentifyDevices(shortAddressesToIdentify, _networkNode);
        }

        private void ProxyOnDeviceInitDone(object sender, EventArgs e)
        {
            _commissionProxy.DeviceInitDone -= ProxyOnDeviceInitDone;
            LoadDevices();
        }

        private void ProxyOnCommissioningStatusEvent(object sender, DiscoverStatusEventArgs e)
        {
            // The status message comes from the proxy, and the label shows the running count of
            // devices found, formatted into the localized template.
            string devicesFoundLabel = string.Format(Strings.DevicesFoundDuringCommissioning, e.NumberOfDevicesFound);
            ShowProgress(e.StatusMessage, devicesFoundLabel);
        }
    }
}
