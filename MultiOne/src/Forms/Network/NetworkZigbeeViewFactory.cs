/*
 * Builds the ZigBee-specific parts of the network view: the command button panel, the tree's root
 * and virtual-device branch, and the context menus for networks and devices. Nearly every piece
 * depends on the view model's AdvancedCommissioning flag: advanced mode offers scan-area, reset,
 * open-network and add-to-network commands, while normal mode offers connect and virtual devices.
 * Menu and button handlers read the currently selected node from the view model and forward to
 * NetworkZigbeeController, which does the work.
 */
using System;
using System.Windows.Forms;
using NetworkLayout;
using LordeMex;
using Utility;

namespace MultiOne.Forms.Network
{
    class NetworkZigbeeViewFactory : INetworkViewFactory
    {
        protected readonly NetworkZigbeeController _controller;
        protected readonly Preferences _preferences;
        private readonly NetworkZigbeeViewModel _viewModel;
        private TableLayoutPanel _panel;

        /// <summary>
        /// Rejects any controller that is not a NetworkZigbeeController with ArgumentException. The
        /// panel is built once here, with two equal-width columns and one auto-sized row, and
        /// reused by each GetButtonPanel call.
        /// </summary>
        internal NetworkZigbeeViewFactory(NetworkController controller, NetworkZigbeeViewModel model, Preferences preferences)
        {
            _controller = controller as NetworkZigbeeController;
            _preferences = preferences;
            if (_controller == null)
            {
                throw new ArgumentException("controller should be a Zigbee network controller");
            }
            _viewModel = model;

            _panel = new TableLayoutPanel();
            _panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            _panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            _panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            _panel.Margin = new Padding(0);
        }

        public Panel GetButtonPanel()
        {
            // Each call removes the previous button and adds a new one to column 0, so exactly one
            // button is shown, chosen by the current mode.
            _panel.Controls.Clear();
            if (_viewModel.AdvancedCommissioning)
            {
                var discoverButton = new ZentevikButton();
                discoverButton.Text = ZigbeeNetworkResources.ScanAreaText;
                discoverButton.Name = "discoverButton";
                discoverButton.Click += ScanAreaClicked;
                _panel.Controls.Add(discoverButton,0,0);
                discoverButton.Dock = DockStyle.Fill;
            }
            else
            {
                var connectButton = new ZentevikButton();
                connectButton.Text = ZigbeeNetworkResources.ConnectToNetworkText;
                connectButton.Name = "configureButton";
                connectButton.Click += ConnectToNetworkClicked;
                _panel.Controls.Add(connectButton,0,0);
                connectButton.Dock = DockStyle.Fill;
            }

            return _panel;
        }

        public TreeNode GetDefaultRootNode()
        {
            // Placeholder root shown before any network exists; its tag is the layout root so tree
            // code still finds a NetworkNode.
            var node = new TreeNode(ZigbeeNetworkResources.NoDevicesText);
            node.Tag = _viewModel.Network.Root;
            return node;
        }

        public void BuildTreeVirtualDevices(TreeNode rootNode)
        {
            // Virtual devices are not shown in advanced commissioning mode.
            if (_viewModel.AdvancedCommissioning)
            {
                return;
            }

            var node = new TreeNode(ZigbeeNetworkResources.VirtualRootText);
            // The virtual branch also carries the layout root as its tag, which is why AllowsDrop
            // recognises it by its text.
            node.Tag = _viewModel.Network.Root;
            node.ContextMenuStrip = GetVirtualDevicesContextMenu(node);
            
            foreach (var device in _viewModel.VirtualDevices)
            {
                var deviceNode = new TreeNode(device.ToString());
                deviceNode.Tag = device;
                node.Nodes.Add(deviceNode);
                deviceNode.ContextMenuStrip = GetVirtualDevicesContextMenu(deviceNode);
            }

            // The branch is added only when there is at least one virtual device, so an empty list
            // adds nothing to the tree.
            if (node.Nodes.Count > 0)
            {
                rootNode.Nodes.Add(node);
            }
        }

        public TreeNode BuildTreeUserDefinedGroups(TreeNode rootNode)
        {
            // The ZigBee view has no user-defined groups branch; callers get null.
            return null;
        }

        /// <summary>
        /// Picks a menu by tree position: a device whose parent has a NetworkNode tag gets that
        /// parent's device menu, a non-device node with a parent gets the network menu unless it is
        /// the unassigned entry, and root-level nodes get no menu.
        /// </summary>
        public ContextMenuStrip GetContextMenu(TreeNode treeNode)
        {
            var networkNode = treeNode.Tag as NetworkNode;
            var deviceNode = networkNode as DeviceNode;
            var parentNode = treeNode.Parent;


            if (parentNode != null && deviceNode != null)
            {
                var network = parentNode.Tag as NetworkNode;
                if (network == null)
                {
                    return null;
                }
                return GetDeviceContextMenu(network);
            }
            if (parentNode != null && deviceNode == null && treeNode.Text != ZigbeeNetworkResources.UnAssignedText)
            {
                return GetNetworkContextMenu();
            }

            return null;
        }

        public ContextMenuStrip GetNetworkViewControlContextMenuStrip()
        {
            var contextMenu = new ContextMenuStrip();
            // The advanced commissioning toggle always comes first; adding a virtual device is
            // offered only in normal mode.
            contextMenu.Items.Add(EnableDisableAdvancedCommissioningMenuItem());

            if (!_viewModel.AdvancedCommissioning)
            {
                contextMenu.Items.Add(ZigbeeNetworkResources.AddVirtualDeviceText, null, AddVirtualDevice);
            }
            return contextMenu;
        }

        /// <summary>
        /// Inside the virtual branch, device nodes offer removal and the branch node itself offers
        /// adding.
        /// </summary>
        private ContextMenuStrip GetVirtualDevicesContextMenu(TreeNode treeNode)
        {
            var networkNode = treeNode.Tag as NetworkNode;
            var deviceNode = networkNode as DeviceNode;

            var contextMenuStrip = new ContextMenuStrip();
            if (deviceNode != null)
            {
                contextMenuStrip.Items.Add(ZigbeeNetworkResources.RemoveText, null, RemoveVirtualDevice);
            }
            else
            {
                contextMenuStrip.Items.Add(ZigbeeNetworkResources.AddVirtualDeviceText, null, AddVirtualDevice);
            }

            return contextMenuStrip;
        }

        private ContextMenuStrip GetDeviceContextMenu(NetworkNode parent)
        {
            var contextMenu = new ContextMenuStrip();
            contextMenu.Items.Add(GroupingStrings.IdentifyText, null, Reveal);
            // In advanced mode an Add-to submenu lists a new network plus every other network
            // under the root that does not have a NullAddress; the separator is inserted once,
            // before the first such network. For example, with networks A and B and the device
            // under A, the submenu holds New network, a separator, and B.
            if (_viewModel.AdvancedCommissioning)
            {
                var toNetworkMenu = new ToolStripMenuItem(GroupingStrings.AddToText);
                toNetworkMenu.DropDownItems.Add(ZigbeeNetworkResources.NewNetworkText, null, ToNewNetwork);
                var separatorRequired = false;
                foreach (var node in _viewModel.Network.Root.Nodes)
                {
                    if (node != parent && !(node.Address is NullAddress))
                    {
                        if (!separatorRequired)
                        {
                            toNetworkMenu.DropDownItems.Add(new ToolStripSeparator());
                            separatorRequired = true;
                        }
                        toNetworkMenu.DropDownItems.Add(node.ToString(), null, ToExistingNetwork);
                    }
                }
                contextMenu.Items.Add(toNetworkMenu);
            }

            // Reset and device-info items appear only for devices whose parent is a ZigBee
            // network; reset also requires advanced mode.
            if (parent.Address is ZigbeeNetworkAddress)
            {
                if (_viewModel.AdvancedCommissioning)
                {
                    contextMenu.Items.Add(ZigbeeNetworkResources.ResetText, null, ResetDevice);
                }
                contextMenu.Items.Add(ZigbeeNetworkResources.GetDeviceInfo, null, GetDeviceInfo);
                contextMenu.Items.Add(EnableDisableAdvancedCommissioningMenuItem());
            }

            return contextMenu;
        }

        private ToolStripMenuItem EnableDisableAdvancedCommissioningMenuItem()
        {
            ToolStripMenuItem result;

            // Building this item in advanced mode also deselects a selected virtual device, each
            // time a menu that includes it is built.
            if (_viewModel.AdvancedCommissioning)
            {
                result = new ToolStripMenuItem(ZigbeeNetworkResources.AdvancedCommissioningTextTurnOff, null, _controller.AdvancedCommissioningToggle);
                _controller.DeselectCurrentVirtualDevice();
            }
            else
            {
                result = new ToolStripMenuItem(ZigbeeNetworkResources.AdvancedCommissioningTextTurnOn, null, _controller.AdvancedCommissioningToggle);
            }

            return result;
        }

        private ContextMenuStrip GetNetworkContextMenu()
        {
            var contextMenu = new ContextMenuStrip();
            var discoverMenuItem = new ToolStripMenuItem(ZigbeeNetworkResources.QueryNetworkText, null, QueryNetwork);
            var openNetworkMenuItem = new ToolStripMenuItem(ZigbeeNetworkResources.OpenNetworkText, null, OpenNetwork);
            var advancedCommissioning = EnableDisableAdvancedCommissioningMenuItem();
            contextMenu.Items.Add(advancedCommissioning);
            contextMenu.Items.Add(discoverMenuItem);
           
            // Open network appears only in advanced mode and add virtual device only in normal
            // mode, so exactly one of the two is present.
            if (_viewModel.AdvancedCommissioning)
            {
                contextMenu.Items.Add(openNetworkMenuItem);
            }

            if (!_viewModel.AdvancedCommissioning)
            {
                contextMenu.Items.Add(ZigbeeNetworkResources.AddVirtualDeviceText, null, AddVirtualDevice);
            }
            return contextMenu;
        }

        private void RemoveVirtualDevice(object sender, EventArgs e)
        {
            _controller.RemoveVirtualDevice();
        }

      
        private void AddVirtualDevice(object sender, EventArgs e)
        {
            _controller.AddVirtualDevice();
        }

        private void ConnectToNetworkClicked(object sender, EventArgs e)
        {
            _controller.ConnectToNetwork();
        }

        private void ScanAreaClicked(object sender, EventArgs e)
        {
            _controller.ScanArea();
        }

        /// <summary>
        /// Finds the target network by comparing its display text with the clicked item's text;
        /// every network whose text matches receives an add request.
        /// </summary>
        private void ToExistingNetwork(object sender, EventArgs e)
        {
            var clickedMenu = sender as ToolStripMenuItem;
            var node = _viewModel.Network.SelectedNode as DeviceNode;
            if (node != null && clickedMenu != null)
            {
                foreach (var subNode in _viewModel.Network.Root.Nodes)
                {
                    if (subNode.ToString() == clickedMenu.Text)
                    {
                        _controller.AddToNetwork(node, subNode);
                    }
                }
            }
        }

        private void ToNewNetwork(object sender, EventArgs e)
        {
            var node = _viewModel.Network.SelectedNode as DeviceNode;
            if (node != null)
            {
                _controller.AddToNewNetwork(node);
            }
        }

        private void QueryNetwork(object sender, EventArgs e)
        {
            var selectedNode = _viewModel.Network.SelectedNode;
            if (selectedNode != null)
            {
                // Discover itself ignores selections without a ZigBee address.
                _controller.Discover();
            }
        }

        private void OpenNetwork(object sender, EventArgs e)
        {
            var selectedNode = _viewModel.Network.SelectedNode;
            if (selectedNode != null)
            {
                _controller.OpenNetwork(selectedNode);
            }
        }

        private void Reveal(object sender, EventArgs e)
        {
            _controller.Reveal();
        }

        private void GetDeviceInfo(object sender, EventArgs e)
        {
            var selectedNode = _viewModel.Network.SelectedNode;
            _controller.GetDeviceInfo(selectedNode);
        }

        private void ResetDevice(object sender, EventArgs e)
        {
            var selectedNode = _viewModel.Network.SelectedNode;
            // Reset is carried out as removal of the selected device from its network.
            _controller.RemoveFromNetwork(selectedNode);
        }       
    }
}
