/*
 * Supplies a placeholder network view: a scan button that only shows a not-implemented message, a
 * root node without a context menu, and no virtual-device or group branches. The constructor
 * accepts only a NetworkNullController but keeps no reference to it, and none of the handlers call
 * a controller.
 */
using System;
using System.Windows.Forms;

using NetworkLayout;

using LordeMex;

namespace MultiOne.Forms.Network
{
    /// <summary>
    /// This class creates the Null network view
    /// </summary>
    internal class NetworkNullViewFactory : INetworkViewFactory
    {
        private readonly NetworkViewModel _viewModel;

        internal NetworkNullViewFactory(NetworkController controller, NetworkViewModel model)
        {
            // The controller is only type-checked here; it is not stored anywhere.
            NetworkNullController nullController = controller as NetworkNullController;
            if (nullController == null)
            {
                throw new ArgumentException(NullNetworkResources.ShouldBeNullControllerText);
            }

            // The model is used only to tag the root node with the network root.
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
            button1.Text = NullNetworkResources.ScanNetworkText;
            button1.Name = "discoverButton";
            button1.Click += Discover;
            panel.Controls.Add(button1, 0, 0);
            button1.Dock = DockStyle.Fill;

            panel.Margin = new Padding(0);

            return panel;
        }

        public void BuildTreeVirtualDevices(TreeNode rootNode)
        {
            // we ignore the virtual nodes
            return;
        }

        public TreeNode BuildTreeUserDefinedGroups(TreeNode rootNode)
        {
            // we ignore the user defined groups.
            return null;
        }

        public TreeNode GetDefaultRootNode()
        {
            TreeNode rootNode = new TreeNode(NullNetworkResources.RootNodeText);
            rootNode.Tag = _viewModel.Network.Root;
            // GetContextMenu returns null for every node, so the root ends up without a context
            // menu.
            rootNode.ContextMenuStrip = GetContextMenu(rootNode);

            return rootNode;
        }

        public ContextMenuStrip GetContextMenu(TreeNode treeNode)
        {
            // we dont condsider a context menu for this mode.
            return null;
        }

        public ContextMenuStrip GetNetworkViewControlContextMenuStrip()
        {
            return null;
        }

        private void Discover(object sender, EventArgs e)
        {
            // The scan button only shows a message; no discovery is started.
            ZentevikMessageBox.Show(NullNetworkResources.NotImplemented);
        }
    }
}
