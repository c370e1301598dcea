/*
 * Builds the Art-Net pieces of the network tree view: a single scan button, a root node, an
 * optional branch of virtual devices and the context menus for them. User-defined groups are not
 * built. Every button and menu item is wired to a small private handler that forwards to
 * NetworkArtNetController, which the constructor requires. Each tree node keeps its model object
 * in Tag. GetContextMenu picks a menu by testing that Tag for a DeviceNode first and comparing the
 * node text second.
 */
using System;
using System.Windows.Forms;

using NetworkLayout;

using LordeMex;

namespace MultiOne.Forms.Network
{
    /// <summary>
    /// This class creates the ART NET network view
    /// </summary>
    internal class NetworkArtNetViewFactory : INetworkViewFactory
    {
        /// <summary>
        /// Held as the Art-Net subtype because ResetDevice, which the reset menu handler calls, is
        /// declared on NetworkArtNetController.
        /// </summary>
        private readonly NetworkArtNetController _controller;
        private readonly NetworkViewModel _viewModel;

        internal NetworkArtNetViewFactory(NetworkController controller, NetworkViewModel model)
        {
            // The as-cast yields null both for a null controller and for a controller of another
            // network type, so the check below rejects either case.
            _controller = controller as NetworkArtNetController;
            if (_controller == null)
            {
                throw new ArgumentNullException(ArtNetNetworkResources.ShouldBeArtNetControllerText);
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
            // One full-width column and one auto-sized row hold the single scan button.
            TableLayoutPanel panel = new TableLayoutPanel();
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            panel.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            ZentevikButton button1 = new ZentevikButton();
            button1.Text = ArtNetNetworkResources.ScanNetworkText;
            button1.Name = "discoverButton";
            button1.Click += Discover;
            panel.Controls.Add(button1, 0, 0);
            button1.Dock = DockStyle.Fill;

            panel.Margin = new Padding(0);

            return panel;
        }

        public void BuildTreeVirtualDevices(TreeNode rootNode)
        {
            // The branch is tagged with the network root rather than a device, so
            // GetVirtualDevicesContextMenu gives it the add menu. Each child is tagged with its
            // DeviceNode and gets the remove menu.
            TreeNode virtualDevices = new TreeNode(ArtNetNetworkResources.VirtualRootText);
            virtualDevices.Tag = _viewModel.Network.Root;
            virtualDevices.ContextMenuStrip = GetVirtualDevicesContextMenu(virtualDevices);

            foreach (DeviceNode device in _viewModel.VirtualDevices)
            {
                TreeNode deviceNode = new TreeNode(device.ToString());
                deviceNode.Tag = device;
                virtualDevices.Nodes.Add(deviceNode);
                deviceNode.ContextMenuStrip = GetVirtualDevicesContextMenu(deviceNode);
            }

            // The branch is attached only when at least one virtual device exists; with an empty
            // list the root gets no virtual-device child.
            if (virtualDevices.Nodes.Count > 0)
            {
                rootNode.Nodes.Add(virtualDevices);
            }
        }

        /// <summary>
        /// This is implementation is currently empty because the user defined groups are not supported in the The ART NET network
        /// </summary>
        /// <param name="rootNode"></param>
        public TreeNode BuildTreeUserDefinedGroups(TreeNode rootNode)
        {
            return null;
        }

        public TreeNode GetDefaultRootNode()
        {
            TreeNode rootNode = new TreeNode(ArtNetNetworkResources.RootNodeText);
            rootNode.Tag = _viewModel.Network.Root;
            // The root has no children yet when this menu is built, so the reset item in
            // GetRootContextMenu is created disabled.
            rootNode.ContextMenuStrip = GetContextMenu(rootNode);

            return rootNode;
        }

        public ContextMenuStrip GetContextMenu(TreeNode treeNode)
        {
            // The device test runs before the text match, so a device whose display text equals
            // the root text still gets the device menu. Any other node gets null.
            NetworkNode node = treeNode.Tag as NetworkNode;
            if (node is DeviceNode)
            {
                return GetDeviceContextMenu();
            }

            if (treeNode.Text == ArtNetNetworkResources.RootNodeText)
            {
                return GetRootContextMenu(treeNode);
            }

            return null;
        }

        /// <summary>
        /// This returns null for ART NET devices.
        /// </summary>
        /// <returns></returns>
        public ContextMenuStrip GetNetworkViewControlContextMenuStrip()
        {
            return null;
        }

        private ContextMenuStrip GetVirtualDevicesContextMenu(TreeNode treeNode)
        {
            NetworkNode node = treeNode.Tag as NetworkNode;
            DeviceNode dev = node as DeviceNode;
            ContextMenuStrip menu = new ContextMenuStrip();
            if (dev != null)
            {
                menu.Items.Add(ArtNetNetworkResources.RemoveText, null, RemoveVirtualDevice);
            }
            else
            {
                menu.Items.Add(ArtNetNetworkResources.AddVirtualDeviceText, null, AddVirtualDevice);
            }

            return menu;
        }

        private ContextMenuStrip GetDeviceContextMenu()
        {
            ContextMenuStrip menu = new ContextMenuStrip();

            menu.Items.Add(ArtNetNetworkResources.ResetDeviceText, null, ResetDevice);

            return menu;
        }

        private void ResetDevice(object sender, EventArgs e)
        {
            _controller.ResetDevice();
        }

        private ContextMenuStrip GetRootContextMenu(TreeNode node)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add(ArtNetNetworkResources.ScanNetworkText, null, Discover);
            menu.Items.Add(ArtNetNetworkResources.AddVirtualDeviceText, null, AddVirtualDevice);
            // Reset starts disabled and is enabled only if the given node already has child nodes
            // when the menu is built. The menu is not rebuilt when children are added later.
            ToolStripMenuItem resetButton = new ToolStripMenuItem(ArtNetNetworkResources.ResetDeviceText, null, ResetDevice);
            resetButton.Enabled = false;
            if (node.Nodes.Count > 0)
            {
                resetButton.Enabled = true;
            }

            menu.Items.Add(resetButton);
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

        private void Discover(object sender, EventArgs e)
        {
            // The scan runs only while the model has a selected node; with nothing selected the
            // click does nothing.
            NetworkNode node = _viewModel.Network.SelectedNode;
            if (node != null)
            {
                _controller.Discover();
            }
        }
    }
}
