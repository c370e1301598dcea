/*
 * Base class that turns tree-view actions on the network tab into changes of the shared
 * NetworkViewModel and into calls on the device layer and UserActionsController. Subclasses supply
 * how a virtual device is added and may override drag, drop and rename rules; by default nothing
 * is draggable or droppable and every text change is accepted. The constructor subscribes to the
 * device layer's virtual-device event, so a device added for this view model's comm type becomes
 * the selected node and joins VirtualDevices. Discover and Commission refill the device list under
 * the first root child and then reconcile every user-defined group against it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayer;
using CommLayer.InterfaceProxy;
using DeviceLayerInterface;
using NetworkLayout;
using LordeMex;
using System.Windows.Forms;
using MultiOne.UserActions;
using Utility.Types;

namespace MultiOne.Forms.Network
{
    internal abstract class NetworkController
    {
        protected readonly NetworkViewModel _viewModel;
        protected readonly IDeviceLayer _devLayer;

        protected NetworkController(NetworkViewModel model, ICommunicationManager commManager,
            IDeviceLayer devLayer, Preferences preferences, Control mainForm)
        {
            CommManager = commManager;
            _viewModel = model;
            _devLayer = devLayer;
            Preferences = preferences;
            MainForm = mainForm;

            _devLayer.VirtualDeviceAdded += DevLayerOnVirtualDeviceAdded;
        }

        public bool IsTextChangeAllowed { get; set; }

        internal NetworkViewModel NetworkViewModel
        {
            get { return _viewModel; }
        }

        protected ICommunicationManager CommManager { get; private set; }

        protected NetworkViewModel ViewModel
        {
            get { return _viewModel; }
        }

        protected Preferences Preferences { get; private set; }

        protected Control MainForm { get; private set; }

        internal void AddVirtualDevice()
        {
            AddActualVirtualDevice();
        }

        /// <summary>
        /// Removes a virtual device from the network view model
        /// If the selected device is not a virtual device, nothing happens
        /// </summary>
        internal void RemoveVirtualDevice()
        {
            DeviceNode device = ViewModel.Network.SelectedNode as DeviceNode;
            if (device == null)
            {
                return;
            }
            // Remove virtual device from the database
            UserActionsController.RemoveVirtualDevice(device);

            // The removal call above runs for any selected DeviceNode; only the update of the
            // displayed list depends on membership in VirtualDevices.
            if (ViewModel.VirtualDevices.Contains(device))
            {
                // Remove virtual device from the currently displayed list
                // Update SelectedNode first to avoid issues with listeners
                ViewModel.Network.SelectedNode = ViewModel.Network.Root;
                ViewModel.VirtualDevices.Remove(device);                
            }
        }

        internal virtual void Discover()
        {
            // Empties the first root child's devices before detaching all root children, then
            // discovery refills the root.
            if (_viewModel.Network.Root.Nodes.Any())
            {
                _viewModel.Network.Root.Nodes.First().ClearNodes();
                _viewModel.Network.Root.ClearNodes();
            }
            UserActionsController.Discover(_viewModel.CommType, _viewModel.Network.Root, Preferences, MainForm);

            foreach (UserDefinedGroup group in _viewModel.UserDefinedGroups.Values)
            {
                ObservableList<DeviceNode> userDefinedDeviceNodes = group.Devices;
                // Walks backwards so removing an entry does not shift the ones still to be
                // checked. A device stays only if some node under the first root child IsEqual to
                // it; with [A, B, C] and only A and C rediscovered, index 1 (B) is removed.
                for (int i = userDefinedDeviceNodes.Count - 1; i >= 0; --i)
                {
                    DeviceNode userDeviceNode = userDefinedDeviceNodes[i];
                    bool deviceStillExists = _viewModel.Network.Root.Nodes.First().Nodes.Any(x => x.IsEqual(userDeviceNode));
                    if (!deviceStillExists)
                    {
                        group.Devices.Remove(userDeviceNode);
                    }
                }
            }
        }

        internal virtual void Commission()
        {
            DialogResult result = ZentevikMessageBox.Show(MainForm,
                UserActionsStrings.CommissioningConfirmation, 
                UserActionsStrings.CommissioningConfirmationTitle, 
                MessageBoxButtons.YesNo);

            if (result != DialogResult.Yes)
            {
                return;
            }

            // Unlike Discover, the root's children are kept; only the first child's devices are
            // cleared before commissioning.
            if (_viewModel.Network.Root.Nodes.Any())
            {
                _viewModel.Network.Root.Nodes.First().ClearNodes();
            }
            
            UserActionsController.Commission(_viewModel.CommType, _viewModel.Network.Root, Preferences, MainForm);

            foreach (UserDefinedGroup group in _viewModel.UserDefinedGroups.Values)
            {
                // Works on a copy because the loop below removes from and adds to group.Devices,
                // which must not change while it is being enumerated.
                ObservableList<DeviceNode> newGroup = new ObservableList<DeviceNode>();
                foreach (DeviceNode node in group.Devices)
                {
                    newGroup.Add(node);
                }

                for (int i = 0; i < newGroup.Count; ++i)
                {
                    DeviceNode userDeviceNode = newGroup[i];
                    // Each old entry is swapped for the matching node from the new device list, so
                    // the group refers to the current objects; SingleOrDefault throws if two nodes
                    // match. Remove-then-append keeps order: [A, B] with both found becomes [A',
                    // B'], and with only B found becomes [B'].
                    NetworkNode discoveredDevice = _viewModel.Network.Root.Nodes.First().Nodes.SingleOrDefault(x => x.IsEqual(userDeviceNode));
                    group.Devices.Remove(userDeviceNode);
                    if(discoveredDevice!= null)
                    {
                        group.Devices.Add(discoveredDevice as DeviceNode);
                    }
                }
            }
        }

        internal void SelectNetworkNode(TreeNode treeNode)
        {
            // A tree node whose Tag is not a NetworkNode clears the selection in both the view
            // model and the device layer.
            NetworkNode networkNode = treeNode.Tag as NetworkNode;
            if (networkNode != null)
            {
                ViewModel.Network.SelectedNode = networkNode;
                try
                {
                    _devLayer.SetSelectedDevice(networkNode);
                }
                catch (DatabaseHandler.DatabaseException)
                {
                    // A database failure is shown in a message box through
                    // Utility.Threading.ExecuteAction on the main form; the view-model selection
                    // set above stays.
                    Utility.Threading.ExecuteAction(() => ZentevikMessageBox.Show(MainForm, Strings.DatabaseException, Strings.DatabaseError), MainForm);
                }
            }
            else
            {
                ViewModel.Network.SelectedNode = null;
                _devLayer.ResetSelectedDevice();
            }
        }

        /// <summary>
        /// sets only the selectedNode from the viewmodel, does not call the devicelayers ResetSelectedDevice.
        /// This causes an extra update which, if we're in the middle of UpdateMetaData, breaks things.
        /// </summary>
        internal void SetViewModelSelectedNode(TreeNode treeNode)
        {
            NetworkNode networkNode = treeNode.Tag as NetworkNode;
            if (networkNode != null)
            {
                ViewModel.Network.SelectedNode = networkNode;                
            }
            else
            {
                ViewModel.Network.SelectedNode = null;
            }
        }

        internal void Reveal()
        {
            NetworkNode selectedNode = ViewModel.Network.SelectedNode;           
            RevealingProxy revealingProxy = new RevealingProxy(CommManager);
            // Reveal is sent only when the proxy reports support for the selected node; otherwise
            // nothing happens.
            if (revealingProxy.SupportsRevealing(selectedNode))
            {
                revealingProxy.Reveal(selectedNode);
            }
        }

        internal virtual bool IsDraggable(TreeNode node)
        {
            return false;
        }

        internal virtual bool AllowsDrop(TreeNode childNode, TreeNode targetNode)
        {
            return false;
        }

        /// <summary>
        /// Moves the tree node under the target, detaching it from its old parent first; a node
        /// without a parent is just added.
        /// </summary>
        internal virtual void PerformDragDrop(TreeNode childNode, TreeNode targetNode)
        {
            if (childNode != null && targetNode != null)
            {
                if (childNode.Parent != null)
                {
                    childNode.Parent.Nodes.Remove(childNode);
                }
                targetNode.Nodes.Add(childNode);
            }
            else
            {
                throw new ArgumentNullException("childNode and targetNode can't be null");
            }
        }

        internal virtual bool ChangeText(TreeNode node, string label)
        {
            return true;
        }

        internal virtual bool TextChangeAllowed(TreeNode node)
        {
            return IsTextChangeAllowed;
        }

        protected abstract void AddActualVirtualDevice();

        /// <summary>
        /// Handles the virtual device added event
        /// </summary>
        /// <param name="sender">Instance of the device layer</param>
        /// <param name="virtualDeviceEventArgs">Instance of <see cref="VirtualDeviceEventArgs"/>
        /// containing the virtual device</param>
        /// <remarks>
        /// Calling SelectNetworkNode() updates the richtextboxes on the commissioning tab.
        /// It also selects the node in the treeview, which in turn calls SelectNetworkNode(),
        /// but that is handled by the codepath setting the selected node based on User input.
        /// This method must be called after the virtual device has been completely added to the network
        /// </remarks>
        private void DevLayerOnVirtualDeviceAdded(object sender, VirtualDeviceEventArgs virtualDeviceEventArgs)
        {
            // Only events for the comm type this view model shows are applied; the selection is
            // set before the node is added to VirtualDevices.
            if (CommManager.CurrentCommType.Equals(_viewModel.CommType))
            {
                ViewModel.Network.SelectedNode = virtualDeviceEventArgs.VirtualDevice.Node;
                _viewModel.VirtualDevices.Add(virtualDeviceEventArgs.VirtualDevice.Node as DeviceNode);
            }
        }
    }
}
