/*
 * Drives ZigBee network commissioning from the network tree: it decides which drags are allowed
 * and turns add, remove, device-info and connect requests into asynchronous proxy calls. Each
 * request is wrapped in ShowWaitingForm, which opens a modal waiting form; the matching event
 * handler detaches itself, acts on the result and closes the form through CloseWaitingForm. The
 * shared flags _waitingFormOpen and _allDevicesLoaded decide whether a result message appears
 * inside the waiting form or on the main form. The connect path also reloads devices into the
 * device layer and reports failures per step, offering a retry for some of them.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CommLayer;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using DevLayer;
using DeviceLayerInterface;
using NetworkLayout;
using LordeMex;
using Utility;
using Utility.EventArgs;
using DatabaseHandler;
using MultiOne.UserActions;

namespace MultiOne.Forms.Network
{
    class NetworkZigbeeController : NetworkController
    {
        /// <summary>
        /// Replaced on every ShowWaitingForm call, so CloseWaitingForm and the message helpers act
        /// on the most recently opened form.
        /// </summary>
        private WaitingForm _waitingForm;
        /// <summary>
        /// Holds the button chosen in the last RetryCancel box so ShowError can decide whether to
        /// reconnect.
        /// </summary>
        private DialogResult _messageBoxResult;
        private bool _waitingFormOpen;
        /// <summary>
        /// Set false when a device reload starts and true once the device layer reports loading
        /// done; together with _waitingFormOpen it decides where messages are shown.
        /// </summary>
        private bool _allDevicesLoaded;
        /// <summary>
        /// Overwritten by each add, remove or connect operation; DevLayerOnDevicesLoaded uses it to
        /// detach the progress-text handler.
        /// </summary>
        private NetworkBuilderProxy _networkBuilderProxy;

        public NetworkZigbeeController(NetworkViewModel model, ICommunicationManager commManager, IDeviceLayer devLayer, Preferences preferences, Control mainForm)
            : base(model, commManager, devLayer, preferences, mainForm)
        {
        }

        /// <summary>
        /// A drop is allowed only when both tags are network nodes, the dragged device is not
        /// virtual, the target is neither the unassigned nor the virtual root entry, the target
        /// does not already hold the device, and the target is not itself a device. For example,
        /// dragging a physical device from one network onto another network node passes every check
        /// and returns true.
        /// </summary>
        internal override bool AllowsDrop(TreeNode childNode, TreeNode targetNode)
        {
            if (targetNode == null || childNode == null)
            {
                throw new ArgumentNullException(ZigbeeNetworkResources.TreeNodeNullException);
            }

            // Dropping back onto the node that already shows the child would change nothing.
            if (targetNode.Nodes.Contains(childNode))
            {
                return false;
            }

            var dNode = childNode.Tag as DeviceNode;
            var parentNode = targetNode.Tag as NetworkNode;
            if (dNode == null || parentNode == null)
            {
                return false;
            }

            if (ViewModel.VirtualDevices.Contains(dNode))
            {
                return false;
            }

            // These two entries are matched by display text because their tags are network nodes
            // like any real network.
            if (targetNode.Text == ZigbeeNetworkResources.UnAssignedText || targetNode.Text == ZigbeeNetworkResources.VirtualRootText)
            {
                return false;
            }

            return !parentNode.Nodes.Contains(dNode) && !(parentNode is DeviceNode);
        }

        internal override bool IsDraggable(TreeNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException(nameof(node));
            }
            return node.Tag as DeviceNode != null;
        }

        internal override void PerformDragDrop(System.Windows.Forms.TreeNode childNode, System.Windows.Forms.TreeNode targetNode)
        {
            if (childNode != null && targetNode != null)
            {
                // A tag that is not a NetworkNode throws InvalidCastException here.
                var cnode = (NetworkNode)childNode.Tag;
                var tNode = (NetworkNode)targetNode.Tag;
                AddToNetwork(cnode, tNode);
            }
            else
            {
                throw new ArgumentNullException(ZigbeeNetworkResources.TreeNodeNullException);
            }
        }

        /// <summary>
        /// The add, info and remove entry points each start the matching handler inside a modal
        /// waiting form.
        /// </summary>
        internal void AddToNewNetwork(DeviceNode node)
        {
            ShowWaitingForm(() => AddToNewNetworkHandler(node));
        }

        internal void AddToNetwork(NetworkNode deviceNode, NetworkNode networkNode)
        {
            ShowWaitingForm(() => AddToNetworkHandler(deviceNode, networkNode));
        }

        internal void GetDeviceInfo(NetworkNode deviceNode)
        {
            ShowWaitingForm(() => GetDeviceInfoHandler(deviceNode));
        }

        internal void RemoveFromNetwork(NetworkNode deviceNode)
        {
            ShowWaitingForm(() => RemoveFromNetworkHandler(deviceNode));
        }

        internal override void Discover()
        {
            var selectedNode = ViewModel.Network.SelectedNode;
            // Only networks with a ZigBee address can be queried; any other selection is ignored
            // without a message.
            if (!(selectedNode.Address is ZigbeeNetworkAddress))
            {
                return;
            }
            UserActionsController.Discover(ViewModel.CommType, selectedNode, Preferences, MainForm);
        }

        internal void OpenNetwork(NetworkNode node)
        {
            using(var openNetworkForm = new OpenNetworkForm(CommManager,node))
            {
                openNetworkForm.ShowDialog();
            }
        }

        internal void ScanArea()
        {
            UserActionsController.ScanArea(ViewModel.CommType, ViewModel.Network.Root, Preferences, MainForm);
        }

        internal void ConnectToNetwork()
        {
            // Runs on a separate named thread, so the modal waiting form of the connect flow does
            // not block the caller.
            Threading.ThreadedExecution(ShowAddToNetworkWaitingForm, "AddToNetworkThread");
        }

        internal void SetAdvancedCommissioning(bool advancedCommissioning)
        {
            // Existing tree nodes and loaded devices are dropped before the mode changes, so the
            // rebuilt view starts empty.
            ClearDevices();
            ((NetworkZigbeeViewModel)_viewModel).AdvancedCommissioning = advancedCommissioning;
            _viewModel.UpdateGroups();
        }

        internal void AdvancedCommissioningToggle(object sender, EventArgs e)
        {
            SetAdvancedCommissioning(!((NetworkZigbeeViewModel) _viewModel).AdvancedCommissioning);
        }

        internal void DeselectCurrentVirtualDevice()
        {
            // Only a virtual selection is cleared; a selected physical device stays selected.
            if (_devLayer.SelectedDevice != null && _devLayer.SelectedDevice.IsVirtualDevice)
            {
                _devLayer.ResetSelectedDevice();
            }
        }
        
        protected override void AddActualVirtualDevice()
        {
            UserActionsController.AddVirtualDevice(ViewModel, CommunicationMode.ZigBee);
        }

        private void ShowAddToNetworkWaitingForm()
        {
           ShowWaitingForm(() => AddToOpenNetworkHandler(ViewModel.Network.Root));
        }

        private void ClearDevices()
        {
            _viewModel.Network.Root.ClearNodes();
            _devLayer.ClearDevices();
        }

        /// <summary>
        /// Detaches itself from the proxy and then closes the waiting form; because closing clears
        /// _waitingFormOpen first, a failure message goes to the main form rather than into the
        /// waiting form.
        /// </summary>
        private void DeviceAddedEventHandler(object sender, ResultEventArgs e)
        {
            var networkBuilderProxy = sender as NetworkBuilderProxy;
            if (networkBuilderProxy != null)
            {
                networkBuilderProxy.DeviceAdded -= DeviceAddedEventHandler;
            }

            CloseWaitingForm();

            if (!e.Result)
            {
                HandleResultMessage(ZigbeeNetworkResources.FailedToAddToNetwork);
            }
        }

        private void AddedToOpenNetworkEventHandler(object sender, AddedToNetworkEventArgs e)
        {
            var networkBuilderProxy = sender as NetworkBuilderProxy;
            if (networkBuilderProxy != null)
            {
                networkBuilderProxy.AddedToOpenNetwork -= AddedToOpenNetworkEventHandler;
            }

            // Completes the connect flow by reloading the device layer from the ZigBee layout
            // root, subscribing to DevicesLoaded before loading so the completion event is not
            // missed.
            var network = CommManager.GetNetworkLayout(CommType.Zigbee).Root;

            _devLayer.ClearDevices();
            _devLayer.DevicesLoaded += DevLayerOnDevicesLoaded;
            _allDevicesLoaded = false;
            
                // A database failure aborts the flow: the loaded handler is removed, the form is
                // closed and a database error is shown, skipping the step-specific message below.
                try
                {
                    _devLayer.LoadDevices(network, ApplicationState.ApplicationType);
                }
                catch (DatabaseException)
                {
                    _devLayer.DevicesLoaded -= DevLayerOnDevicesLoaded;
                    CloseWaitingForm();
                    HandleResultMessage(Strings.DatabaseException, Strings.DatabaseError);
                    return;
                }
          

            // The reload happens even on failure; then the failing step picks the message.
            // Connection and Discover failures offer Retry through ShowError, GetInfo and fatal
            // errors show a plain message, and any other step shows nothing.
            if (!e.Result)
            {
                switch (e.CurrentStep)
                {
                    case AddedToNetworkStep.Connection:
                        ShowError(ZigbeeNetworkResources.FailedToConnectToNetwork);
                        break;
                    case AddedToNetworkStep.GetInfo:
                        HandleResultMessage(ZigbeeNetworkResources.FailedToIdentifyDevices);
                        break;
                    case AddedToNetworkStep.Discover:
                        ShowError(ZigbeeNetworkResources.FailedToDiscoverDevices);
                        break;
                    case AddedToNetworkStep.FatalConnectionError:
                        HandleResultMessage(ZigbeeNetworkResources.Unknown);
                        break;
                }
            }
        }

        /// <summary>
        /// Retry restarts the whole connect flow on a new thread; Cancel just leaves the message
        /// closed.
        /// </summary>
        private void ShowError(string errorMessage)
        {
            HandleResultMessage(errorMessage, UserActionsStrings.NoDevicesFoundTitle,MessageBoxButtons.RetryCancel);
            if (_messageBoxResult == DialogResult.Retry)
            {
                ConnectToNetwork();
            }
        }

        /// <summary>
        /// Shows the message inside the waiting form only while it is open and all devices have
        /// loaded, then closes the form; otherwise it uses a message box on the main form. Both go
        /// through Threading.ExecuteAction on MainForm, and the chosen button is stored in
        /// _messageBoxResult.
        /// </summary>
        private void HandleResultMessage(string errorMessage, string title, MessageBoxButtons buttons)
        {
            if (!_waitingFormOpen || !_allDevicesLoaded)
            {
                Threading.ExecuteAction(() =>
                {
                    _messageBoxResult =  ZentevikMessageBox.Show(MainForm, errorMessage, title,buttons);
                }, MainForm);
            }
            else
            {
                Threading.ExecuteAction(() =>
                {
                    _messageBoxResult = _waitingForm.ShowMessageBox(errorMessage, title,buttons);
                }, MainForm);

                CloseWaitingForm();
            }
        }

        /// <summary>
        /// Same routing as the three-argument overload, with default buttons and no stored result.
        /// </summary>
        private void HandleResultMessage(string errorMessage, string title)
        {
            if (!_waitingFormOpen || !_allDevicesLoaded)
            {
                Threading.ExecuteAction(() =>
                {
                    ZentevikMessageBox.Show(MainForm, errorMessage, title);
                }, MainForm);
            }
            else
            {
                Threading.ExecuteAction(() => {
                    _waitingForm.ShowMessageBox(errorMessage, title);
                }, MainForm);
               
                CloseWaitingForm();
            }
        }

        /// <summary>
        /// Same routing again; inside the waiting form the title is empty.
        /// </summary>
        private void HandleResultMessage(string errorMessage)
        {
            if (!_waitingFormOpen || !_allDevicesLoaded)
            {
                Threading.ExecuteAction(() =>
                {
                    ZentevikMessageBox.Show(MainForm, errorMessage);
                }, MainForm);
            }
            else
            {
                Threading.ExecuteAction(() => {
                    _waitingForm.ShowMessageBox(errorMessage, string.Empty);
                }, MainForm);

                CloseWaitingForm();
            }
        }

        /// <summary>
        /// Ends the reload: detaches this handler and the progress-text handler, marks loading
        /// done, and closes the waiting form only when at least one physical device was found. With
        /// zero devices the form stays open, so a following step error is shown inside it and then
        /// closes it.
        /// </summary>
        private void DevLayerOnDevicesLoaded(object sender, EventArgs eventArgs)
        {
            _devLayer.DevicesLoaded -= DevLayerOnDevicesLoaded;
            _networkBuilderProxy.UpdateWaitForm -= ProxOnUpdateWaitForm;
            _allDevicesLoaded = true;
            if (_devLayer.GetPhysicalDevices().Count>0)
            {
                CloseWaitingForm();
            }
        }

        private void DeviceRemovedEventHandler(object sender, ResultEventArgs e)
        {
            // Stores the sender into the shared proxy field before detaching, so the field points
            // at the proxy that reported the removal.
            _networkBuilderProxy = sender as NetworkBuilderProxy;
            if (_networkBuilderProxy != null)
            {
                _networkBuilderProxy.DeviceRemoved -= DeviceRemovedEventHandler;
            }

            CloseWaitingForm();

            if (!e.Result)
            {
                HandleResultMessage(ZigbeeNetworkResources.FailedRemove);
            }
        }
        
        private void AddToNewNetworkHandler(DeviceNode node)
        {
            // Each add starts a fresh proxy; DeviceAddedEventHandler detaches from it when the
            // result arrives.
            _networkBuilderProxy = new NetworkBuilderProxy(CommManager);
            _networkBuilderProxy.DeviceAdded += DeviceAddedEventHandler;
            _networkBuilderProxy.AddToNewNetwork(node);
        }
        
        private void AddToNetworkHandler(NetworkNode deviceNode, NetworkNode networkNode)
        {
            _networkBuilderProxy = new NetworkBuilderProxy(CommManager);
            _networkBuilderProxy.DeviceAdded += DeviceAddedEventHandler;
            _networkBuilderProxy.AddToNetwork(deviceNode, networkNode);
        }

        private void AddToOpenNetworkHandler(NetworkNode rootNode)
        {
            _networkBuilderProxy = new NetworkBuilderProxy(CommManager);
            _networkBuilderProxy.AddedToOpenNetwork += AddedToOpenNetworkEventHandler;
            // Progress text from the proxy is copied into the waiting form until
            // DevLayerOnDevicesLoaded detaches this handler.
            _networkBuilderProxy.UpdateWaitForm += ProxOnUpdateWaitForm;
            _networkBuilderProxy.AddToOpenNetwork(rootNode);
        }

        private void ProxOnUpdateWaitForm(object sender, StringEventArgs eventArgs)
        {
            _waitingForm.CustomTextLine1 = eventArgs.Value;
        }

        /// <summary>
        /// Two-stage query on one proxy: device info first, then on success the software version;
        /// the waiting form closes after the last stage or at the first failure.
        /// </summary>
        private void GetDeviceInfoHandler(NetworkNode deviceNode)
        {
            var proxy = new DeviceInfoProxy(CommManager);
            proxy.DeviceInfoReturned += DeviceInfoReturnedHandler;
            proxy.GetDeviceInfo(deviceNode);
        }

        private void DeviceInfoReturnedHandler(object sender, DeviceInfoEventArgs e)
        {
            var proxy = sender as DeviceInfoProxy;
            if (proxy != null)
            {
                proxy.DeviceInfoReturned -= DeviceInfoReturnedHandler;
            }

            if (!e.Result)
            {
                CloseWaitingForm();
                HandleResultMessage(ZigbeeNetworkResources.FailedDeviceInformation);
            }
            else
            {
                // The result is written to the currently selected node, whose NodeInfo must be a
                // ZigbeeNodeInfo or the cast throws.
                var selectedDevice = ViewModel.Network.SelectedNode;
                selectedDevice.Name = e.Type.ToString();
                ((ZigbeeNodeInfo) selectedDevice.NodeInfo).ModelIdentifier = e.ModelIdentifier;

                if (proxy != null)
                {
                    // The version query reuses the same proxy and reports to
                    // SwVersionReturnedHandler.
                    proxy.SwVersionReturned += SwVersionReturnedHandler;
                    proxy.GetSoftwareVersion(selectedDevice);
                }
            }
        }

        private void SwVersionReturnedHandler(object sender, StringEventArgs e)
        {
            var proxy = sender as DeviceInfoProxy;
            if (proxy != null)
            {
                proxy.SwVersionReturned -= SwVersionReturnedHandler;
            }

            if (!e.Result)
            {
                CloseWaitingForm();
                HandleResultMessage(ZigbeeNetworkResources.FailedVersion);
            }
            else
            {
                // The version is set only when the selection is a device node, but the form closes
                // either way.
                var deviceNode = ViewModel.Network.SelectedNode as DeviceNode;
                if (deviceNode != null)
                {
                    deviceNode.Version = e.Value;
                }
                CloseWaitingForm();
            }
        }
        

        private void RemoveFromNetworkHandler(NetworkNode deviceNode)
        {
            // Looks up the network that currently holds the device; both are passed to the proxy.
            NetworkNode networkNode = ViewModel.GetNetworkForNode(deviceNode);
            _networkBuilderProxy = new NetworkBuilderProxy(CommManager);

            _networkBuilderProxy.DeviceRemoved += DeviceRemovedEventHandler;
            _networkBuilderProxy.RemoveFromNetwork(deviceNode, networkNode);

        }

        /// <summary>
        /// Sets the open flag before showing, then shows the form modally through
        /// Threading.ExecuteAction on MainForm; the using block disposes the form once that call
        /// returns, while the field keeps referring to it.
        /// </summary>
        private void ShowWaitingForm(Action actionHandler)
        {
            _waitingFormOpen = true;
            using (_waitingForm = new WaitingForm(actionHandler))
            {
                Threading.ExecuteAction(() => _waitingForm.ShowDialog(MainForm), MainForm);
            }
        }

        private void CloseWaitingForm()
        {
            // The flag is cleared before Stop is dispatched, so message helpers called right after
            // this route to the main form.
            _waitingFormOpen = false;
            Threading.ExecuteAction(() => _waitingForm.Stop(), MainForm);
        }
       
    }
}
