/*
 * Runs a DALI scan by short address inside a waiting form, may then commission devices, and
 * finally identifies the resulting addresses. MainFunction subscribes to the discover proxy's done
 * and status events and starts the scan. The done handler sorts the reported addresses into those
 * held by exactly one device and those held by more than one. It combines that split with the
 * uncommissioned-device count to pick one of four paths. Commissioning paths subscribe to the
 * commission proxy, and on success merge its commissioned addresses with the unique ones before
 * identification. The _state field records which operation Abort has to cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DevLayer;
using MultiOne.Forms;
using NetworkLayout;
using Utility;

namespace MultiOne.UserActions
{
    internal class DiscoveryDaliByShortAddress : WaitingFormUserActionsTemplate
    {
        private readonly DaliDiscoverProxy _daliDiscoverProxy;
        private readonly CommissionProxy _commissionProxy;
        private readonly NetworkNode _networkNode;

        /// <summary>
        /// Addresses reported with exactly one device. They are kept from the scan so
        /// ProxyOnCommissioningDone can add them to the commissioned addresses before
        /// identification.
        /// </summary>
        private List<byte> _discoveredUniqueShortAddresses;
        /// <summary>
        /// Chooses what Abort cancels. It is Idle until StartSpecific, Discovering from then on,
        /// and Commissioning once a commissioning path starts. IdentifyDevices does not change it.
        /// </summary>
        private State _state;

        private enum State { Idle, Discovering, Commissioning }
        
        internal DiscoveryDaliByShortAddress(
            NetworkNode networkNode, 
            DaliDiscoverProxy daliDiscoverProxy, 
            CommissionProxy commissionProxy, 
            CommInitializationProxy commInitializationProxy, 
            DeviceLayer deviceLayer) 
            : base(networkNode, deviceLayer, commInitializationProxy)
        {
            _networkNode = networkNode;
            _daliDiscoverProxy = daliDiscoverProxy;
            _commissionProxy = commissionProxy;
            _state = State.Idle;
        }

        /// <summary>
        /// Both handlers are attached before ScanByShortAddress, so no event from the scan arrives
        /// without a subscriber.
        /// </summary>
        protected override void MainFunction()
        {
            _daliDiscoverProxy.ScanByShortAddressDone += ProxyOnScanByShortAddressDone;
            _daliDiscoverProxy.DiscoverStatusEvent += ProxyOnDiscoverStatusEvent;
            _daliDiscoverProxy.ScanByShortAddress();
        }

        /// <summary>
        /// Only the operation matching _state is cancelled, and in Idle no proxy call is made.
        /// AbortLoadDevices(false) then runs in every state.
        /// </summary>
        protected override void Abort()
        {
            switch (_state)
            {
                case State.Discovering:
                    _daliDiscoverProxy.AbortScan();
                    break;

                case State.Commissioning:
                    _commissionProxy.AbortCommissioning();
                    break;
            }
            AbortLoadDevices(false);
        }

        protected override string GetNoDevicesMessage()
        {
            return UserActionsStrings.ScanningNoDevicesFoundWired;
        }

        /// <summary>
        /// _state is set to Discovering before the form appears, so an abort from the form targets
        /// the scan. The last argument allows aborting only when the proxy reports scan abort
        /// support.
        /// </summary>
        protected override void StartSpecific()
        {
            _state = State.Discovering;
            ShowWaitingForm(() => Initialize(UserActionsStrings.Initializing),
                UserActionsStrings.ScanningForDevices,
                UserActionsStrings.ScanningByShortAddress,
                UserActionsStrings.ScanningPreferences,
                _daliDiscoverProxy.AbortScanSupported());
        }

        /// <summary>
        /// Both scan handlers are detached first, so a later scan on the same proxy does not call
        /// back into this action. On failure an error is shown and the job ends without
        /// identification.
        /// </summary>
        private void ProxyOnScanByShortAddressDone(object sender, ScanByShortAddressEventArgs e)
        {
            _daliDiscoverProxy.ScanByShortAddressDone -= ProxyOnScanByShortAddressDone;
            _daliDiscoverProxy.DiscoverStatusEvent -= ProxyOnDiscoverStatusEvent;

            if (!e.Success)
            {
                ShowErrorDialog(UserActionsStrings.ScanningFailed, UserActionsStrings.ScanningFailedTitle);
                FinalizeJob();
                return;
            }

            // Example: a map of {1: One, 2: MoreThanOne, 3: One} gives unique addresses [1, 3]
            // here and duplicates [2] below.
            _discoveredUniqueShortAddresses =
                e.DiscoveredDevices.DevicesByShortAddress.Where(device => device.Value == NumberOfDevices.One)
                    .Select(device => device.Key)
                    .ToList();

            var duplicateShortAddresses =
                e.DiscoveredDevices.DevicesByShortAddress.Where(device => device.Value == NumberOfDevices.MoreThanOne)
                    .Select(device => device.Key)
                    .ToList();

            // Any nonzero count means uncommissioned devices are present. The count itself is not
            // used further.
            bool uncommissionedDevices = e.DiscoveredDevices.UncommissionedDevices != 0;

            // With both conflicts the combined conflict form is shown. Duplicates alone or
            // uncommissioned devices alone each get a yes/no dialog. With neither, the unique
            // addresses go straight to identification.
            if (duplicateShortAddresses.Any() && uncommissionedDevices)
            {
                HandleUncommissionedDevicesAndDuplicateShortAddresses(duplicateShortAddresses, e.DiscoveredDevices);
            }
            else if (duplicateShortAddresses.Any())
            {
                HandleDuplicateShortAddresses(duplicateShortAddresses, e.DiscoveredDevices);
            }
            else if (uncommissionedDevices)
            {
                HandleUncommissionedDevices(e.DiscoveredDevices);
            }
            else
            {
                IdentifyDevices(_discoveredUniqueShortAddresses);
            }
        }

        /// <summary>
        /// Yes commissions uncommissioned devices together with the duplicated addresses. No
        /// identifies every address whose count is not zero, so duplicated addresses are identified
        /// alongside the unique ones.
        /// </summary>
        private void HandleDuplicateShortAddresses(List<byte> duplicateShortAddresses, DiscoveredDevices allDiscoveredDevices)
        {
            if (ShowDialog(UserActionsStrings.ScanningDuplicateShortAddress,
                    UserActionsStrings.ScanningDuplicateShortAddressTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                CommissionUncommissionedDevicesAndDevicesOnShortAddress(duplicateShortAddresses);
            }
            else
            {
                IdentifyDevices(allDiscoveredDevices.DevicesByShortAddress.Where(device => device.Value != 0).Select(device => device.Key).ToList());
            }
        }

        /// <summary>
        /// Same shape as the duplicate handler, but Yes commissions only uncommissioned devices and
        /// passes no address list.
        /// </summary>
        private void HandleUncommissionedDevices(DiscoveredDevices allDiscoveredDevices)
        {
            if (ShowDialog(
                    UserActionsStrings.ScanningUncommissionedDevices,
                    UserActionsStrings.ScanningUncommissionedDevicesTitle,
                    MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                CommissionUncommissionedDevices();
            }
            else
            {
                IdentifyDevices(allDiscoveredDevices.DevicesByShortAddress.Where(device => device.Value != 0).Select(device => device.Key).ToList());
            }
        }

        /// <summary>
        /// The conflict form is shown through Threading.ExecuteAction with Owner. Its three choices
        /// map to full commissioning, commissioning of uncommissioned devices only, or
        /// identification of every address with a nonzero count. Any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void HandleUncommissionedDevicesAndDuplicateShortAddresses(List<byte> duplicateShortAddresses, DiscoveredDevices allDiscoveredDevices)
        {
            Threading.ExecuteAction(
                () =>
                {
                    switch (ShowDiscoveryConflictForm())
                    {
                        case CommissioningChoice.CommissionAll:
                            CommissionUncommissionedDevicesAndDevicesOnShortAddress(duplicateShortAddresses);
                            break;

                        case CommissioningChoice.CommissionUncommissioned:
                            CommissionUncommissionedDevices();
                            break;

                        case CommissioningChoice.None:    
                            IdentifyDevices(allDiscoveredDevices.DevicesByShortAddress.Where(device => device.Value != 0).Select(device => device.Key).ToList());
                            break;

                        default:
                            throw new ArgumentOutOfRangeException(nameof(CommissioningChoice));
                    }
                }, Owner);
        }

        /// <summary>
        /// _state is set before commissioning starts, so Abort calls AbortCommissioning from here
        /// on. Handlers are attached before the call. If the proxy returns false they are detached
        /// at once, an error is shown and the job ends.
        /// </summary>
        private void CommissionUncommissionedDevicesAndDevicesOnShortAddress(List<byte> duplicateShortAddresses)
        {
            _state = State.Commissioning;
            UpdateWaitingForm(
                UserActionsStrings.Commissioning,
                string.Empty,
                string.Empty,
                UserActionsStrings.Initializing,
                string.Empty,
                _commissionProxy.AbortCommissioningSupported());
            _commissionProxy.CommissioningDone += ProxyOnCommissioningDone;
            _commissionProxy.CommissioningStatusEvent += ProxyOnCommissioningStatusEvent;

            if (!_commissionProxy.CommissionUncommissionedDevicesAndDevicesOnShortAddress(duplicateShortAddresses))
            {
                _commissionProxy.CommissioningDone -= ProxyOnCommissioningDone;
                _commissionProxy.CommissioningStatusEvent -= ProxyOnCommissioningStatusEvent;
                ShowErrorDialog(UserActionsStrings.CommissioningFailed, UserActionsStrings.CommissioningFailedTitle);
                FinalizeJob();
            }
        }

        /// <summary>
        /// Same sequence as the variant above, but only uncommissioned devices are commissioned, so
        /// no address list is passed.
        /// </summary>
        private void CommissionUncommissionedDevices()
        {
            _state = State.Commissioning;
            UpdateWaitingForm(
                UserActionsStrings.Commissioning,
                string.Empty,
                string.Empty,
                UserActionsStrings.Initializing,
                string.Empty,
                _commissionProxy.AbortCommissioningSupported());
            _commissionProxy.CommissioningDone += ProxyOnCommissioningDone;
            _commissionProxy.CommissioningStatusEvent += ProxyOnCommissioningStatusEvent;

            if (!_commissionProxy.CommissionUncommissionedDevices())
            {
                _commissionProxy.CommissioningDone -= ProxyOnCommissioningDone;
                _commissionProxy.CommissioningStatusEvent -= ProxyOnCommissioningStatusEvent;
                ShowErrorDialog(UserActionsStrings.CommissioningFailed, UserActionsStrings.CommissioningFailedTitle);
                FinalizeJob();
            }
        }

        /// <summary>
        /// The status line shows how many addresses will be identified. Each address becomes a
        /// dictionary key mapped to false. ToDictionary throws ArgumentException on a repeated
        /// address, which is why the commissioning path applies Distinct first.
        /// </summary>
        private void IdentifyDevices(List<byte> shortAddresses)
        {
            var status = string.Format(Strings.IdentifyingDevices, shortAddresses.Count());
            UpdateWaitingForm(
                UserActionsStrings.Identifying,
                string.Empty,
                string.Empty,
                string.Empty,
                status,
                _daliDiscoverProxy.AbortDeviceIdentificationSupported());

            var devices = shortAddresses.ToDictionary(device => device, device => false);
            _daliDiscoverProxy.DeviceInitDone += ProxyOnDeviceInitDone;
            _daliDiscoverProxy.InitAndIdentifyDevices(devices, _networkNode);
        }

        /// <summary>
        /// One-shot handler that detaches itself. The job is finalized on completion without
        /// inspecting the event arguments.
        /// </summary>
        private void ProxyOnDeviceInitDone(object sender, EventArgs e)
        {
            _daliDiscoverProxy.DeviceInitDone -= ProxyOnDeviceInitDone;
            FinalizeJob();
        }

        /// <summary>
        /// On Success, the unique addresses are appended to e.CommissionedDevices in place and the
        /// list is deduplicated. Example: commissioned [2, 5] plus unique [1, 5] gives [2, 5, 1,
        /// 5], and Distinct yields [2, 5, 1]. Failed shows an error and ends the job. Aborted
        /// reloads devices. Other statuses take no branch.
        /// </summary>
        private void ProxyOnCommissioningDone(object sender, CommissioningResultEventArgs e)
        {
            _commissionProxy.CommissioningDone -= ProxyOnCommissioningDone;
            _commissionProxy.CommissioningStatusEvent -= ProxyOnCommissioningStatusEvent;
            if (e.ResultStatus == CommissioningStatus.Success)
            {
                var uniqueShortAddresses = e.CommissionedDevices;
                uniqueShortAddresses.AddRange(_discoveredUniqueShortAddresses);
                IdentifyDevices(uniqueShortAddresses.Distinct().ToList());
                return;
            }

            if (e.ResultStatus == CommissioningStatus.Failed)
            {
                ShowErrorDialog(UserActionsStrings.CommissioningFailed, UserActionsStrings.CommissioningFailedTitle);
                FinalizeJob();
                return;
            }

            if (e.ResultStatus == CommissioningStatus.Aborted)
            {
                LoadDevices();
            }
        }

        /// <summary>
        /// Formats the running device count into the progress detail shown beside the proxy's
        /// status message.
        /// </summary>
        private void ProxyOnDiscoverStatusEvent(object sender, DiscoverStatusEventArgs e)
        {
            var processed = string.Format(Strings.DevicesFoundDuringDiscovery, e.NumberOfDevicesFound);
            ShowProgress(e.StatusMessage, processed);
        }

        /// <summary>
        /// Same as the discovery status handler, but uses the commissioning text template for the
        /// count.
        /// </summary>
        private void ProxyOnCommissioningStatusEvent(object sender, DiscoverStatusEventArgs e)
        {
            var processed = string.Format(Strings.DevicesFoundDuringCommissioning, e.NumberOfDevicesFound);
            ShowProgress(e.StatusMessage, processed);
        }
    }
}
