/*
 * Supplies the DALI-specific labels, tree header nodes and context menus that the shared
 * group-tree builder in GroupsViewFactory asks for while it turns the selected network into a
 * tree. The menu for a grouped device starts as the ungrouped-device menu, then disables some Add
 * to entries and gains a Remove item. Device-level items are disabled when the device's address
 * equals the DALI broadcast address. Menu clicks go to the base class handlers, which call
 * GroupsController.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MultiOne.Forms.Device_Settings;
using NetworkLayout;

namespace MultiOne.Forms.Network
{
    internal class GroupsDaliViewFactory : GroupsViewFactory
    {
        internal GroupsDaliViewFactory(GroupsController controller, GroupsViewModel model)
            : base(controller, model)
        {
        }

        public override string GetGroupString()
        {
            return DaliNetworkResources.GroupText;
        }

        public override string GetGroupPluralString()
        {
            return DaliNetworkResources.GroupsPluralText;
        }

        /// <summary>
        /// Builds Identify, an optional Add to submenu and Configure, in that order. The submenu
        /// holds one item for each group of the network selected for grouping, and each item is
        /// tagged with its group so MoveToMenuClicked knows the target. With no groups the submenu
        /// is disposed instead of added, so a later lookup by name gets null.
        /// </summary>
        public override ContextMenuStrip GetUngroupedDeviceMenu(NetworkNode networkNode)
        {
            var daliAddress = networkNode.Address;
            var menu = new ContextMenuStrip();

            ToolStripItem identifyItem = new ToolStripMenuItem(GroupingStrings.IdentifyText, null, Identify) { Enabled = !daliAddress.Equals(DaliAddress.BroadCastAddress) };
            // Configure needs at least one group on the selected network and a non-broadcast
            // address. The address test runs only when the group test passed, so a false result
            // from either one leaves the item disabled.
            ToolStripItem configureITem = new ToolStripMenuItem(GroupingStrings.ContextMenuConfigureText, null, ConfigureDeviceMenuClick) { Enabled = ViewModel.SelectedNodeForGroups.Groups.Any() };
            if (configureITem.Enabled)
            {
                configureITem.Enabled = !daliAddress.Equals(DaliAddress.BroadCastAddress);
            }

            // The Name is set so GetDeviceContextMenu can find this submenu through
            // Items[GroupingStrings.AddToText].
            var movToGroups = new ToolStripMenuItem(GroupingStrings.AddToText) { Name = GroupingStrings.AddToText, Enabled = !daliAddress.Equals(DaliAddress.BroadCastAddress) };
            foreach (var group in ViewModel.SelectedNodeForGroups.Groups)
            {
                var groupItem = new ToolStripMenuItem(@group.ToString()) { Tag = group };
                groupItem.Click += MoveToMenuClicked;
                movToGroups.DropDownItems.Add(groupItem);
            }

            menu.Items.Add(identifyItem);
            if (movToGroups.DropDownItems.Count > 0)
            {
                menu.Items.Add(movToGroups);
            }
            else
            {
                movToGroups.Dispose();
            }

            menu.Items.Add(configureITem);

            return menu;
        }

        /// <summary>
        /// Used for a device shown under a group. It takes the ungrouped-device menu, greys out the
        /// Add to entries for groups that already hold the device, and appends Remove tagged with
        /// the group the device is listed under. For example, a device that is in groups 1 and 3
        /// sees only those two entries disabled.
        /// </summary>
        public override ContextMenuStrip GetDeviceContextMenu(NetworkNode device, NetworkNode group)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }

            if (group == null)
            {
                throw new ArgumentNullException("group");
            }

            var contextMenu = GetUngroupedDeviceMenu(device);

            try
            {
                NetworkAddress address = device.Address;
                //disable groups in dropdownmenu that already contain the device
                var addToMenu = contextMenu.Items[GroupingStrings.AddToText] as ToolStripMenuItem;
                if (addToMenu != null)
                {
                    foreach (ToolStripItem item in addToMenu.DropDownItems)
                    {
                        var groupItem = item.Tag as NetworkNode;
                        if (groupItem != null && groupItem.Nodes.Contains(device))
                        {
                            item.Enabled = false;
                        }
                    }
                }

                ToolStripItem removeItem = new ToolStripMenuItem(GroupingStrings.RemoveText);
                removeItem.Click += RemoveDeviceMenuClick;
                removeItem.Tag = group;
                removeItem.Enabled = !address.Equals(DaliAddress.BroadCastAddress);
                contextMenu.Items.Add(removeItem);

                return contextMenu;
            }
            catch
            {
                // If anything fails after the strip was built, the strip is disposed before the
                // exception is rethrown, so the caller never receives a half-built menu.
                contextMenu.Dispose();
                throw;
            }
        }

        protected override string GetQueryButtonText()
        {
            return DaliNetworkResources.QueryGroupsText;
        }

        /// <summary>
        /// Both header nodes are tagged with the network root. GroupsUserControl treats a move
        /// dropped onto a node tagged with the root as removal from the former group.
        /// </summary>
        protected override TreeNode GetNoGroupsNode()
        {
            var noGroupsNode = new TreeNode(DaliNetworkResources.NoGroupsText);
            noGroupsNode.Tag = ViewModel.NetworkModel.Network.Root;
            return noGroupsNode;
        }

        /// <summary>
        /// This header sits above the ungrouped devices, and GroupsViewFactory fills it with the
        /// devices that no group contains.
        /// </summary>
        protected override TreeNode GetUngroupedNode()
        {
            var ungroupedNode = new TreeNode(DaliNetworkResources.UngroupedText);
            ungroupedNode.Tag = ViewModel.NetworkModel.Network.Root;
            return ungroupedNode;
        }

        /// <summary>
        /// Identify and Configure act on the network's currently selected node, not on the group
        /// argument. Clear group is enabled only while the group has member nodes.
        /// </summary>
        protected override ContextMenuStrip GetGroupContextMenu(NetworkNode group)
        {
            var menu = new ContextMenuStrip();
            ToolStripItem identifyItem = new ToolStripMenuItem(GroupingStrings.IdentifyText, null, Identify);
            ToolStripItem configureItem = new ToolStripMenuItem(DaliNetworkResources.ContextMenuConfigureText, null, ConfigureMenuClick);
            ToolStripItem removeItem = new ToolStripMenuItem(DaliNetworkResources.ClearGroupText, null, RemoveGroupClick) { Enabled = group.HasNodes };

            menu.Items.Add(identifyItem);
            menu.Items.Add(configureItem);
            menu.Items.Add(removeItem);

            return menu;
        }

        /// <summary>
        /// Same flow as the base handler, but it opens the DALI group configuration dialog. Nothing
        /// happens unless the selected network node is a group, and only an OK result passes the
        /// dialog's removal and addition lists to the controller.
        /// </summary>
        protected override void ConfigureMenuClick(object sender, EventArgs e)
        {
            NetworkNode selectedNode = ViewModel.NetworkModel.Network.SelectedNode;
            if (ViewModel.IsGroup(selectedNode))
            {
                using (GroupConfigurationDaliForm form = new GroupConfigurationDaliForm(selectedNode, ViewModel))
                {
                    DialogResult result = form.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        Controller.ConfigureSelectedGroup(form.DevicesToRemove, form.DevicesToAdd);
                    }
                }
            }
        }
    }
}
