/*
 * Handles DALI network tree actions: renaming and filling user-defined groups, drag-and-drop of
 * devices into them, and setting or resetting a device's short address. Groups live in the view
 * model's UserDefinedGroups dictionary keyed by display name, so a rename moves the entry to a new
 * key and drop targets are looked up by the tree node's Text. Devices with a broadcast address are
 * never added to a group. Removals move the selection to the network root before changing a group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DeviceLayerInterface;
using NetworkLayout;
using LordeMex;
using MultiOne.UserActions;
using Utility.Types;

namespace MultiOne.Forms.Network
{
    internal class NetworkDaliController : NetworkController
    {
        public NetworkDaliController(NetworkViewModel model, CommLayer.ICommunicationManager commManager,
            IDeviceLayer devLayer, Preferences preferences, Control mainForm)
            : base(model, commManager, devLayer, preferences, mainForm)
        {
        }

        internal override bool ChangeText(TreeNode node, string label)
        {
            if (!string.IsNullOrEmpty(label))
            {
                // Renames only when the old text names an existing group and the new label is not
                // taken; an empty label, a duplicate name or a non-group node returns false. Keys
                // cannot change, so the group is removed and re-added: renaming "Group 1" to
                // "Hall" leaves only the key "Hall".
                if (_viewModel.UserDefinedGroups.ContainsKey(node.Text) && !_viewModel.UserDefinedGroups.ContainsKey(label))
                {
                    UserDefinedGroup userDefinedGroup = _viewModel.UserDefinedGroups[node.Text];
                    _viewModel.UserDefinedGroups.Remove(node.Text);
                    userDefinedGroup.GroupName = label;
                    userDefinedGroup.RenamedNode = true;
                    // The flag is only raised here; a collapsed node leaves it as it was.
                    if (node.IsExpanded)
                    {
                        userDefinedGroup.ExpandedWhileRename = true;
                    }
                    _viewModel.UserDefinedGroups.Add(label, userDefinedGroup);
                    return true;
                }
            }
            return false;
        }

        internal override bool TextChangeAllowed(TreeNode node)
        {
            return IsTextChangeAllowed;
        }

        internal override bool AllowsDrop(TreeNode childNode, TreeNode targetNode)
        {
            if (targetNode == null || childNode == null)
            {
                throw new ArgumentNullException(DaliNetworkResources.AllowsDropErrorMessage);
            }

            // A target without a parent, such as a top-level node, is refused; only a DeviceNode
            // dropped onto a node directly under the UserGroupsText node can pass.
            TreeNode parent = targetNode.Parent;
            if (parent == null)
            {
                return false;
            }

            if (parent.Text == DaliNetworkResources.UserGroupsText)
            {
                DeviceNode deviceNode = childNode.Tag as DeviceNode;
                if (deviceNode != null)
                {
                    // The target's Text is used as the group key.
                    bool containsNode = _viewModel.UserDefinedGroups[targetNode.Text].Devices.Contains(deviceNode);
                    bool deviceAddressIsBroadcastAddress = deviceNode.Address.IsBroadcastAddress;

                    // Allows the drop if the group doesn't already contain the dropped node and the node's Address isn't a BroadcastAddress
                    return (!containsNode && !deviceAddressIsBroadcastAddress);
                }
            }
            return false;
        }

        internal override bool IsDraggable(TreeNode node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            TreeNode parent = node.Parent;
            // Only direct children of the RootNodeText node can be dragged; the root itself and
            // deeper nodes cannot.
            if (parent != null && parent.Text == DaliNetworkResources.RootNodeText)
            {
                return true;
            }
            return false;
        }

        internal override void PerformDragDrop(TreeNode childNode, TreeNode targetNode)
        {
            if (childNode != null && targetNode != null)
            {
                DeviceNode deviceNode = childNode.Tag as DeviceNode;
                if (deviceNode != null)
                {
                    // The target's Text is the group key; AddDeviceToGroup throws for an unknown
                    // name and skips broadcast devices.
                    AddDeviceToGroup(deviceNode, targetNode.Text);
                }
                else
                {
                    throw new Exception("Dropped tree node was not a device");
                }
            }
            else
            {
                throw new ArgumentNullException(DaliNetworkResources.AllowsDropErrorMessage);
            }
        }

        internal void SetShortAddress()
        {
            NetworkNode networkNode = _viewModel.Network.SelectedNode;
            // Precondition: the selected node exists and has a DaliAddress; its current short
            // address seeds the input box.
            byte shortAddress = ((DaliAddress)networkNode.Address).Address;

           

            using (InputBox inputbox = new InputBox(shortAddress))
            {
                bool userWantsToChangeShortadress = true;
                bool cancelShortAddressProcedure = false;

                // Repeats the dialog until the user enters an address the device layer does not
                // already use, or cancels; any result other than OK counts as cancel. From address
                // 5, entering a used 7 shows the duplicate message, then entering 9 applies 9.
                while (userWantsToChangeShortadress)
                {
                    DialogResult result = inputbox.ShowDialog();

                    if (result == DialogResult.OK)
                    {
                        if (!_devLayer.ShortAddressExists(inputbox.ShortAddress))
                        {
                            shortAddress = inputbox.ShortAddress;
                            userWantsToChangeShortadress = false;
                        }
                        else
                        {
                            ZentevikMessageBox.Show(DaliNetworkResources.DuplicateAddressMessage,
                                DaliNetworkResources.DuplicateAddressTitle);
                        }
                    }
                    else
                    {
                        cancelShortAddressProcedure = true;
                        userWantsToChangeShortadress = false;
                    }
                }
                // The change is applied only after a unique address has been accepted.
                if (!cancelShortAddressProcedure)
                {
                    UserActionsController.ChangeShortAddressOfSelectedDevice(networkNode, shortAddress);
                }
            }
            
        }

        internal void ResetShortAddress()
        {
            NetworkNode networkNode = _viewModel.Network.SelectedNode;
            // Throws unless a DeviceNode is selected.
            if (networkNode == null || networkNode as DeviceNode == null)
            {
                throw new Exception("No device selected");
            }

            UserActionsController.ResetShortAddressOfSelectedDevice(networkNode);

            //Remove Device from all groups it was associated with
            foreach (UserDefinedGroup group in _viewModel.UserDefinedGroups.Values)
            {
                // Each group holding the device loses it, so after a reset the device is in no
                // group.
                if (group.Devices.Contains((DeviceNode) networkNode))
                {
                    RemoveFromUserDefinedGroup(group.GroupName, networkNode);
                }
            }

            ZentevikMessageBox.Show(DaliNetworkResources.ShortAddressBeenResetMessage, DaliNetworkResources.ShortAddressBeenResetTitle);
        }

        /// <summary>
        /// Does nothing if the node is not a DeviceNode, the group name is unknown or the group
        /// lacks the device.
        /// </summary>
        internal void RemoveFromUserDefinedGroup(string groupName, NetworkNode node)
        {
            DeviceNode deviceOnNode = node as DeviceNode;
            
            if (deviceOnNode != null && _viewModel.UserDefinedGroups.ContainsKey(groupName))
            {
                if (_viewModel.UserDefinedGroups[groupName].Devices.Contains(deviceOnNode))
                {
                    // Update Node first to avoid race conditions
                    _viewModel.Network.SelectedNode = _viewModel.Network.Root;
                    _viewModel.UserDefinedGroups[groupName].Devices.Remove(deviceOnNode);
                }
            }
        }

        /// <summary>
        /// Same as the overload above, but acts on the currently selected node.
        /// </summary>
        internal void RemoveFromUserDefinedGroup(string groupName)
        {
            NetworkNode selectedNode = _viewModel.Network.SelectedNode;
            DeviceNode selectedDeviceNode = selectedNode as DeviceNode;
            if (selectedDeviceNode != null && _viewModel.UserDefinedGroups.ContainsKey(groupName))
            {
                if (_viewModel.UserDefinedGroups[groupName].Devices.Contains(selectedDeviceNode))
                {
                    // Update Node first to avoid race conditions
                    _viewModel.Network.SelectedNode = _viewModel.Network.Root;
                    _viewModel.UserDefinedGroups[groupName].Devices.Remove(selectedDeviceNode);
                } 
            }
        }

        internal void RenameUserDefinedGroup()
        {
            // Opens label editing for the coming rename; TextChangeAllowed returns this flag.
            IsTextChangeAllowed = true;
            _viewModel.RenameUserDefinedGroup();
        }

        internal void RemoveUserDefinedGroup(string groupName)
        {
            // Selection moves to the root before the group is removed, the same order used when
            // removing devices.
            _viewModel.Network.SelectedNode = _viewModel.Network.Root;
            _viewModel.RemoveUserDefinedGroup(groupName);
        }

        internal void AddNewUserDefinedGroup()
        {
            _viewModel.AddNewUserDefinedGroup();
        }

        internal void AddToNewUserDefinedGroup()
        {
            NetworkNode selectedNode = _viewModel.Network.SelectedNode;
            // Throws unless a DeviceNode is selected; the view model builds the new group around
            // it.
            if (selectedNode == null || selectedNode as DeviceNode == null)
            {
                throw new Exception("No device selected");
            }

            DeviceNode networkNode = selectedNode as DeviceNode;
            _viewModel.AddToNewUserDefinedGroup(networkNode);
        }

        internal void AddToUserDefinedGroup(string userDefinedGroup)
        {
            NetworkNode selectedNode = _viewModel.Network.SelectedNode;
            // With no selection or an unknown group name nothing happens; a selected node that is
            // not a device throws.
            if(selectedNode != null)
            {
                if (_viewModel.UserDefinedGroups.ContainsKey(userDefinedGroup))
                {
                    DeviceNode deviceNode = selectedNode as DeviceNode;
                    if (deviceNode != null)
                    {
                        AddDeviceToGroup(deviceNode, userDefinedGroup);
                    }
                    else
                    {
                        throw new Exception("No device selected");
                    }
                }    
            }
        }

        protected override void AddActualVirtualDevice()
        {
            UserActionsController.AddVirtualDevice(ViewModel, CommunicationMode.DALI);
        }

        private void AddDeviceToGroup(DeviceNode node, string groupName)
        {
            // An unknown group name throws; a broadcast device is ignored without error.
            // Duplicates are not checked here, and on the drag path AllowsDrop refuses them first.
            if (_viewModel.UserDefinedGroups.ContainsKey(groupName))
            {
                if (!node.Address.IsBroadcastAddress)
                {
                    _viewModel.UserDefinedGroups[groupName].Devices.Add(node);
                }
            }
            else
            {
                throw new Exception("Group name does not exist");
            }
        }
    }
}
