/*
 * Supplies the Zigbee texts, placeholder tree nodes and right-click menus for the groups view,
 * using the base factory's ViewModel and Controller. Menus list the groups of
 * ViewModel.SelectedNodeForGroups, and each group entry carries its group node in Tag so the
 * shared click handlers know the target. GetDeviceContextMenu starts from GetUngroupedDeviceMenu,
 * finds the "add to" submenu by the Name given to it there, disables the group the device already
 * belongs to and appends a remove entry.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CommLayerInterface;
using NetworkLayout;

namespace MultiOne.Forms.Network
{
    internal class GroupsZigbeeViewFactory : GroupsViewFactory
    {
        internal GroupsZigbeeViewFactory(GroupsController controller, GroupsViewModel model)
            : base(controller, model)
        {
        }

        public override string GetGroupString()
        {
            return ZigbeeNetworkResources.GroupText;
        }

        public override string GetGroupPluralString()
        {
            return ZigbeeNetworkResources.GroupPluralText;
        }

        public override ContextMenuStrip GetUngroupedDeviceMenu(NetworkNode networkNode)
        {
            ContextMenuStrip contextMenu = new ContextMenuStrip();

            // Add the items to the context menu.
            // Add menu for identify.
            ToolStripItem identifyMenu = new ToolStripMenuItem(GroupingStrings.IdentifyText, null, Identify);

            // Add menu for add to.
            ToolStripMenuItem addToMenu = new ToolStripMenuItem(GroupingStrings.AddToText);
            // The Name is set so GetDeviceContextMenu can find this submenu through the Items
            // string indexer; the two must use the same text or grouped devices get no disabled
            // entries.
            addToMenu.Name = GroupingStrings.AddToText;
            addToMenu.DropDownItems.Add(ZigbeeNetworkResources.NewOcZoneText, null, AddToNewOccupancyZoneClick);
            // The separator goes in once, just before the first group, so with no groups the
            // submenu holds only the new-zone entry; two groups give new-zone, separator, group A,
            // group B.
            bool addedSeparator = false;
            foreach (NetworkNode zone in ViewModel.SelectedNodeForGroups.Groups)
            {
                if (!addedSeparator)
                {
                    ToolStripSeparator groupSeparator = new ToolStripSeparator();
                    addToMenu.DropDownItems.Add(groupSeparator);
                    addedSeparator = true;
                }
                ToolStripMenuItem menuItem = new ToolStripMenuItem(zone.ToString());
                menuItem.Tag = zone; //Used in event handler, Casting not needed
                menuItem.Click += MoveToMenuClicked;
                addToMenu.DropDownItems.Add(menuItem);
            }
            
            // Add menu for configure.
            ToolStripMenuItem configureMenu = new ToolStripMenuItem(GroupingStrings.ContextMenuConfigureText, null, ConfigureDeviceMenuClick);
            // Configure is enabled only when the selected node has at least one group.
            configureMenu.Enabled = (ViewModel.SelectedNodeForGroups.Groups.Any());
            
            contextMenu.Items.Add(identifyMenu);
            contextMenu.Items.Add(addToMenu);
            contextMenu.Items.Add(configureMenu);

            return contextMenu;
        }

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

            // If any later step throws, the menu is disposed before rethrowing; on success the
            // caller owns the returned menu.
            var contextMenu = GetUngroupedDeviceMenu(device);
            try
            {
                var addToMenu = contextMenu.Items[GroupingStrings.AddToText] as ToolStripMenuItem;
                if (addToMenu != null)
                {
                    // Entries without a NetworkNode Tag, such as the new-zone entry and the
                    // separator, are skipped; a group that already contains the device is disabled
                    // so it cannot be picked again.
                    foreach (ToolStripItem menuItem in addToMenu.DropDownItems)
                    {
                        var cloZone = menuItem.Tag as NetworkNode;
                        if (cloZone != null)
                        {
                            if (cloZone.Nodes.Contains(device))
                            {
                                menuItem.Enabled = false;
                            }
                        }
                    }
                }

                ToolStripMenuItem removeMenu = new ToolStripMenuItem(GroupingStrings.RemoveText);
                removeMenu.Click += RemoveDeviceMenuClick;
                // Tag carries the device's current group for RemoveDeviceMenuClick to read.
                removeMenu.Tag = group; //the default Type on .Tag is object
                contextMenu.Items.Add(removeMenu);

                return contextMenu;
            }
            catch
            {
                contextMenu.Dispose();
                throw;
            }
        }

        protected override string GetQueryButtonText()
        {
            return ZigbeeNetworkResources.QueryZoneText;
        }

        protected override TreeNode GetNoGroupsNode()
        {
            TreeNode noGroupsNode = new TreeNode(ZigbeeNetworkResources.NoZonesText);
            // Both placeholder nodes carry the network root as Tag instead of a group, so code
            // reading Tag as a NetworkNode gets the root.
            noGroupsNode.Tag = ViewModel.NetworkModel.Network.Root;
            return noGroupsNode;
        }

        protected override TreeNode GetUngroupedNode()
        {
            TreeNode unAssignedDevicesNode = new TreeNode(ZigbeeNetworkResources.UnAssignedText);
            unAssignedDevicesNode.Tag = ViewModel.NetworkModel.Network.Root;
            return unAssignedDevicesNode;
        }

        protected override ContextMenuStrip GetGroupContextMenu(NetworkNode group)
        {
            ContextMenuStrip contextMenu = new ContextMenuStrip();

            // Add menu items for the context menu.
            // Add menu for identify.
            ToolStripItem identifyMenu = new ToolStripMenuItem(GroupingStrings.IdentifyText, null, Identify);

            // Add menu for configure.
            ToolStripItem configureMenu = new ToolStripMenuItem(GroupingStrings.ContextMenuConfigureText, null, ConfigureMenuClick);

            // Add menu for remove.
            ToolStripItem removeMenu = new ToolStripMenuItem(ZigbeeNetworkResources.RemoveZoneText, null, RemoveGroupClick);
               
            contextMenu.Items.Add(identifyMenu);
            contextMenu.Items.Add(configureMenu);
            contextMenu.Items.Add(removeMenu);
            return contextMenu;
        }

        /// <summary>
        /// A new zone created from the device menu is always requested as an occupancy group.
        /// </summary>
        private void AddToNewOccupancyZoneClick(object sender, EventArgs e)
        {
            Controller.AddToNewGroup(GroupType.Occupancy);
        }

        private void AddToNewMultiWayZoneClick(object sender, EventArgs e)
        {
            Controller.AddToNewGroup(GroupType.MultiWay);
        }
    }
}
