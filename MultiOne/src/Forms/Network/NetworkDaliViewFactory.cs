/*
 * Builds the DALI pieces of the network tree view: discover and commission buttons, a root node, a
 * virtual-device branch, a branch of user-defined groups, and a context menu for each kind of
 * node. Buttons and menu items forward to NetworkDaliController through small handlers. Group
 * actions carry the group name in the menu item's Name or Text so the handler can pass it on. Each
 * tree node keeps its model object in Tag, and a menu is picked by testing for a DeviceNode first
 * and matching resource text second. BuildTreeUserDefinedGroups also reads and clears one-shot
 * flags on each group to restore expansion and selection after a rebuild.
 */
using System;
using System.Windows.Forms;

using NetworkLayout;

using LordeMex;

namespace MultiOne.Forms.Network
{
    /// <summary>
    /// This class creates the DALI network view
    /// </summary>
    internal class NetworkDaliViewFactory : INetworkViewFactory
    {
        /// <summary>
        /// Typed as the DALI subclass because commissioning, addressing, reveal and the group
        /// operations are called on it.
        /// </summary>
        private readonly NetworkDaliController _controller;
        private readonly NetworkViewModel _viewModel;

        internal NetworkDaliViewFactory(NetworkController controller, NetworkViewModel model)
        {
            // A null controller and a controller of another network type both cast to null, and
            // either is rejected with ArgumentException.
            _controller = controller as NetworkDaliController;
            if (_controller == null)
            {
                throw new ArgumentException(DaliNetworkResources.ShouldBeDaliControllerText);
            }

            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            _viewModel = model;
        }

        /// <summary>
        /// This provides a control that contains all the buttons for this presentation method
        /// </summary>
        /// <returns></returns>
        public Panel GetButtonPanel()
        {
            // Two equal 50 percent columns place Discover and Commission side by side in one
            // auto-sized row.
            TableLayoutPanel panel = new TableLayoutPanel();
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            ZentevikButton button1 = new ZentevikButton();
            button1.Text = DaliNetworkResources.DiscoverButtonText;
            button1.Name = "discoverButton";
            button1.Click += Discover;
            panel.Controls.Add(button1, 0, 0);
            button1.Dock = DockStyle.Fill;

            ZentevikButton button2 = new ZentevikButton();
            button2.Text = DaliNetworkResources.CommissionText;
            button2.Name = "commissioningButton";
            button2.Click += Commission;
            panel.Controls.Add(button2, 1, 0);
            button2.Dock = DockStyle.Fill;

            panel.Margin = new Padding(0);

            return panel;
        }

        public TreeNode GetDefaultRootNode()
        {
            TreeNode rootNode = new TreeNode(DaliNetworkResources.RootNodeText);
            rootNode.Tag = _viewModel.Network.Root;
            // GetContextMenu recognises the root by RootNodeText, so the root menu with Identify,
            // Discover, Commission and Add virtual device is attached here.
            rootNode.ContextMenuStrip = GetContextMenu(rootNode);

            return rootNode;
        }

        public void BuildTreeVirtualDevices(TreeNode rootNode)
        {
            TreeNode virtualDevices = new TreeNode(DaliNetworkResources.VirtualRootText);
            // Tagged with the network root rather than a device, so this branch gets the add menu,
            // while each child tagged with its DeviceNode gets the remove menu.
            virtualDevices.Tag = _viewModel.Network.Root;
            virtualDevices.ContextMenuStrip = GetVirtualDevicesContextMenu(virtualDevices);

            foreach (DeviceNode device in _viewModel.VirtualDevices)
            {
                TreeNode deviceNode = new TreeNode(device.ToString());
                deviceNode.Tag = device;
                virtualDevices.Nodes.Add(deviceNode);
                deviceNode.ContextMenuStrip = GetVirtualDevicesContextMenu(deviceNode);
            }

            // An empty virtual-device list leaves the root without this branch.
            if (virtualDevices.Nodes.Count > 0)
            {
                rootNode.Nodes.Add(virtualDevices);
            }
        }

        public TreeNode BuildTreeUserDefinedGroups(TreeNode rootNode)
        {
            // This stays null unless a group has SelectNode set. If several groups have it, the
            // loop overwrites the value, so the node of the last such group is returned.
            TreeNode selectNode = null;
            // Unlike the virtual branch, this groups branch is added to the root even when there
            // are no groups, which keeps its add-group menu reachable.
            TreeNode userdefinedgroup = new TreeNode(DaliNetworkResources.UserGroupsText);
            userdefinedgroup.Tag = _viewModel.Network.Root;
            userdefinedgroup.ContextMenuStrip = GetUserDefinedGroupContextMenu(userdefinedgroup);
            foreach (UserDefinedGroup cg in _viewModel.UserDefinedGroups.Values)
            {
                TreeNode cgNode = new TreeNode(cg.GroupName);
                cgNode.Tag = cg;
                cgNode.ContextMenuStrip = GetUserDefinedGroupContextMenu(cgNode);
                // RenamedNode and ExpandedWhileRename are one-shot flags. They are cleared as soon
                // as the expansion is restored, so the next rebuild does not expand the node
                // again.
                if (cg.RenamedNode)
                {
                    userdefinedgroup.Expand();
                    cg.RenamedNode = false;
                    if (cg.ExpandedWhileRename)
                    {
                        cgNode.Expand();
                        cg.ExpandedWhileRename = false;
                    }
                }

                // SelectNode is cleared in the same way, so a group is handed back for selection
                // only on the first rebuild after the flag is set.
                if (cg.SelectNode)
                {
                    userdefinedgroup.Expand();
                    cg.SelectNode = false;
                    selectNode = cgNode;
                }

                foreach (DeviceNode device in cg.Devices)
                {
                    TreeNode deviceNode = new TreeNode(device.ToString());
                    deviceNode.Tag = device;
                    cgNode.Nodes.Add(deviceNode);
                    // The menu is built only after the device node has been added under its group
                    // node, because GetUserDefinedGroupContextMenu reads the parent's text as the
                    // group name. Before the Add the parent is null, and no menu would be
                    // attached.
                    deviceNode.ContextMenuStrip = GetUserDefinedGroupContextMenu(deviceNode);
                }

                userdefinedgroup.Nodes.Add(cgNode);
            }

            rootNode.Nodes.Add(userdefinedgroup);
            return selectNode;
        }

        public ContextMenuStrip GetContextMenu(TreeNode treeNode)
        {
            // The device test comes first, so the device menu wins over the text match; nodes that
            // are neither a device nor the root get null.
            NetworkNode node = treeNode.Tag as NetworkNode;
            DeviceNode dev = node as DeviceNode;
            if (dev != null)
            {
                return GetDeviceContextMenu(dev);
            }

            if (treeNode.Text == DaliNetworkResources.RootNodeText)
            {
                return GetRootContextMenu();
            }

            return null;
        }

        /// <summary>
        /// This returns an empty context menu for DALI devices.
        /// </summary>
        /// <returns></returns>
        public ContextMenuStrip GetNetworkViewControlContextMenuStrip()
        {
            return new ContextMenuStrip();
        }

        private ContextMenuStrip GetVirtualDevicesContextMenu(TreeNode treeNode)
        {
            NetworkNode node = treeNode.Tag as NetworkNode;
            DeviceNode dev = node as DeviceNode;
            ContextMenuStrip menu = new ContextMenuStrip();
            if (dev != null)
            {
                menu.Items.Add(DaliNetworkResources.RemoveText, null, RemoveVirtualDevice);
            }
            else
            {
                menu.Items.Add(DaliNetworkResources.AddVirtualDeviceText, null, AddVirtualDevice);
            }

            return menu;
        }

        /// <summary>
        /// For a device, the group name is taken from the parent node's text; a device under group
        /// "Kitchen" gets a remove item named "Kitchen". The groups branch is recognised by its
        /// text, and any other node is treated as a group named by its own text.
        /// </summary>
        private ContextMenuStrip GetUserDefinedGroupContextMenu(TreeNode treeNode)
        {
            NetworkNode node = treeNode.Tag as NetworkNode;
            DeviceNode dev = node as DeviceNode;
            if (dev != null)
            {
                TreeNode parent = treeNode.Parent;
                if (parent == null)
                {
                    return null;
                }

                return GetUserDefinedGroupDeviceMenu(parent.Text);
            }

            if (treeNode.Text == DaliNetworkResources.UserGroupsText)
            {
                return GetUserDefinedGroupsRootMenu();
            }

            return GetUserDefinedGroupMenu(treeNode.Text);
        }

        private ContextMenuStrip GetDeviceContextMenu(DeviceNode dev)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add(GroupingStrings.IdentifyText, null, Reveal);
            // A device in the Commission state gets only Identify and Reset address. Grouping and
            // Set address are offered once its state is anything else.
            if (dev.State != NetworkState.Commission)
            {
                ToolStripMenuItem addtoUserDefineGroup = new ToolStripMenuItem(DaliNetworkResources.AddToCustomGroupText);
                ToolStripMenuItem createnew = new ToolStripMenuItem(DaliNetworkResources.AddCustomGroupText, null, ToNewUserDefinedGroup);
                // A broadcast address cannot be grouped: the create-new item here and each
                // existing-group item below are disabled for it.
                if (dev.Address.IsBroadcastAddress)
                {
                    createnew.Enabled = false;
                }

                addtoUserDefineGroup.DropDownItems.Add(createnew);
                ////add existing user defined groups
                if (_viewModel.UserDefinedGroups.Count > 0)
                {
                    addtoUserDefineGroup.DropDownItems.Add(new ToolStripSeparator());
                    foreach (UserDefinedGroup group in _viewModel.UserDefinedGroups.Values)
                    {
                        // The item text is the group name, which ToUserDefinedGroup reads back as
                        // the target group.
                        ToolStripMenuItem oldToolStripMenuItem = new ToolStripMenuItem(group.GroupName, null, ToUserDefinedGroup);
                        // A group that already contains this device is also disabled, so the
                        // device is never offered a group it is already in.
                        if (group.Devices.Contains(dev) || dev.Address.IsBroadcastAddress)
                        {
                            oldToolStripMenuItem.Enabled = false;
                        }

                        addtoUserDefineGroup.DropDownItems.Add(oldToolStripMenuItem);
                    }
                }

                menu.Items.Add(addtoUserDefineGroup);
                menu.Items.Add(new ToolStripSeparator());
                menu.Items.Add(DaliNetworkResources.SetAddressText, null, SetShortAddress);
            }

            menu.Items.Add(DaliNetworkResources.ResetAddressText, null, ResetShortAddress);
            return menu;
        }

        private ContextMenuStrip GetRootContextMenu()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add(GroupingStrings.IdentifyText, null, Reveal);
            menu.Items.Add(DaliNetworkResources.DiscoverText, null, Discover);
            menu.Items.Add(DaliNetworkResources.CommissionText, null, Commission);
            menu.Items.Add(DaliNetworkResources.AddVirtualDeviceText, null, AddVirtualDevice);
            return menu;
        }

        private ContextMenuStrip GetUserDefinedGroupsRootMenu()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add(DaliNetworkResources.AddCustomGroupText, null, AddUserDefinedroup);
            return menu;
        }

        private ContextMenuStrip GetUserDefinedGroupMenu(string groupName)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            // Both items carry the group name in Name, so the click handlers know which group to
            // act on without looking at the tree.
            ToolStripMenuItem removeUserDefinedItem = new ToolStripMenuItem(DaliNetworkResources.RemoveText);
            removeUserDefinedItem.Name = groupName;
            removeUserDefinedItem.Click += RemoveUserDefinedGroup;
            menu.Items.Add(removeUserDefinedItem);
            ToolStripMenuItem renameItem = new ToolStripMenuItem(DaliNetworkResources.RenameText);
            renameItem.Name = groupName;
            renameItem.Click += RenameUserDefinedGroup;
            menu.Items.Add(renameItem);

            return menu;
        }

        private void RenameUserDefinedGroup(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item != null)
            {
                _controller.RenameUserDefinedGroup();
                _controller.IsTextChangeAllowed = false;
            }
        }

        /// <summary>
        /// Only the group name travels with the item; the handler passes just that name to
        /// RemoveFromUserDefinedGroup.
        /// </summary>
        private ContextMenuStrip GetUserDefinedGroupDeviceMenu(string groupName)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            ToolStripMenuItem removeUserDefinedItem = new ToolStripMenuItem(DaliNetworkResources.RemoveText);
            removeUserDefinedItem.Name = groupName;
            removeUserDefinedItem.Click += RemoveUserDefinedGroupDevice;
            menu.Items.Add(removeUserDefinedItem);
            return menu;
        }

        private void RemoveVirtualDevice(object sender, EventArgs e)
        {
            _controller.RemoveVirtualDevice();
        }

        private void AddVirtualDevice(object sender, EventArgs e)
        {
            _controller.AddVirtualDevice();
        }

        private void AddUserDefinedroup(object sender, EventArgs e)
        {
            _controller.AddNewUserDefinedGroup();
        }

        private void RemoveUserDefinedGroup(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item != null)
            {
                _controller.RemoveUserDefinedGroup(item.Name);
            }
        }

        private void RemoveUserDefinedGroupDevice(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item != null)
            {
                _controller.RemoveFromUserDefinedGroup(item.Name);
            }
        }

        private void Commission(object sender, EventArgs e)
        {
            _controller.Commission();
        }

        private void Discover(object sender, EventArgs e)
        {
            _controller.Discover();
        }

        private void ToNewUserDefinedGroup(object sender, EventArgs e)
        {
            _controller.AddToNewUserDefinedGroup();
        }

        private void ToUserDefinedGroup(object sender, EventArgs e)
        {
            // A direct cast, because this handler is attached only to the ToolStripMenuItem
            // entries built in GetDeviceContextMenu, whose Text is the group name.
            ToolStripMenuItem memberItem = (ToolStripMenuItem)sender;

            string selectedGroupName = memberItem.Text;
            _controller.AddToUserDefinedGroup(selectedGroupName);
        }

        private void SetShortAddress(object sender, EventArgs e)
        {
            _controller.SetShortAddress();
        }

        private void ResetShortAddress(object sender, EventArgs e)
        {
            _controller.ResetShortAddress();
        }

        private void Reveal(object sender, EventArgs e)
        {
            _controller.Reveal();
        }
    }
}
