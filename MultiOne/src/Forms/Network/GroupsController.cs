/*
 * Drives group membership changes for the selected network: each public action opens a modal
 * waiting form built around a handler that starts one request on a new GroupingProxy, and the
 * matching completion handler detaches itself, stops the waiting form and shows a message when the
 * result is false. Multi-step work is chained through events: moving a device into a new group
 * removes it first and then adds it, and group or device configuration consumes queues held in
 * fields, one request at a time, issuing the next request from each completion. The view model
 * supplies the selected node, the node that groups hang under, and the copy-versus-move rule used
 * when adding. Drag-and-drop checks and revealing a device are answered directly, without a
 * waiting form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CommLayer.InterfaceProxy;
using CommLayerInterface;
using NetworkLayout;
using LordeMex;
using Utility;
using Utility.EventArgs;

namespace MultiOne.Forms.Network
{
    /// <summary>
    /// Base for the DALI and Zigbee variants, which change dragging through the virtual IsDraggable
    /// and the copy-versus-move rule through the view model flag.
    /// </summary>
    internal class GroupsController
    {
        private readonly GroupsViewModel _groupsModel;
        /// <summary>
        /// The waiting form currently shown. Each ShowWaitingForm call replaces it, and whichever
        /// handler ends the operation stops it through CloseWaitingForm.
        /// </summary>
        private WaitingForm _waitingForm;
        private readonly CommLayer.ICommunicationManager _commManager;
        private readonly Control _mainForm;
        /// <summary>
        /// _type, _device and _originGroup carry a move-to-new-group request from MoveToNewGroup
        /// into its removal completion handler. _device is also the device whose memberships the
        /// device configuration chain changes.
        /// </summary>
        private GroupType _type;
        private NetworkNode _device;
        /// <summary>
        /// The group that the group configuration chain adds devices to and removes devices from.
        /// </summary>
        private NetworkNode _group;
        private NetworkNode _originGroup;

        /// <summary>
        /// Pending work for the device configuration chain: groups to remove the device from, then
        /// groups to add it to. Each step takes the first entry and removes it.
        /// </summary>
        private List<NetworkNode> _removeDeviceFromGroups;
        private List<NetworkNode> _addDeviceToGroups;
        /// <summary>
        /// Pending work for the group configuration chain; additions are drained before removals.
        /// </summary>
        private List<NetworkNode> _removeDevices;
        private List<NetworkNode> _addDevices;

        internal GroupsController(GroupsViewModel groupsModel, CommLayer.ICommunicationManager commManager, Control mainForm)
        {
            _groupsModel = groupsModel;
            _commManager = commManager;
            _mainForm = mainForm;
            // Copying is the default, so adding a device to a group leaves its other memberships
            // in place. ZigbeeGroupsController turns this off after this constructor runs, which
            // makes additions become moves out of the current group.
            _groupsModel.CopyToGroupAllowed = true;
        }

        internal void ClearGroups()
        {
            // Does nothing when no node for groups is selected. The request is sent without a
            // waiting form or a completion handler, so its outcome is not reported here.
            if (_groupsModel.SelectedNodeForGroups != null)
            {
                GroupingProxy prox = new GroupingProxy(_commManager);
                prox.ClearGroups(_groupsModel.SelectedNodeForGroups);
            }
        }

        /// <summary>
        /// Each public action below passes its handler to ShowWaitingForm; the handler's success or
        /// failure path later calls CloseWaitingForm.
        /// </summary>
        internal void QueryGroups(NetworkNode node)
        {
            ShowWaitingForm(() => QueryGroupsHandler(node));
        }

        internal void AddToNewGroup(GroupType type)
        {
            ShowWaitingForm(() => AddToNewGroupHandler(type));
        }

        internal void AddToGroup(NetworkNode device, NetworkNode group)
        {
            ShowWaitingForm(() => AddToGroupHandler(device, group));
        }

        internal void AddSelectedDeviceToGroup(NetworkNode group)
        {
            ShowWaitingForm(() => AddSelectedDeviceToGroupHandler(group));
        }

        internal void RemoveFromGroup(NetworkNode group)
        {
            // The selection is read here, before the waiting form opens, and the lambda captures
            // it, so a later change of selection does not change which device is removed.
            NetworkNode selectedNode = _groupsModel.NetworkModel.Network.SelectedNode;
            ShowWaitingForm(() => RemoveFromGroupHandler(selectedNode, group));
        }

        internal void RemoveFromGroup(NetworkNode group, NetworkNode node)
        {
            ShowWaitingForm(() => RemoveFromGroupHandler(node, group));
        }

        internal void MoveToGroup(NetworkNode node, NetworkNode originGroup, NetworkNode destinationGroup)
        {
            ShowWaitingForm(() => MoveToGroupHandler(node, originGroup, destinationGroup));
        }

        internal void RemoveSelectedGroup()
        {
            ShowWaitingForm(RemoveSelectedGroupHandler);
        }

        internal void ConfigureSelectedGroup(IEnumerable<NetworkNode> removeDevices, IEnumerable<NetworkNode> addDevices)
        {
            // The group being configured is the current selection.
            NetworkNode group = _groupsModel.NetworkModel.Network.SelectedNode;

            // Both sequences are copied into fresh lists that the chain consumes. These fields
            // must stay untouched until the chain ends, because every step reads them.
            _removeDevices = new List<NetworkNode>();
            _addDevices = new List<NetworkNode>();

            foreach (NetworkNode node in removeDevices)
            {
                _removeDevices.Add(node);
            }

            foreach (NetworkNode node in addDevices)
            {
                _addDevices.Add(node);
            }

            _group = group;

            // With nothing to add or remove, no waiting form is shown and no request is sent.
            if (_removeDevices.Count != 0 || _addDevices.Count != 0)
            {
                ShowWaitingForm(GroupConfigurationHandler);
            }
        }

        internal void ConfigureSelectedDevice()
        {
            NetworkNode node = _groupsModel.NetworkModel.Network.SelectedNode;
            // Only devices are configured here; when a group is selected the call does nothing.
            if (!_groupsModel.IsGroup(node))
            {
                using (DeviceGroupConfigurationForm configurationForm = new DeviceGroupConfigurationForm(node, _groupsModel.SelectedNodeForGroups))
                {
                    DialogResult result = configurationForm.ShowDialog();
                    // Cancelling the dialog sends nothing and leaves the queues and _device as
                    // they were.
                    if (result == DialogResult.OK)
                    {
                        _removeDeviceFromGroups = new List<NetworkNode>();
                        _addDeviceToGroups = new List<NetworkNode>();

                        foreach (NetworkNode groupNode in configurationForm.GroupsToRemoveFrom)
                        {
                            _removeDeviceFromGroups.Add(groupNode);
                        }

                        foreach (NetworkNode groupNode in configurationForm.GroupsToAddTo)
                        {
                            _addDeviceToGroups.Add(groupNode);
                        }

                        _device = node;

                        // Example: removing the device from G1 and adding it to G2 and G3 queues
                        // one removal and two additions. DeviceConfigurationHandler then sends
                        // three requests in turn: remove G1, add G2, add G3.
                        if (_removeDeviceFromGroups.Count != 0 || _addDeviceToGroups.Count != 0)
                        {
                            ShowWaitingForm(DeviceConfigurationHandler);
                        }
                    }
                }
            }
        }

        internal void Reveal()
        {
            NetworkNode node = _groupsModel.NetworkModel.Network.SelectedNode;
            RevealingProxy prox = new RevealingProxy(_commManager);
            // Unsupported nodes are ignored without a message; unlike the grouping actions, this
            // runs without a waiting form.
            if (prox.SupportsRevealing(node))
            {
                prox.Reveal(node);
            }
        }

        internal bool RevealingSupported(NetworkNode node)
        {
            RevealingProxy prox = new RevealingProxy(_commManager);
            return prox.SupportsRevealing(node);
        }

        internal virtual bool IsDraggable(TreeNode node)
        {
            // Any device node may be dragged; subclasses can narrow this.
            return node.Tag is DeviceNode;
        }

        internal bool AllowsDrop(TreeNode childNode, TreeNode targetNode)
        {
            DeviceNode childDevice = childNode.Tag as DeviceNode;
            NetworkNode destinationNode = targetNode.Tag as NetworkNode;
            DeviceNode destinationDevice = targetNode.Tag as DeviceNode;
            bool result = false;
            // A drop is allowed only when a device is dragged onto a network node that is not
            // itself a device and does not already list that device among its children. Example:
            // dragging device D onto group G whose Nodes hold D gives false; onto a group without
            // D gives true; onto another device gives false.
            if (destinationDevice == null && destinationNode != null && childDevice != null)
            {
                result = !destinationNode.Nodes.Contains(childDevice);
            }
            return result;
        }

        /// <summary>
        /// First step of moving a device from its current group into a newly created group. It runs
        /// on its own thread, started by AddToNewGroupHandler. The request is kept in fields
        /// because the second step runs later, in MoveToNewGroupRemoveDoneHandler.
        /// </summary>
        private void MoveToNewGroup(NetworkNode device, NetworkNode originGroup, GroupType type)
        {
            _device = device;
            _originGroup = originGroup;
            _type = type;

            GroupingProxy prox = new GroupingProxy(_commManager);
            // The handler is attached before the call so that a completion raised during the call
            // is still handled. It is detached again when the call reports that it could not
            // start, because no completion will then arrive. The same pattern is used for every
            // request below.
            prox.DeviceRemovedFromGroup += MoveToNewGroupRemoveDoneHandler;

            if (!prox.RemoveFromGroup(_device, _originGroup))
            {
                prox.DeviceRemovedFromGroup -= MoveToNewGroupRemoveDoneHandler;
                CloseWaitingForm();
                Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, GroupingStrings.FailedRemoveFromGroup), _mainForm);
            }
        }

        /// <summary>
        /// Completion of the removal step. On failure the chain stops with the removal message. On
        /// success the same proxy is asked to create a new group of _type under the node for groups
        /// and add _device to it.
        /// </summary>
        private void MoveToNewGroupRemoveDoneHandler(object sender, ResultEventArgs e)
        {
            if (sender is GroupingProxy prox)
            {
                prox.DeviceRemovedFromGroup -= MoveToNewGroupRemoveDoneHandler;
                if (!e.Result)
                {
                    CloseWaitingForm();
                    Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, GroupingStrings.FailedRemoveFromGroup), _mainForm);
                }
                else
                {
                    prox.DeviceAddedToGroup += MoveToNewGroupAddToNewGroupHandler;
                    if (!prox.AddToNewGroup(_groupsModel.SelectedNodeForGroups, _device, _type))
                    {
                        prox.DeviceAddedToGroup -= MoveToNewGroupAddToNewGroupHandler;
                        CloseWaitingForm();
                        Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, GroupingStrings.FailedAddToGroup), _mainForm);
                    }
                }
            }
        }

        /// <summary>
        /// Final step of the move to a new group; the waiting form is closed whether or not the
        /// addition succeeded.
        /// </summary>
        private void MoveToNewGroupAddToNewGroupHandler(object sender, ResultEventArgs e)
        {
            if (sender is GroupingProxy prox)
            {
                prox.DeviceAddedToGroup -= MoveToNewGroupAddToNewGroupHandler;
            }

            CloseWaitingForm();

            if (!e.Result)
            {
                Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, GroupingStrings.FailedAddToGroup), _mainForm);
            }
        }

        /// <summary>
        /// The single-step completion handlers below share one shape: detach from the proxy that
        /// raised the event so the handler runs once per request, close the waiting form, and show
        /// a message only when the result is false.
        /// </summary>
        private void ProxOnGroupsQueried(object sender, ResultEventArgs e)
        {
            if (sender is GroupingProxy prox)
            {
                prox.GroupsQueried -= ProxOnGroupsQueried;
            }

            CloseWaitingForm();

            if (!e.Result)
            {
                Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, GroupingStrings.FailedQuery), _mainForm);
            }
        }

        private void ProxOnDeviceAddedToGroup(object sender, ResultEventArgs e)
        {
            if (sender is GroupingProxy prox)
            {
                prox.DeviceAddedToGroup -= ProxOnDeviceAddedToGroup;
            }

            CloseWaitingForm();

            if (!e.Result)
            {
                Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, GroupingStrings.FailedAddToGroup), _mainForm);
            }
        }

        private void ProxOnDeviceRemovedFromGroup(object sender, ResultEventArgs e)
        {
            if (sender is GroupingProxy prox)
            {
                prox.DeviceRemovedFromGroup -= ProxOnDeviceRemovedFromGroup;
            }

            CloseWaitingForm();

            if (!e.Result)
            {
                Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, GroupingStrings.FailedRemoveFromGroup), _mainForm);
            }
        }

        private void ProxOnGroupRemoved(object sender, ResultEventArgs args)
        {
            if (sender is GroupingProxy prox)
            {
                prox.GroupRemoved -= ProxOnGroupRemoved;
            }

            CloseWaitingForm();

            if (!args.Result)
            {
                Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, GroupingStrings.FailedRemoveFromGroup), _mainForm);
            }
        }

        /// <summary>
        /// Queries only when the proxy allows it for this node. Otherwise the waiting form is
        /// closed at once and the query failure message is shown.
        /// </summary>
        private void QueryGroupsHandler(NetworkNode node)
        {
            GroupingProxy prox = new GroupingProxy(_commManager);

            if (prox.QueryGroupsAllowed(node))
            {
                prox.GroupsQueried += ProxOnGroupsQueried;
                prox.QueryGroups(node);
            }
            else
            {
                CloseWaitingForm();
                Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, GroupingStrings.FailedQuery), _mainForm);
            }
        }

        private void AddToNewGroupHandler(GroupType type)
        {
            // A device already in a group is moved out of it into the new group in two steps; a
            // device in no group is added to a new group directly.
            NetworkNode node = _groupsModel.NetworkModel.Network.SelectedNode;
            NetworkNode originGroup = _groupsModel.GetGroupForDevice(node);
            if (originGroup != null && _groupsModel.IsGroup(originGroup))
            {
                // The two-step move starts on a separate named thread, and this handler returns
                // without waiting for it.
                Thread thread = new Thread(() => MoveToNewGroup(node, originGroup, type))
                    {
                        Name = "MoveToNewNetworkThread"
                    };
                thread.Start();
            }
            else
            {
                GroupingProxy prox = new GroupingProxy(_commManager);
                prox.DeviceAddedToGroup += ProxOnDeviceAddedToGroup;

                if (!prox.AddToNewGroup(_groupsModel.SelectedNodeForGroups, node, type))
                {
                    prox.DeviceAddedToGroup -= ProxOnDeviceAddedToGroup;
                    CloseWaitingForm();
                    Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, GroupingStrings.FailedAddToGroup), _mainForm);
                }
            }
        }

        private void RemoveFromGroupHandler(NetworkNode device, NetworkNode group)
        {
            GroupingProxy prox = new GroupingProxy(_commManager);
            prox.DeviceRemovedFromGroup += ProxOnDeviceRemovedFromGroup;

            if (!prox.RemoveFromGroup(device, group))
            {
                prox.DeviceRemovedFromGroup -= ProxOnDeviceRemovedFromGroup;
                CloseWaitingForm();
                Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, GroupingStrings.FailedRemoveFromGroup), _mainForm);
            }
        }

        private void AddToGroupHandler(NetworkNode device, NetworkNode group)
        {
            GroupingProxy prox = new GroupingProxy(_commManager);
            prox.DeviceAddedToGroup += ProxOnDeviceAddedToGroup;

            if (!prox.AddToGroup(device, group))
            {
                prox.DeviceAddedToGroup -= ProxOnDeviceAddedToGroup;
                CloseWaitingForm();
                Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, GroupingStrings.FailedAddToGroup), _mainForm);
            }
        }

        /// <summary>
        /// Completion of a move is awaited on DeviceAddedToGroup, so ProxOnDeviceAddedToGroup is
        /// the handler that ends it.
        /// </summary>
        private void MoveToGroupHandler(NetworkNode node, NetworkNode originGroup, NetworkNode destinationGroup)
        {
            GroupingProxy prox = new GroupingProxy(_commManager);
            prox.DeviceAddedToGroup += ProxOnDeviceAddedToGroup;

            if (!prox.MoveToGroup(node, originGroup, destinationGroup))
            {
                prox.DeviceAddedToGroup -= ProxOnDeviceAddedToGroup;
                CloseWaitingForm();
                Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, GroupingStrings.FailedMoveToGroup), _mainForm);
            }
        }

        private void RemoveSelectedGroupHandler()
        {
            // The selected node is the group to delete; it is removed from under the node for
            // groups.
            NetworkNode node = _groupsModel.NetworkModel.Network.SelectedNode;

            GroupingProxy prox = new GroupingProxy(_commManager);
            prox.GroupRemoved += ProxOnGroupRemoved;

            if (!prox.RemoveGroup(_groupsModel.SelectedNodeForGroups, node))
            {
                prox.GroupRemoved -= ProxOnGroupRemoved;
                CloseWaitingForm();
                Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, GroupingStrings.FailedRemoveGroup), _mainForm);
            }
        }

        private void AddSelectedDeviceToGroupHandler(NetworkNode group)
        {
            NetworkNode device = _groupsModel.NetworkModel.Network.SelectedNode;

            // With copying allowed, the device is simply added and keeps its other groups.
            // Otherwise, a device already in a group is moved out of it, and one in no group is
            // added. Example: with copying off, device D in G1 added to G2 ends up only in G2.
            if (_groupsModel.CopyToGroupAllowed)
            {
                AddToGroupHandler(device, group);
            }
            else
            {
                NetworkNode originGroup = _groupsModel.GetGroupForDevice(device);
                if (originGroup != null && _groupsModel.IsGroup(originGroup))
                {
                    MoveToGroupHandler(device, originGroup, group);
                }
                else
                {
                    AddToGroupHandler(device, group);
                }
            }
        }

        /// <summary>
        /// Sends one request per call, taking the first queued addition, or the first queued
        /// removal once no additions remain. The event overload calls back here after each success
        /// until both queues are empty.
        /// </summary>
        private void GroupConfigurationHandler()
        {
            //Add devices first due to issues with Zigbee BMS
            if (_addDevices.Count != 0)
            {
                NetworkNode node = _addDevices.First();
                _addDevices.Remove(node);

                GroupingProxy prox = new GroupingProxy(_commManager);
                prox.DeviceAddedToGroup += GroupConfigurationHandler;

                // Same copy-versus-move rule as AddSelectedDeviceToGroupHandler: without copying,
                // a device already in some group is moved into _group rather than added.
                if (_groupsModel.CopyToGroupAllowed)
                {
                    if (!prox.AddToGroup(node, _group))
                    {
                        prox.DeviceAddedToGroup -= GroupConfigurationHandler;
                        CloseWaitingForm();
                        Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, GroupingStrings.FailedAddToGroup), _mainForm);
                    }
                }
                else
                {
                    NetworkNode originGroup = _groupsModel.GetGroupForDevice(node);
                    if (originGroup != null && _groupsModel.IsGroup(originGroup))
                    {
                        // A move also completes through DeviceAddedToGroup, the event attached
                        // above.
                        if (!prox.MoveToGroup(node, originGroup, _group))
                        {
                            prox.DeviceAddedToGroup -= GroupConfigurationHandler;
                            CloseWaitingForm();
                            Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, GroupingStrings.FailedMoveToGroup), _mainForm);
                        }
                    }
                    else
                    {
                        if (!prox.AddToGroup(node, _group))
                        {
                            prox.DeviceAddedToGroup -= GroupConfigurationHandler;
                            CloseWaitingForm();
                            Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, GroupingStrings.FailedAddToGroup), _mainForm);
                        }
                    }
                }
            }
            else if (_removeDevices.Count != 0)
            {
                NetworkNode node = _removeDevices.First();
                _removeDevices.Remove(node);

                GroupingProxy prox = new GroupingProxy(_commManager);
                prox.DeviceRemovedFromGroup += GroupConfigurationHandler;

                if (!prox.RemoveFromGroup(node, _group))
                {
                    prox.DeviceRemovedFromGroup -= GroupConfigurationHandler;
                    CloseWaitingForm();
                    Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, GroupingStrings.FailedRemoveFromGroup), _mainForm);
                }
            }
        }

        /// <summary>
        /// Shared completion for both addition and removal steps, so both events are detached,
        /// since the handler does not know which one was attached. Any failure ends the chain and
        /// leaves the remaining queued devices unprocessed. Example: additions [A, B] and removal
        /// [C] give add A, add B, remove C; both queues are then empty and the waiting form closes.
        /// </summary>
        private void GroupConfigurationHandler(object sender, ResultEventArgs e)
        {
            if (sender is GroupingProxy prox)
            {
                prox.DeviceAddedToGroup -= GroupConfigurationHandler;
                prox.DeviceRemovedFromGroup -= GroupConfigurationHandler;
            }
            if (!e.Result)
            {
                CloseWaitingForm();
                Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, GroupingStrings.FailedGroupConfiguration), _mainForm);
            }
            else
            {
                if (_addDevices.Count != 0 || _removeDevices.Count != 0)
                {
                    GroupConfigurationHandler();
                }
                else
                {
                    CloseWaitingForm();
                }
            }
        }

        /// <summary>
        /// Same one-request-per-call scheme as GroupConfigurationHandler, but removals are drained
        /// before additions, and _device is the member in every request.
        /// </summary>
        private void DeviceConfigurationHandler()
        {
            if (_removeDeviceFromGroups.Count != 0)
            {
                NetworkNode group = _removeDeviceFromGroups.First();
                _removeDeviceFromGroups.Remove(group);

                GroupingProxy prox = new GroupingProxy(_commManager);
                prox.DeviceRemovedFromGroup += DeviceConfigurationHandler;

                if (!prox.RemoveFromGroup(_device, group))
                {
                    prox.DeviceRemovedFromGroup -= DeviceConfigurationHandler;
                    CloseWaitingForm();
                    Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, GroupingStrings.FailedRemoveFromGroup), _mainForm);
                }
            }
            else if (_addDeviceToGroups.Count != 0)
            {
                NetworkNode group = _addDeviceToGroups.First();
                _addDeviceToGroups.Remove(group);

                GroupingProxy prox = new GroupingProxy(_commManager);
                prox.DeviceAddedToGroup += DeviceConfigurationHandler;

                if (!prox.AddToGroup(_device, group))
                {
                    prox.DeviceAddedToGroup -= DeviceConfigurationHandler;
                    CloseWaitingForm();
                    Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, GroupingStrings.FailedAddToGroup), _mainForm);
                }
            }
        }

        /// <summary>
        /// Continues with the next queued group after each success. The first failure closes the
        /// waiting form and reports the device configuration failure.
        /// </summary>
        private void DeviceConfigurationHandler(object sender, ResultEventArgs e)
        {
            if (sender is GroupingProxy prox)
            {
                prox.DeviceAddedToGroup -= DeviceConfigurationHandler;
                prox.DeviceRemovedFromGroup -= DeviceConfigurationHandler;
            }

            if (!e.Result)
            {
                CloseWaitingForm();
                Threading.ExecuteAction(() => ZentevikMessageBox.Show(_mainForm, GroupingStrings.FailedDeviceConfiguration), _mainForm);
            }
            else
            {
                if (_removeDeviceFromGroups.Count != 0 || _addDeviceToGroups.Count != 0)
                {
                    DeviceConfigurationHandler();
                }
                else
                {
                    CloseWaitingForm();
                }
            }
        }

        /// <summary>
        /// _waitingForm is assigned before ShowDialog so that handlers running while the dialog is
        /// open can reach it through CloseWaitingForm. The form is disposed once the dialog
        /// returns.
        /// </summary>
        private void ShowWaitingForm(Action actionHandler)
        {
            using (_waitingForm = new WaitingForm(actionHandler))
            {
                _waitingForm.ShowDialog(_mainForm);
            }
        }

        /// <summary>
        /// Called by each path that ends an operation, on success or on failure.
        /// </summary>
        private void CloseWaitingForm()
        {
            _waitingForm.Stop();
        }
    }
}
