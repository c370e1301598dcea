/*
 * Builds the NFC pieces of the network tree view: a scan button, a root node, an optional branch
 * of virtual devices and their menus, with no user-defined groups. It keeps the base
 * NetworkController, and all its handlers call members of that base type. Device nodes and the
 * root share one menu that offers scan and add virtual device. Nodes in the virtual branch get an
 * add or a remove menu, chosen by whether their Tag is a DeviceNode.
 */
using System;
using System.Windows.Forms;

using NetworkLayout;

using LordeMex;

namespace MultiOne.Forms.Network
{
    internal class NetworkNfcViewFactory : INetworkViewFactory
    {
        private readonly NetworkViewModel _viewModel;
        /// <summary>
        /// Kept as the base type, because scanning and adding or removing virtual devices are all
        /// reached through NetworkController.
        /// </summary>
        private readonly NetworkController _controller;

        internal NetworkNfcViewFactory(NetworkController controller, NetworkViewModel model)
        {
            // Only null is rejected; any NetworkController subtype is accepted, unlike the
            // type-checked DALI and Art-Net factories.
            if (controller == null)
            {
                throw new ArgumentNullException("controller");
            }

            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            _controller = controller;
            _viewModel = model;
        }

        /// <summary>
        /// This provides a control that contains all the buttons for this presentation method
        /// </summary>
        /// <returns></returns>
        public Panel GetButtonPanel()
        {
            TableLayoutPanel panel = new TableLayoutPanel();
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            ZentevikButton button1 = new ZentevikButton();
            button1.Text = NfcNetworkResources.ScanNetworkText;
            button1.Name = "discoverButton";
            button1.Click += Discover;
            panel.Controls.Add(button1, 0, 0);
            button1.Dock = DockStyle.Fill;

            panel.Margin = new Padding(0);

            return panel;
        }

        public void BuildTreeVirtualDevices(TreeNode rootNode)
        {
            TreeNode virtualDevices = new TreeNode(DaliNetworkResources.VirtualRootText);
            virtualDevices.Tag = _viewModel.Network.Root;
            // The branch is tagged with the network root, so it gets the add menu; each device
            // child below gets the remove menu.
            virtualDevices.ContextMenuStrip = GetVirtualDevicesContextMenu(virtualDevices);

            foreach (DeviceNode device in _viewModel.VirtualDevices)
            {
                TreeNode deviceNode = new TreeNode(device.ToString());
                deviceNode.Tag = device;
                virtualDevices.Nodes.Add(deviceNode);
                deviceNode.ContextMenuStrip = GetVirtualDevicesContextMenu(deviceNode);
            }

            // With no virtual devices the branch is dropped and the root gets no such child.
            if (virtualDevices.Nodes.Count > 0)
            {
                rootNode.Nodes.Add(virtualDevices);
            }
        }

        /// <summary>
        /// This returns null as no grouping is done in the NFC presentation.
        /// </summary>
        /// <returns></returns>
        public TreeNode BuildTreeUserDefinedGroups(TreeNode rootNode)
        {
            return null;
        }

        public TreeNode GetDefaultRootNode()
        {
            TreeNode rootNode = new TreeNode(NfcNetworkResources.RootNodeText);
            rootNode.Tag = _viewModel.Network.Root;
            rootNode.ContextMenuStrip = GetContextMenu(rootNode);

            return rootNode;
        }

        public ContextMenuStrip GetContextMenu(TreeNode treeNode)
        {
            // A device node and the root both receive the scan and add menu, so devices have no
            // actions of their own; any other node gets null.
            NetworkNode node = treeNode.Tag as NetworkNode;
            DeviceNode dev = node as DeviceNode;
            if (dev != null)
            {
                return GetRootContextMenu();
            }

            if (treeNode.Text == NfcNetworkResources.RootNodeText)
            {
                return GetRootContextMenu();
            }

            return null;
        }

        /// <summary>
        /// This returns null because the NFC network does not handle any devices that have to do actions of their own.
        /// </summary>
        /// <returns></returns>
        public ContextMenuStrip GetNetworkViewControlContextMenuStrip()
        {
            return null;
        }

        /// <summary>
        /// Unlike the Art-Net factory, this handler calls Discover without checking for a selected
        /// node.
        /// </summary>
        private void Discover(object sender, EventArgs e)
        {
            _controller.Discover();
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

        private void RemoveVirtualDevice(object sender, EventArgs e)
        {
            _controller.RemoveVirtualDevice();
        }

        private void AddVirtualDevice(object sender, EventArgs e)
        {
            _controller.AddVirtualDevice();
        }

        private ContextMenuStrip GetRootContextMenu()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add(NfcNetworkResources.ScanNetworkText, null, Discover);
            menu.Items.Add(NfcNetworkResources.AddVirtualDeviceText, null, AddVirtualDevice);
            return menu;
        }
    }
}
