/*
 * Shows a network layout as a tree and passes the user's actions on that tree to a controller. The
 * constructor stores the view model, factory and controller. It subscribes to four view-model
 * events and calls Initialize, which adds the factory's button panel, switches to owner-drawn
 * text, builds the tree and applies the model's selection; Dispose removes the same subscriptions.
 * Network and selection changes go through InitNetworkList, which first compares the tree with the
 * model and, on a rebuild, carries the expanded state over by node path. Mouse, drag and
 * label-edit events ask the controller whether a drag, drop or rename is allowed, and the
 * controller carries it out.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NetworkLayout;
using Utility;

namespace MultiOne.Forms.Network
{
    internal partial class NetworkUserControl : UserControl
    {
        #region members

        //fields
        private readonly ToolTip _toolTip = new ToolTip();

        private readonly NetworkController _controller;
        private readonly NetworkViewModel _viewModel;
        private readonly INetworkViewFactory _uiFactory;
        /// <summary>
        /// Holds the FullPath of every node that was expanded before the last rebuild. ExpandNodes
        /// matches the new nodes against these strings, so a node whose text changed in the
        /// meantime comes back collapsed.
        /// </summary>
        private List<String> _expandedNodes = new List<string>();
        #endregion

        #region constructors

        /// <summary>
        /// ONLY USED FOR DESIGN !
        /// </summary>
        internal NetworkUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The fields are assigned before InitializeComponent and Initialize, because the tree
        /// handlers wired there and the Initialize steps use the controller, factory and view
        /// model.
        /// </summary>
        internal NetworkUserControl(NetworkViewModel viewModel, INetworkViewFactory uiFactory, NetworkController controller)
        {
            this._viewModel = viewModel;
            this._uiFactory = uiFactory;
            this._controller = controller;
            InitializeComponent();
            // Network changes and selection changes share one handler, so a selection change also
            // runs the rebuild check and then reapplies the selection.
            this._viewModel.NetworkChangedEvent += this.NetworkChangedEvent;
            this._viewModel.SelectedNetworkNodeChanged += this.NetworkChangedEvent;
            this._viewModel.ViewModelChanged += ViewModelOnViewModelChanged;
            this._viewModel.RenameNodeEvent += this.ViewModelRenameNodeEvent;
            Initialize();
        }

        #endregion constructors

        #region eventHandler

        /// <summary>
        /// Removes every handler the constructor added, so the view model stops calling into this
        /// control once it is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _toolTip.Dispose();
            this._viewModel.NetworkChangedEvent -= NetworkChangedEvent;
            this._viewModel.SelectedNetworkNodeChanged -= NetworkChangedEvent;
            this._viewModel.ViewModelChanged -= ViewModelOnViewModelChanged;
            this._viewModel.RenameNodeEvent -= ViewModelRenameNodeEvent;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reruns the whole Initialize sequence, through Threading.ExecuteAction with this control,
        /// each time the view model raises ViewModelChanged.
        /// </summary>
        private void ViewModelOnViewModelChanged(object sender, EventArgs eventArgs)
        {
            Threading.ExecuteAction(Initialize, this);
        }

        private void ViewModelRenameNodeEvent(Object sender, EventArgs eventArgs)
        {
            // Opens in-place editing of the selected node and does nothing when no node is
            // selected; BeginEdit still passes through NetworkViewBeforeLabelEdit, where the
            // controller can cancel it.
            treeNetwork.SelectedNode?.BeginEdit();
        }

        #endregion eventHandler

        #region Initialization

        /// <summary>
        /// InitSelectedDevice runs after InitNetworkList, so the selection is applied to the tree
        /// that has just been built or kept.
        /// </summary>
        private void Initialize()
        {
            InitButtonPanel();
            InitTreeDrawMode();
            InitNetworkList();
            InitSelectedDevice();
            InitControlContextMenu(); //im Control selbst auf rechten Mausklick reagieren
        }

        private void InitControlContextMenu()
        {
            this.ContextMenuStrip = this._uiFactory.GetNetworkViewControlContextMenuStrip();
        }

        private void InitButtonPanel()
        {
            Panel buttonPanel = this._uiFactory.GetButtonPanel();
            // Row 1 is the fixed 35-pixel row under the tree, so the factory's panel sits below
            // the tree and fills that row.
            tlpNetworkView.Controls.Add(buttonPanel, 0, 1);
            buttonPanel.Dock = DockStyle.Fill;
        }

        private void InitTreeDrawMode()
        {
            // With OwnerDrawText the tree still draws its lines and expand glyphs, and
            // TreeNetworkDrawNode draws only the text through TreeHelperFunctions.DrawTreeNode.
            treeNetwork.DrawMode = TreeViewDrawMode.OwnerDrawText;
            treeNetwork.DrawNode += TreeNetworkDrawNode;
        }

        /// <summary>
        /// Builds the new tree on a detached root node: network nodes sorted by Address, then the
        /// factory's virtual devices and user-defined groups. It then moves that root's children
        /// into the view, selects a group the factory returns and restores the expanded state. An
        /// empty model root skips the change check and always rebuilds.
        /// </summary>
        private void InitNetworkList()
        {
            //check, if it makes sense to update the TreeView ...
            //wenn die neue Tree-Struktur nicht relevant anders als die alte ist, wird hier abgebrochen, um bessere Performance zu haben
            if (_viewModel.Network.Root.Nodes.Any())
            {
                // Returning early leaves the existing nodes, their expanded state and the
                // selection as they are; the caller still runs InitSelectedDevice.
                if (!this.RebuildTreeNecessary(this.treeNetwork.Nodes, _viewModel.Network.Root.Nodes.ToList(), _viewModel.VirtualDevices.ToList()))
                    return; //no rebuild necessary
            }


            /*
             * Hier werden für die Standard-Netzwerke * (Bridge- oder DALI-Netzwerk) ulf der einen Seite und
             * die vom Nutezr definierten virtuellen Netzwerke auf der anderen Seite getrennt.
             */// buffer the expand/collapse state
            this.BufferExpandedNodes();

            #region Standardnetzwerk aka Bridge-/ DALI-Netzwerk

            // This root node is never shown; it only collects the nodes built below, and its Tag
            // points to the model root.
            TreeNode netWork = new TreeNode("root");
            netWork.Tag = this._viewModel.Network.Root;

            // variable used just to make code more readable
            IEnumerable<NetworkNode> node = _viewModel.Network.Root.Nodes.OrderBy(c => c.Address);
            // Example: top-level nodes with addresses 2 and 1 appear in the order 1, 2, and their
            // children are sorted the same way at each depth.
            BuildTreeNetworkRecursive(netWork, node);

            //falls das Netwerk ganz leer sein sollte, wird automatisch die Bridge hinzugefügt, damit der Knoten nicht leer ist.
            if (netWork.Nodes.Count == 0)
            {
                netWork.Nodes.Add(this._uiFactory.GetDefaultRootNode());
            }

            #endregion
            // The virtual devices and user-defined groups are added by the factory to the same
            // detached root, after the network nodes.
            _uiFactory.BuildTreeVirtualDevices(netWork);

            //userDefinedNode should be selected after rebuild, set to null in default case
            TreeNode userDefinedNode = _uiFactory.BuildTreeUserDefinedGroups(netWork);

            // there is no way to properly change a TreeNode to another root node => therefore simple recreation of every node
            treeNetwork.Nodes.Clear();

            // Each top-level child of the detached root becomes a top-level node of the view, so
            // the detached root itself never appears.
            foreach (TreeNode node1 in netWork.Nodes)
            {
                treeNetwork.Nodes.Add(node1);
            }

            /*
             * ich überschreibe hier den vorher selektierten Knoten, damit die neu erstellte Gruppe in den View
             * fokussiert wird!
             */
            if (userDefinedNode != null)
            {
                this.treeNetwork.SelectedNode = userDefinedNode;
            }

            // restore expanded state (aka treeNetwork.ExpandAll() ...)
            this.ExpandNodes();
        }

        /// <summary>
        /// Walks the tree and the model side by side by index. It reports a rebuild when the counts
        /// at a level differ, or when a child's text differs from the model node's ToString, its
        /// Tag is not that model node, or its child counts differ. It recurses into every model
        /// node that has children. Example: renaming a model node so that its ToString changes
        /// returns true.
        /// </summary>
        private bool RebuildTreeNecessary(TreeNodeCollection treeNodes, List<NetworkNode> nodes, List<DeviceNode> virtualDevices)
        {
            //number of children changed?
            if (treeNodes.Count != nodes.Count)
                return true;
            // Besides the network children alone, the tree count is also compared with the network
            // children plus every virtual device; the recursive call below passes that same full
            // list at every depth.
            if (treeNodes.Count != nodes.Count + virtualDevices.Count)
                return true;

            //loop through children and check if child-node changes
            var indexOfTreeNode = 0;
            foreach (NetworkNode networkNode in nodes)
            {
                // The index advances only over model nodes, so tree nodes after the last network
                // node, such as virtual devices or groups, are never compared here.
                TreeNode treeNode = treeNodes[indexOfTreeNode];

                //node text changed?
                if (treeNode.Text != networkNode.ToString())
                    return true;

                //network node changed?
                if (treeNode.Tag != networkNode)
                    return true;

                //number of node children changed?
                if (treeNode.Nodes.Count != networkNode.Nodes.Count())
                    return true;

                //recursive children test
                if ((networkNode.Nodes.Any()) &&
                    (this.RebuildTreeNecessary(treeNode.Nodes, networkNode.Nodes.ToList(),
                       _viewModel.VirtualDevices.ToList())))
                    return true;

                indexOfTreeNode++;
            }
            return false;
        }

        /// <summary>
        /// Builds depth first. Each model node gets a tree node that carries it in Tag, receives
        /// its children sorted by Address, and is then added to its parent. The caller sorts the
        /// top level.
        /// </summary>
        private void BuildTreeNetworkRecursive(TreeNode tree, IEnumerable<NetworkNode> node)
    {
            foreach (NetworkNode networkNode in node)
            {
                //add node                                                
                TreeNode treeNode = new TreeNode(networkNode.ToString());
                // RebuildTreeNecessary compares this Tag with the model node, so it must be the
                // model node object itself.
                treeNode.Tag = networkNode;

                //if has children, sort and recursive call
                if (networkNode.Nodes.Count() != 0)
                {
                    IEnumerable<NetworkNode> children = networkNode.Nodes.OrderBy(c => c.Address);
                    BuildTreeNetworkRecursive(treeNode, children);
                }

                //add as child to parent
                tree.Nodes.Add(treeNode);
                // Each node gets its own context menu from the factory, and the menu is requested
                // after the node already has its children and a parent.
                treeNode.ContextMenuStrip = this._uiFactory.GetContextMenu(treeNode);
            }
        }

        private void InitSelectedDevice()
        {
            NetworkNode selectedNode = _viewModel.Network.SelectedNode;
            TreeHelperFunctions.InitSelectedDeviceOnTree(treeNetwork, selectedNode);
        }

        #endregion Initialization

        #region expand/collapse

        /// <summary>
        /// Runs before the tree is cleared. FullPath joins node texts with the tree's
        /// PathSeparator, for example "A\B", so sibling nodes with the same text share one path and
        /// are expanded together.
        /// </summary>
        private void BufferExpandedNodes()
        {
            List<TreeNode> nodes = new List<TreeNode>();
            foreach (TreeNode node in treeNetwork.Nodes)
            {
                nodes.AddRange(TreeHelperFunctions.GetNodesRecursive(node));
            }
            this._expandedNodes = nodes.Where(n => n.IsExpanded).Select(n => n.FullPath).ToList();
        }

        /// <summary>
        /// Expands every new node whose path was buffered. The first top-level node always exists
        /// here, because InitNetworkList adds a default node when the network part is empty.
        /// </summary>
        private void ExpandNodes()
        {
            List<TreeNode> nodes = new List<TreeNode>();
            foreach (TreeNode node in treeNetwork.Nodes)
            {
                nodes.AddRange(TreeHelperFunctions.GetNodesRecursive(node));
            }
            foreach (TreeNode node in nodes)
            {
                if (this._expandedNodes.Contains(node.FullPath))
                {
                    node.Expand();
                }
            }
                    // always expand root node (for optical reasons)
            treeNetwork.Nodes[0].Expand();
        }
        #endregion expand/collapse

        #region Events

        /// <summary>
        /// The tree is updated first and the selection is applied afterwards, each through
        /// Threading.ExecuteAction with this control.
        /// </summary>
        private void NetworkChangedEvent(object sender, EventArgs eventArgs)
        {
            Threading.ExecuteAction(InitNetworkList, this);
            Threading.ExecuteAction(InitSelectedDevice, this);
        }

        /// <summary>
        /// The effect starts as None, so the pointer shows no drop unless the controller allows
        /// one. The data comes from NetworkViewMouseDown; any other data gives null through the
        /// "as" cast and leaves no drop.
        /// </summary>
        private void NetworkViewDragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;
            // e.X and e.Y are screen coordinates, so they are converted to client coordinates
            // before the node lookup.
            Point clientPoint = this.PointToClient(new Point(e.X, e.Y));
            TreeNode targetNode = TreeHelperFunctions.GetNodeAtPoint(treeNetwork, clientPoint);
            TreeNode draggedNode = e.Data.GetData(typeof(TreeNode)) as TreeNode;

            if (draggedNode != null && targetNode != null && this._controller.AllowsDrop(draggedNode, targetNode))
            {
                e.Effect = DragDropEffects.Move;
                // Selecting the hovered target raises AfterSelect, so the controller's
                // SelectNetworkNode runs for each allowed target the pointer passes over.
                treeNetwork.SelectedNode = targetNode;
            }
        }

        private void NetworkViewBeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // The controller can veto a rename before the edit box opens.
            if (!this._controller.TextChangeAllowed(e.Node))
            {
                e.CancelEdit = true;
            }
        }

        /// <summary>
        /// Any mouse button selects the node under the pointer, so a right click acts on that node.
        /// A left press on a node the controller marks as draggable starts a move drag, and its
        /// payload is a clone of the node rather than the node in the tree.
        /// </summary>
        private void NetworkViewMouseDown(object sender, MouseEventArgs e)
        {
            TreeNode clickedNode = TreeHelperFunctions.GetNodeAtPoint(treeNetwork, new Point(e.X, e.Y));
            if (clickedNode != null)
            {
                treeNetwork.SelectedNode = clickedNode;
            }

            if (clickedNode != null && e.Button == MouseButtons.Left && this._controller.IsDraggable(clickedNode))
            {
                treeNetwork.DoDragDrop(clickedNode.Clone(), DragDropEffects.Move);
            }
        }

        private void NetworkViewMouseMove(object sender, MouseEventArgs e)
        {
            TreeView tree = sender as TreeView;
            if (tree != null)
            {
                TreeNode hoveredNode = tree.GetNodeAt(new Point(e.X, e.Y));
                // The tooltip is set again only when the hovered node's text differs from the
                // current one; over empty space the last tooltip stays.
                if (hoveredNode != null && _toolTip.GetToolTip(tree) != hoveredNode.ToolTipText)
                {
                    _toolTip.SetToolTip(tree, hoveredNode.ToolTipText);
                }
            }
        }

        private void NetworkViewAfterSelect(object sender, TreeViewEventArgs e)
        {
            // The wait cursor is shown while the controller handles the selection and is reset to
            // the arrow afterwards.
            Cursor.Current = Cursors.WaitCursor;
            TreeNode selectedNode = e.Node;
            this._controller.SelectNetworkNode(selectedNode);
            Cursor.Current = Cursors.Arrow;
        }

        private void NetworkViewDragDrop(object sender, DragEventArgs e)
        {
            Point clientPoint = this.PointToClient(new Point(e.X, e.Y));
            TreeNode targetNode = TreeHelperFunctions.GetNodeAtPoint(treeNetwork, clientPoint);
            // A direct cast is used because DragDrop follows only when DragOver set a Move effect,
            // and DragOver sets Move only when the data was a TreeNode.
            TreeNode draggedNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
            this._controller.PerformDragDrop(draggedNode, targetNode);
        }

        private void NetworkViewAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // WinForms passes a null Label when the user cancels the edit or leaves the text
            // unchanged, so the old text is kept and the controller is not asked.
            if (e.Label == null)
            {
                e.CancelEdit = true;
            }
            else if (!this._controller.ChangeText(e.Node, e.Label))
            {
                // If the controller rejects the new text, cancelling the edit restores the node's
                // previous label.
                e.CancelEdit = true;
            }
        }

        private void TreeNetworkDrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            TreeHelperFunctions.DrawTreeNode(e);
        }

        #endregion
    }
}
