/*
 * Static entry points used by the UI for commissioning, discovery, area scanning, virtual devices
 * and short-address changes. Waiting-form actions come from a factory. ScanStarted is raised
 * before Start, and ScanFinished after Start returns, carrying whether an abort was in progress.
 * Address changes and resets share one CommInitializationProxy. When a node needs communication
 * initialized first, a stored handler waits for CommInitializationDone and then performs the
 * change. DeviceAddressChanged later finalizes that communication. Database errors are reported in
 * a message box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DatabaseHandler;
using DevLayer;
using DeviceLayerInterface;
using MultiOne.Forms.Network;
using MultiOne.Forms.VirtualDevice;
using NetworkLayout;
using LordeMex;

namespace MultiOne.UserActions
{
    internal static class UserActionsController
    {
        /// <summary>
        /// A single proxy over CommunicationManager.Instance, shared by every call. The stored
        /// address handlers attach to its CommInitializationDone event.
        /// </summary>
        private static readonly CommInitializationProxy _commInitProxy = new CommInitializationProxy(CommunicationManager.Instance);

        /// <summary>
        /// Display name and version pairs for which a virtual NFC device of CLO, CCT or Dual type
        /// gets MemorybankType.Header1 instead of Header1_v2. A match needs both strings equal
        /// exactly.
        /// </summary>
        private static readonly List<KeyValuePair<string, string>> _nfcHeaderVersion1DriversWorkaround =
            new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("Xitanium 40W 0.1-1.1A 54V 0-10V 120-277V", "1.0"),
                new KeyValuePair<string, string>("Xitanium 40W 0.1-1.1A 54V 0-10V 120-277V", "1.1"),
                new KeyValuePair<string, string>("Xitanium 40W 0.1-1.1A 54V 0-10V 120-277V", "1.2"),
                new KeyValuePair<string, string>("Xitanium 75W 0.1-2.0A 54V 0-10V 120-277V", "1.0"),
                new KeyValuePair<string, string>("Xitanium 75W 0.1-2.0A 54V 0-10V 120-277V", "1.1"),
            };

        /// <summary>
        /// Raised with a null sender just before a waiting-form action starts.
        /// </summary>
        internal static event EventHandler ScanStarted;
        internal static event EventHandler<ScanFinishedEventArgs> ScanFinished;

        /// <summary>
        /// The handler is kept in a field so the same delegate can be detached later; a second
        /// address change or reset before completion detaches the earlier handler first.
        /// </summary>
        private static EventHandler<StatusEventArgs> _setAddressHandler;
        /// <summary>
        /// Stored the same way as _setAddressHandler, but for address resets, and detached by
        /// ResetAddress.
        /// </summary>
        private static EventHandler<StatusEventArgs> _resetAddressHandler;

        internal static void Commission(CommType commType, NetworkNode node, Preferences preferences, Control owner)
        {
            StartWaitingFormUserAction(WaitingFormUserAction.Commissioning, commType, node, preferences, owner);
        }

        internal static void Discover(CommType commType, NetworkNode node, Preferences preferences, Control owner)
        {
            StartWaitingFormUserAction(WaitingFormUserAction.Discovery, commType, node, preferences, owner);  
        }

        internal static void ScanArea(CommType commType, NetworkNode node, Preferences preferences, Control owner)
        {
            StartWaitingFormUserAction(WaitingFormUserAction.AreaScanning, commType, node, preferences, owner);  
        }

        /// <summary>
        /// On OK, builds a DeviceNode with the root node's type and address plus the selected type,
        /// name and version, then adds it as a virtual device. A FileNotFoundException anywhere in
        /// the block, including creating the form, shows a database error without details.
        /// </summary>
        internal static void AddVirtualDevice(NetworkViewModel model, CommunicationMode communicationMode)
        {
            try
            {
                using (
                    ManualDeviceSelection deviceSelectionForm = new ManualDeviceSelection(
                        SqliteDatabaseHandler.Instance,
                        communicationMode))
                {
                    if (deviceSelectionForm.ShowDialog() == DialogResult.OK)
                    {
                        DeviceSelection selectedDevice = deviceSelectionForm.SelectedDevice;

                        var newNode = new DeviceNode(model.Network.Root.Type)
                        {
                            Address = model.Network.Root.Address,
                        };
                        newNode.DeviceType.Add(selectedDevice.GetDeviceType());
                        newNode.Name = selectedDevice.DisplayName;
                        newNode.Version = selectedDevice.Version;

                        // The memory bank type is set only for NFC with a CLO, CCT or Dual type,
                        // and otherwise keeps the DeviceNode default. Example: a CCT device in NFC
                        // mode whose name and version pair is not listed gets Header1_v2.
                        if ((newNode.DeviceType.Contains(DeviceType.CLO)
                            || newNode.DeviceType.Contains(DeviceType.CCT)
                            || newNode.DeviceType.Contains(DeviceType.Dual))
                                && communicationMode == CommunicationMode.NFC)
                        {
                            if (_nfcHeaderVersion1DriversWorkaround.Any(
                                x => x.Key == selectedDevice.DisplayName && x.Value == selectedDevice.Version))
                            {
                                newNode.MemorybankType = MemorybankType.Header1;
                            }
                            else
                            {
                                newNode.MemorybankType = MemorybankType.Header1_v2;
                            }
                        }

                        newNode.NodeInfo = new DefaultNodeInfo();
                        try
                        {
                            DeviceLayer.GetInstance.AddVirtualDevice(newNode, ApplicationState.ApplicationType);
                        }
                        catch (DatabaseException exception)
                        {
                            // Unlike the outer handler, this message appends the exception text.
                            ZentevikMessageBox.Show(
                                Strings.DatabaseException,
                                Strings.DatabaseError + exception);
                        }
                    }
                }
            }
            catch (FileNotFoundException)
            {
                ZentevikMessageBox.Show(Strings.DatabaseException, Strings.DatabaseError);
            }
        }

        internal static void RemoveVirtualDevice(DeviceNode node)
        {
            try
            {
                DeviceLayer.GetInstance.RemoveVirtualdevice(node);
            }
            catch (DatabaseException)
            {
                ZentevikMessageBox.Show(Strings.DatabaseException, Strings.DatabaseError);
            }
        }

        /// <summary>
        /// When initialization is required, any pending set handler is detached before a new one
        /// captures this node and address. That way only the latest request runs when
        /// initialization completes. Otherwise the address is changed at once.
        /// </summary>
        internal static void ChangeShortAddressOfSelectedDevice(NetworkNode node, byte shortAddress)
        {
            if (_commInitProxy.InitializationRequired(node))
            {
                if (_setAddressHandler != null)
                {
                    _commInitProxy.CommInitializationDone -= _setAddressHandler;
                }

                _setAddressHandler = (sender, args) => ChangeAddress(node, shortAddress, args);
                _commInitProxy.CommInitializationDone += _setAddressHandler;
                _commInitProxy.InitializeCommunication(node, ReadWriteStatus.ReadWrite, true);
            }
            else
            {
                ChangeAddress(node, shortAddress);
            }
        }

        /// <summary>
        /// Same flow as ChangeShortAddressOfSelectedDevice, using _resetAddressHandler and the
        /// reset path.
        /// </summary>
        internal static void ResetShortAddressOfSelectedDevice(NetworkNode node)
        {
            if (_commInitProxy.InitializationRequired(node))
            {
                if (_resetAddressHandler != null)
                {
                    _commInitProxy.CommInitializationDone -= _resetAddressHandler;
                }

                _resetAddressHandler = (sender, args) => ResetAddress(node, args);
                _commInitProxy.CommInitializationDone += _resetAddressHandler;
                _commInitProxy.InitializeCommunication(node, ReadWriteStatus.ReadWrite, true);
            }
            else
            {
                ResetAddress(node);
            }
        }

        internal static void ResetDevice(NetworkNode selectedNode)
        {
            DeviceLayer.GetInstance.ResetDevice(selectedNode);
        }

        /// <summary>
        /// On a serial port, node events are suspended while the action runs and resumed after
        /// ScanFinished has been raised.
        /// </summary>
        private static void StartWaitingFormUserAction(WaitingFormUserAction action, CommType commType, NetworkNode node, Preferences preferences, Control owner)
        {
            var userAction = WaitingFormUserActionsFactory.GetWaitingFormUserActionsTemplate(action, commType, preferences, node);
            
            if (commType == CommType.SerialPort)
            {
                node.SuspendEvents();
            }

            ScanStarted?.Invoke(null, new EventArgs());
            userAction.Start(owner);
            ScanFinished?.Invoke(null, new ScanFinishedEventArgs(userAction.IsAbortInProgress));

            if (commType == CommType.SerialPort)
            {
                node.ResumeEvents();
            }
        }

        /// <summary>
        /// The stored handler is detached and cleared first, so it runs once per initialization. If
        /// initialization failed, the no-devices message is shown and nothing is reset.
        /// </summary>
        private static void ResetAddress(NetworkNode node, StatusEventArgs eventArgs)
        {
            if (_resetAddressHandler != null)
            {
                _commInitProxy.CommInitializationDone -= _resetAddressHandler;
                _resetAddressHandler = null;
            }

            if (eventArgs.Result)
            {
                ResetAddress(node);
            }
            else
            {
                ZentevikMessageBox.Show(UserActionsStrings.ScanningNoDevicesFoundWireless, UserActionsStrings.NoDevicesFoundTitle);
            }
        }

        /// <summary>
        /// DeviceAddressChanged is subscribed before the reset, so the completion notification
        /// reaches it. On DatabaseException it is unsubscribed again, so it does not stay attached.
        /// </summary>
        private static void ResetAddress(NetworkNode node)
        {
            DeviceLayer.GetInstance.DeviceAddressChanged += DeviceAddressChanged;
            try
            {
                DeviceLayer.GetInstance.DeviceAddressReset(node);
            }
            catch (DatabaseException)
            {
                DeviceLayer.GetInstance.DeviceAddressChanged -= DeviceAddressChanged;
                ZentevikMessageBox.Show(Strings.DatabaseException, Strings.DatabaseError);
            }
        }

        /// <summary>
        /// Same one-shot pattern as the reset variant: clear the stored set handler, then change
        /// the address only if initialization succeeded.
        /// </summary>
        private static void ChangeAddress(NetworkNode node, byte address, StatusEventArgs eventArgs)
        {
            if (_setAddressHandler != null)
            {
                _commInitProxy.CommInitializationDone -= _setAddressHandler;
                _setAddressHandler = null;
            }

            if (eventArgs.Result)
            {
                ChangeAddress(node, address);
            }
            else
            {
                ZentevikMessageBox.Show(UserActionsStrings.ScanningNoDevicesFoundWireless, UserActionsStrings.NoDevicesFoundTitle);
            }
        }

        /// <summary>
        /// Subscribes before the change, and unsubscribes again on DatabaseException, matching the
        /// reset path.
        /// </summary>
        private static void ChangeAddress(NetworkNode node, byte address)
        {
            DeviceLayer.GetInstance.DeviceAddressChanged += DeviceAddressChanged;
            try
            {
                DeviceLayer.GetInstance.ChangeAddress(node, address);
            }
            catch (DatabaseException)
            {
                DeviceLayer.GetInstance.DeviceAddressChanged -= DeviceAddressChanged;
                ZentevikMessageBox.Show(Strings.DatabaseException, Strings.DatabaseError);
            }
        }

        /// <summary>
        /// One-shot handler that detaches itself. It finalizes communication only for nodes that
        /// require initialization, closing what the address methods opened.
        /// </summary>
        private static void DeviceAddressChanged(object sender, AddressSetEventArgs e)
        {
            DeviceLayer.GetInstance.DeviceAddressChanged -= DeviceAddressChanged;
            if (_commInitProxy.InitializationRequired(e.NetworkNode))
            {
                _commInitProxy.FinalizeCommunication(e.NetworkNode);
            }
        }

        /// <summary>
        /// Aborted carries the action's IsAbortInProgress value read right after Start returned.
        /// </summary>
        internal class ScanFinishedEventArgs : EventArgs
        {
            public ScanFinishedEventArgs(bool aborted)
            {
                Aborted = aborted;
            }

            internal bool Aborted { get; set; }
        }
    }
}
