/*
 * Shows the groups of one network as a tree, with a network picker above it and a factory-built
 * button panel below it. The tree content comes only from IGroupsViewFactory.BuildTreeGroups. It
 * is rebuilt when the network model raises NetworkChangedEvent or when the user picks another
 * network. The node selected elsewhere is mirrored onto the tree on SelectedNetworkNodeChanged.
 * Selection and drag-and-drop on the tree become calls on NetworkController and GroupsController,
 * and _inDraggingMode decides which of the two selection calls is used while a drag is under way.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using NetworkLayout;

namespace MultiOne.Forms.Network
{
    using CommLayerInterface;

    using Utility;

    /// <summary>
    /// Tab that shows the groups on the network
    /// </summary>
    internal partial class GroupsUserControl : UserControl
    {
        private readonly GroupsViewModel _groupsViewModel;
        private readonly IGroupsViewFactory _groupsFactory;
        /// <summary>
        /// Starts as an empty placeholder and is replaced in InitButtonPanel by the factory's
        /// panel, which InitGroupsList then enables or disables.
        /// </summary>
        private Panel _groupsButtonPanel = new Panel();

        private readonly NetworkController _controller;
        private readonly GroupsController _groupsController;
        private List<string> _expandedNodes = new List<string>();

        /// <summary>
        /// Tree parent of the node picked up in the last drag; the drop handler reads its Tag as
        /// the group the device is moved out of.
        /// </summary>
        private TreeNode _nodeDraggedFrom;
        /// <summary>
        /// If this is true, drag 'n drop events are being passed along
        /// </summary>
        private bool _inDraggingMode;
        internal GroupsUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order of steps matters. The button panel must exist before InitGroups, because
        /// InitGroupsList sets Enabled on it and the factory panel starts disabled. Layout changes
        /// need InitializeComponent to have placed the tree and combo box first.
        /// </summary>
        internal GroupsUserControl(
            GroupsViewModel groupsModel,
            IGroupsViewFactory uiFactory,
            NetworkController controller,
            GroupsController groupsController)
            : this()
        {
            _groupsViewModel = groupsModel;
            _groupsFactory = uiFactory;
            _controller = controller;
            _groupsController = groupsController;

            _groupsViewModel.NetworkModel.NetworkChangedEvent += ViewModelOnNetworkChangedEvent;
            _groupsViewModel.NetworkModel.SelectedNetworkNodeChanged += ViewModelOnSelectedNetworkNodeChanged;
            _groupsViewModel.SupportsGroupsChanged += GroupsViewModelOnSupportsGroupsChanged;

            InitTreeDrawing();
            InitButtonPanel();

            InitGroupsComboBoxVisibility();

            InitGroups();

            this.Text = uiFactory.GetGroupPluralString();
        }

        internal event EventHandler SupportsGroupsChanged;

        /// <summary>
        /// Throws ObjectDisposedException once the control is disposed, instead of reading the view
        /// model.
        /// </summary>
        internal bool SupportsGroups
        {
            get
            {
                CheckDisposedStatus();
                return _groupsViewModel.SupportsGroups;
            }
        }

        /// <summary>
        /// Detaches the three handlers added in the constructor so view model events no longer
        /// reach this control after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _groupsViewModel.NetworkModel.NetworkChangedEvent -= ViewModelOnNetworkChangedEvent;
            _groupsViewModel.NetworkModel.SelectedNetworkNodeChanged -= ViewModelOnSelectedNetworkNodeChanged;
            _groupsViewModel.SupportsGroupsChanged -= GroupsViewModelOnSupportsGroupsChanged;

            base.Dispose(disposing);
        }

        private void CheckDisposedStatus()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        private void ViewModelOnSelectedNetworkNodeChanged(object sender, EventArgs eventArgs)
        {
            Threading.ExecuteAction(InitSelectedDevice, treeGroups);
        }

        private void GroupsViewModelOnSupportsGroupsChanged(object sender, EventArgs eventArgs)
        {
            SupportsGroupsChanged?.Invoke(this, new EventArgs());
        }

        private void ViewModelOnNetworkChangedEvent(object sender, EventArgs eventArgs)
        {
            Threading.ExecuteAction(InitGroups, treeGroups);
        }

        private void InitTreeDrawing()
        {
            treeGroups.DrawMode = TreeViewDrawMode.OwnerDrawText;
            treeGroups.DrawNode += TreeNetworkDrawNode;
        }

        private void InitButtonPanel()
        {
            _groupsButtonPanel = _groupsFactory.BuildButtonPanel();
            tlpGroupsView.Controls.Add(_groupsButtonPanel, 0, 2);
            _groupsButtonPanel.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// For TCP communication the network picker is hidden and the tree moves to row 0 with a
        /// row span of 2. The tree then takes over both the 26-pixel picker row and the fill row,
        /// while the button panel stays in row 2.
        /// </summary>
        private void InitGroupsComboBoxVisibility()
        {
            if (_groupsViewModel.NetworkModel.CommType == CommType.Tcp)
            {
                cboNetworkSelection.Visible = false;
                tlpGroupsView.Controls.Remove(treeGroups);
                tlpGroupsView.Controls.Add(treeGroups, 0, 0);
                tlpGroupsView.SetRowSpan(treeGroups, 2);
            }
        }

        private void InitGroups()
        {
            InitNetworkSelectionCombobox();
            InitGroupsList();
        }

        /// <summary>
        /// The button panel is usable only when a network is selected for grouping. Expanded paths
        /// are recorded before the old nodes are cleared. The factory's top-level nodes are then
        /// copied into the tree between SuspendLayout and ResumeLayout, and every node is expanded.
        /// </summary>
        private void InitGroupsList()
        {
            _groupsButtonPanel.Enabled = _groupsViewModel.SelectedNodeForGroups != null;

            BufferExpandedNodes();

            var groups = _groupsFactory.BuildTreeGroups();

            treeGroups.SuspendLayout();

            treeGroups.Nodes.Clear();

            foreach (TreeNode node in groups.Nodes)
            {
                treeGroups.Nodes.Add(node);
            }

            treeGroups.ResumeLayout();

            ExpandNodes();
        }

        /// <summary>
        /// Walks each top-level node with TreeHelperFunctions.GetNodesRecursive and keeps the
        /// FullPath of every node, at any depth, that is currently expanded.
        /// </summary>
        private void BufferExpandedNodes()
        {
            //buffer expanded nodes
            var treenodes = new List<TreeNode>();
            foreach (TreeNode node in treeGroups.Nodes)
            {
                treenodes.AddRange(TreeHelperFunctions.GetNodesRecursive(node));
            }

            _expandedNodes = treenodes.Where(n => n.IsExpanded).Select(n => n.FullPath).ToList();
        }

        /// <summary>
        /// Collects all nodes the same way as BufferExpandedNodes and calls Expand on each one, so
        /// after a rebuild the whole tree is open.
        /// </summary>
        private void ExpandNodes()
        {
            var treenodes = new List<TreeNode>();
            foreach (TreeNode node in treeGroups.Nodes)
            {
                treenodes.AddRange(TreeHelperFunctions.GetNodesRecursive(node));
            }

            foreach (TreeNode treenode in treenodes)
            {
                treenode.Expand();
            }
        }


        /// <summary>
        /// The SelectedIndexChanged handler is detached while the items are refilled and the
        /// selection restored. This keeps clearing and reselecting from writing back to the view
        /// model or triggering a second InitGroupsList. The handler is attached again at the end.
        /// </summary>
        private void InitNetworkSelectionCombobox()
        {
            cboNetworkSelection.SelectedIndexChanged -= CboNetworkSelectionSelectedIndexChanged;
            cboNetworkSelection.Items.Clear();
            // With no networks available the controller clears its groups and the combo box is
            // left without items.
            if (!_groupsViewModel.AvailableNetworks.Any())
            {
                _groupsController.ClearGroups();
            }

            foreach (NetworkNode network in _groupsViewModel.AvailableNetworks)
            {
                cboNetworkSelection.Items.Add(network);
            }
            cboNetworkSelection.SelectedItem = _groupsViewModel.SelectedNodeForGroups;
            cboNetworkSelection.SelectedIndexChanged += CboNetworkSelectionSelectedIndexChanged;
        }

        private void InitSelectedDevice()
        {
            NetworkNode node = _groupsViewModel.NetworkModel.Network.SelectedNode;

            TreeHelperFunctions.InitSelectedDeviceOnTree(treeGroups, node);
        }

        /// <summary>
        /// A network picked by the user becomes the view model's grouping target, and the tree is
        /// rebuilt for it at once.
        /// </summary>
        private void CboNetworkSelectionSelectedIndexChanged(object sender, EventArgs e)
        {
            _groupsViewModel.SelectedNodeForGroups = cboNetworkSelection.SelectedItem as NetworkNode;
            InitGroupsList();
        }

        private void TreeNetworkDrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            //draws tree in different colors and adds selection rectangle
            TreeHelperFunctions.DrawTreeNode(e);
        }

        private void TreeGroupsAfterSelect(object sender, TreeViewEventArgs e)
        {
            UpdateSelection();
        }

        /// <summary>
        /// Called after every tree selection and on mouse up. A null selected node, from a click on
        /// an empty part of the tree, changes nothing. Outside a drag the controller's
        /// SelectNetworkNode is used. During a drag, DragOver moves the selection along with the
        /// cursor, and only SetViewModelSelectedNode is called.
        /// </summary>
        private void UpdateSelection()
        {
            Cursor.Current = Cursors.WaitCursor;

            TreeNode treeNode = treeGroups.SelectedNode;
            if (treeNode != null) // null when user clicks at the emtpy part of tree
            {
                if (!_inDraggingMode)
                {
                    _controller.SelectNetworkNode(treeNode);
                }
                else
                {
                    _controller.SetViewModelSelectedNode(treeNode);
                }

            }

            Cursor.Current = Cursors.Arrow;
        }


        #region Drag and drop

        /// <summary>
        /// A press outside any node leaves the selection unchanged. A left press on a node the
        /// controller reports as draggable enters drag mode and remembers the node's parent as the
        /// source. It starts the drag with a clone, always offering Move and also Copy when the
        /// view model allows copying to a group. DoDragDrop blocks until the drag ends, so the node
        /// is selected only afterwards.
        /// </summary>
        private void TreeGroupsOnMouseDown(object sender, MouseEventArgs e)
        {
            TreeNode nodeUnderMouse = TreeHelperFunctions.GetNodeAtPoint(treeGroups, new Point(e.X, e.Y));
            if (nodeUnderMouse == null)
            {
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                if (_groupsController.IsDraggable(nodeUnderMouse))
                {
                    _inDraggingMode = true;
                    _nodeDraggedFrom = nodeUnderMouse.Parent;
                    bool allowCopy = _groupsViewModel.CopyToGroupAllowed;
                    DragDropEffects allowedEffects = DragDropEffects.Move;
                    if (allowCopy)
                    {
                        allowedEffects |= DragDropEffects.Copy;
                    }

                    // The clone carries the node's Tag, which the drop handler reads to find the
                    // dragged device.
                    treeGroups.DoDragDrop(nodeUnderMouse.Clone(), allowedEffects);
                }
            }

            treeGroups.SelectedNode = nodeUnderMouse;
        }

        private void TreeGroupsDragDrop(object sender, DragEventArgs e)
        {
            // Drop points arrive in screen coordinates and are converted to tree client
            // coordinates before the target node is looked up. A drop outside any node is ignored.
            var treeLocation = treeGroups.PointToClient(new Point(e.X, e.Y));
            TreeNode dragTo = TreeHelperFunctions.GetNodeAtPoint(treeGroups, treeLocation);
            if (dragTo == null)
            {
                return;
            }

            var droppedOnNode = dragTo.Tag as NetworkNode;

            // extract data from the clone
            var data = e.Data.GetData(typeof(TreeNode)) as TreeNode;
            var droppedNode = data.Tag as NetworkNode;

            // Copy only asks the controller to add the device to the target; the source group is
            // not touched here.
            if (e.Effect == DragDropEffects.Copy)
            {
                _groupsController.AddToGroup(droppedNode, droppedOnNode);
            }
            else
            {
                // For a move the outcome depends on source and target. Dropping on a node tagged
                // with the network root, such as the ungrouped or no-groups header, removes the
                // device from its former group, unless it already came from the root. A source
                // that is a group makes it a MoveToGroup from that group, and any other source
                // becomes a plain AddToGroup.
                var formerParent = _nodeDraggedFrom.Tag as NetworkNode;
                //Drop in root
                if (_groupsViewModel.NetworkModel.Network.Root == droppedOnNode)
                {
                    if (_groupsViewModel.NetworkModel.Network.Root != formerParent)
                    {
                        _groupsController.RemoveFromGroup(formerParent, droppedNode);

                    }
                }
                else if (_groupsViewModel.IsGroup(formerParent))
                {
                    _groupsController.MoveToGroup(droppedNode, formerParent, droppedOnNode);
                }
                else
                {
                    _groupsController.AddToGroup(droppedNode, droppedOnNode);
                }
            }

            //reset drag mode
            _inDraggingMode = false;
        }


        private void TreeGroupsDragOver(object sender, DragEventArgs e)
        {
            // Refuses the drop by default. Only when AllowsDrop accepts the dragged node over the
            // node under the cursor is the effect set: Copy if bit 8 of KeyState is set, Move
            // otherwise. Selecting the target node gives visible feedback, and because drag mode
            // is on, this only updates the view model's selected node.
            e.Effect = DragDropEffects.None;
            //shift key down?
            bool shiftKeyDown = (e.KeyState & 8) > 0;

            var treeLocation = treeGroups.PointToClient(new Point(e.X, e.Y));
            TreeNode treeNodeUnderCursor = TreeHelperFunctions.GetNodeAtPoint(treeGroups, treeLocation);

            if (!(e.Data.GetData(typeof(TreeNode)) is TreeNode treeNodeDragged) || treeNodeUnderCursor == null)
            {
                return;
            }

            if (_groupsController.AllowsDrop(treeNodeDragged, treeNodeUnderCursor))
            {
                // adding or moving
                e.Effect = shiftKeyDown ? DragDropEffects.Copy : DragDropEffects.Move;
                treeGroups.SelectedNode = treeNodeUnderCursor;
            }

        }
        private void TreeGroupsMouseUp(object sender, MouseEventArgs e)
        {
            // Drag mode ends before UpdateSelection, so the final selection goes through
            // SelectNetworkNode.
            _inDraggingMode = false;
            UpdateSelection();
        }

        #endregion
    }
}
