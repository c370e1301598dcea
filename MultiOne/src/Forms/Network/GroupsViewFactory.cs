/*
 * Turns the network selected for grouping into a WinForms tree and builds the button panel and
 * context menus that go with it, leaving labels, header nodes and device menus to subclasses.
 * BuildTreeGroups first copies every device of the network into _ungroupedNodes. It then walks the
 * group hierarchy, dropping from that list each device it places under a group, and only then
 * builds the ungrouped header from what remains. The menu and button handlers forward the user's
 * choice to GroupsController.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MultiOne.Forms.Device_Settings;
using NetworkLayout;
using LordeMex;
using System.Collections.Generic;

namespace MultiOne.Forms.Network
{
    internal abstract class GroupsViewFactory : IGroupsViewFactory
    {
        private readonly GroupsController _controller;
        private readonly GroupsViewModel _viewModel;

        /// <summary>
        /// Scratch list refilled on each BuildTreeGroups call. After the group walk it holds only
        /// devices that no group contains.
        /// </summary>
        private readonly List<NetworkNode> _ungroupedNodes = new List<NetworkNode>();

        internal GroupsViewFactory(GroupsController controller, GroupsViewModel model)
        {
            _controller = controller;
            _viewModel = model;
        }

        protected GroupsController Controller
        {
            get { return _controller; }
        }

        protected GroupsViewModel ViewModel
        {
            get { return _viewModel; }
        }

        /// <summary>
        /// Returns a holder node whose children the caller copies into its tree. If the selected
        /// network has nodes, the children are the Ungrouped header first and then the top-level
        /// group nodes. Otherwise there is a single scan hint tagged with the network root.
        /// BuildGroupsTree must run before BuildUngroupedDevicesNode, because it is what removes
        /// grouped devices from _ungroupedNodes.
        /// </summary>
        public TreeNode BuildTreeGroups()
        {
            //this node will be returned
            var networkTree = new TreeNode("Grouping");

            if (_viewModel.SelectedNodeForGroups != null && _viewModel.SelectedNodeForGroups.HasNodes)
            {
                StoreAllDevices();

                TreeNode groupTree = BuildGroupsTree();

                //the ungrouped devices get placed at the top
                TreeNode ungroupedDevicesNode = BuildUngroupedDevicesNode();

                networkTree.Nodes.Add(ungroupedDevicesNode);

                foreach (TreeNode node in groupTree.Nodes)
                {
                    networkTree.Nodes.Add(node);
                }
            }
            else
            {
                var scanNetwork = new TreeNode(GroupingStrings.ScanNetwork) { Tag = _viewModel.NetworkModel.Network.Root };
                networkTree.Nodes.Add(scanNetwork);
            }
            return networkTree;
        }

        public abstract string GetGroupString();
        public abstract string GetGroupPluralString();

        /// <summary>
        /// Two 50% columns and one auto-sized row, with the query button in the first cell. The
        /// panel starts disabled, and GroupsUserControl enables it only while a network is selected
        /// for grouping.
        /// </summary>
        public Panel BuildButtonPanel()
        {
            var buttonpanel = new TableLayoutPanel();
            buttonpanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            buttonpanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));

            buttonpanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            var queryButton = new ZentevikButton
            {
                Text = GetQueryButtonText(),
                Name = "queryGroupsButton"
            };
            queryButton.Click += QueryGroups;
            buttonpanel.Controls.Add(queryButton, 0, 0);
            queryButton.Dock = DockStyle.Fill;

            buttonpanel.Margin = new Padding(0);
            buttonpanel.Enabled = false;
            return buttonpanel;
        }

        /// <summary>
        /// This and the next two virtual members throw NotSupportedException, so a subclass must
        /// override whichever ones BuildTreeGroups and BuildButtonPanel call.
        /// </summary>
        protected virtual string GetQueryButtonText()
        {
            throw new NotSupportedException();
        }

        protected virtual TreeNode GetUngroupedNode()
        {
            throw new NotSupportedException();
        }

        protected virtual TreeNode GetNoGroupsNode()
        {
            throw new NotSupportedException();
        }

        protected void Identify(object sender, EventArgs e)
        {
            _controller.Reveal();
        }

        protected void ConfigureDeviceMenuClick(object sender, EventArgs e)
        {
            _controller.ConfigureSelectedDevice();
        }

        /// <summary>
        /// Called by context menu click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void MoveToMenuClicked(object sender, EventArgs e)
        {
            ToolStripItem item;
            // The target group travels in the item's Tag, set when the menu was built; clicks from
            // anything other than a ToolStripItem are ignored.
            if ((item = sender as ToolStripItem) != null)
            {
                var group = item.Tag as NetworkNode;
                _controller.AddSelectedDeviceToGroup(group);
            }
        }

        protected void RemoveDeviceMenuClick(object sender, EventArgs e)
        {
            ToolStripItem item;
            // The Tag holds the group the device is listed under in the tree, so the removal is
            // from that group.
            if ((item = sender as ToolStripItem) != null)
            {
                var group = item.Tag as NetworkNode;
                _controller.RemoveFromGroup(group);
            }

        }
        public abstract ContextMenuStrip GetUngroupedDeviceMenu(NetworkNode networkNode);

        public abstract ContextMenuStrip GetDeviceContextMenu(NetworkNode device, NetworkNode group);

        /// <summary>
        /// Returning null leaves group nodes without a context menu unless a subclass overrides
        /// this.
        /// </summary>
        protected virtual ContextMenuStrip GetGroupContextMenu(NetworkNode group)
        {
            return null;
        }

        protected virtual void ConfigureMenuClick(object sender, EventArgs e)
        {
            // Works on the network's selected node rather than on the clicked item, and does
            // nothing unless that node is a group. Only an OK result sends the dialog's removal
            // and addition lists to the controller.
            NetworkNode selectedNode = _viewModel.NetworkModel.Network.SelectedNode;
            if (_viewModel.IsGroup(selectedNode))
            {
                using (GroupConfigurationForm form = new GroupConfigurationForm(selectedNode, _viewModel))
                {
                    DialogResult result = form.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        _controller.ConfigureSelectedGroup(form.DevicesToRemove, form.DevicesToAdd);
                    }
                }
            }
        }

        protected void RemoveGroupClick(object sender, EventArgs e)
        {
            _controller.RemoveSelectedGroup();
        }

        private void StoreAllDevices()
        {
            // Seeds the ungrouped list with every direct child of the selected network;
            // AddNodesRecursive later removes the grouped ones.
            _ungroupedNodes.Clear();

            _ungroupedNodes.AddRange(_viewModel.SelectedNodeForGroups.Nodes);
        }

        /// <summary>
        /// Converts programatic groups to a tree
        /// </summary>
        /// <returns></returns>
        private TreeNode BuildGroupsTree()
        {
            TreeNode groups;
            // With groups, the root is labelled with the plural group text and tagged with the
            // selected network, though only its children reach the view. Without groups, a holder
            // gets the subclass's no-groups node.
            if (_viewModel.SelectedNodeForGroups.HasGroups)
            {
                //build group tree
                groups = AddNodesRecursive(GetGroupPluralString(), _viewModel.SelectedNodeForGroups, _viewModel.SelectedNodeForGroups.Groups);
            }
            else
            {
                groups = new TreeNode("Grouping");
                groups.Nodes.Add(GetNoGroupsNode());
            }
            return groups;
        }

        /// <summary>
        /// Build a node for the ungrouped devices.
        /// </summary>
        /// <returns></returns>
        private TreeNode BuildUngroupedDevicesNode()
        {
            // Each remaining device gets a tree node tagged with it and the subclass's
            // ungrouped-device menu. Example: for a network with devices A, B and C where one
            // group holds A, B and C are listed here.
            TreeNode ungroupedDevicesNode = GetUngroupedNode();

            foreach (var node in _ungroupedNodes)
            {
                var nodeToAdd = new TreeNode(node.ToString()) { Tag = node };
                ungroupedDevicesNode.Nodes.Add(nodeToAdd);
                nodeToAdd.ContextMenuStrip = GetUngroupedDeviceMenu(node);
            }
            return ungroupedDevicesNode;
        }

        /// <summary>
        /// Recursive function to make the trees per group.
        /// The nodes are added based on the network layout coming from the network controler. 
        ///
        /// Nothing in this method is for sure about the devices.
        ///
        /// </summary>
        private TreeNode AddNodesRecursive(string nodeName, NetworkNode node, IEnumerable<NetworkNode> treeNodes)
        {
            // Tags the new node with the network node, then recurses through each child's own
            // Nodes. Groups get the group menu. Anything else gets the device menu, with the
            // enclosing node's Tag as its group, which at the top level is the selected network
            // itself. Every visited node is removed from _ungroupedNodes, so a device in any group
            // at any depth is not listed as ungrouped.
            var newTreeNode = new TreeNode(nodeName) { Tag = node };

            foreach (NetworkNode treeNode in treeNodes)
            {
                TreeNode nodeToAdd = AddNodesRecursive(treeNode.ToString(), treeNode, treeNode.Nodes);

                //if node is a group we want to show a different context menu
                if (_viewModel.IsGroup(treeNode))
                {
                    nodeToAdd.ContextMenuStrip = GetGroupContextMenu(treeNode);
                }
                else
                {
                    nodeToAdd.ContextMenuStrip = GetDeviceContextMenu(nodeToAdd.Tag as NetworkNode, newTreeNode.Tag as NetworkNode);
                }

                newTreeNode.Nodes.Add(nodeToAdd);

                if (_ungroupedNodes.Contains(treeNode))
                {
                    _ungroupedNodes.Remove(treeNode);
                }
            }

            return newTreeNode;
        }

        private void QueryGroups(object sender, EventArgs e)
        {
            // The network queried is whichever one is selected for grouping at click time.
            _controller.QueryGroups(_viewModel.SelectedNodeForGroups);
        }
    }
}
