using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NetworkLayout;

namespace MultiOne.Forms.Network
{
    /// <summary>
    /// Tree view helpers shared by the network and groups views.
    /// </summary>
    internal static class TreeHelperFunctions
    {
        /// <summary>
        /// The node itself followed by all nodes below it.
        /// </summary>
        internal static List<TreeNode> GetNodesRecursive(TreeNode node)
        {
            var nodes = new List<TreeNode> { node };
            foreach (TreeNode child in node.Nodes)
            {
                nodes.AddRange(GetNodesRecursive(child));
            }
            return nodes;
        }

        /// <summary>
        /// Selects the first tree node whose Tag is the given network node.
        /// </summary>
        internal static void InitSelectedDeviceOnTree(TreeView tree, NetworkNode selectedNode)
        {
            foreach (TreeNode root in tree.Nodes)
            {
                foreach (TreeNode node in GetNodesRecursive(root))
                {
                    if (node.Tag == selectedNode)
                    {
                        if (tree.SelectedNode != node)
                        {
                            tree.SelectedNode = node;
                        }
                        return;
                    }
                }
            }
        }

        internal static TreeNode GetNodeAtPoint(TreeView tree, Point point)
        {
            return tree.GetNodeAt(point);
        }

        /// <summary>
        /// Draws the node text in the node's own colors and a selection rectangle around the
        /// selected node.
        /// </summary>
        internal static void DrawTreeNode(DrawTreeNodeEventArgs e)
        {
            TreeView tree = e.Node.TreeView;
            bool selected = (e.State & TreeNodeStates.Selected) != 0;
            Font font = e.Node.NodeFont ?? tree.Font;
            Color backColor = selected ? SystemColors.Highlight : (e.Node.BackColor.IsEmpty ? tree.BackColor : e.Node.BackColor);
            Color foreColor = selected ? SystemColors.HighlightText : (e.Node.ForeColor.IsEmpty ? tree.ForeColor : e.Node.ForeColor);

            using (var brush = new SolidBrush(backColor))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
            TextRenderer.DrawText(e.Graphics, e.Node.Text, font, e.Bounds, foreColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            if (selected)
            {
                ControlPaint.DrawFocusRectangle(e.Graphics, e.Bounds, foreColor, backColor);
            }
        }
    }
}
