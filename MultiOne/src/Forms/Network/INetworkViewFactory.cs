using System.Windows.Forms;

namespace MultiOne.Forms.Network
{
    /// <summary>
    /// Builds the protocol-specific parts of the network view: its buttons, tree nodes and menus.
    /// </summary>
    internal interface INetworkViewFactory
    {
        Panel GetButtonPanel();
        TreeNode GetDefaultRootNode();
        void BuildTreeVirtualDevices(TreeNode rootNode);
        TreeNode BuildTreeUserDefinedGroups(TreeNode rootNode);
        ContextMenuStrip GetContextMenu(TreeNode treeNode);
        ContextMenuStrip GetNetworkViewControlContextMenuStrip();
    }
}
