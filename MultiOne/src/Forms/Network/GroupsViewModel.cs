/*
 * Keeps the list of network nodes that the groups view can choose from, and the one currently
 * chosen, in step with the wrapped network model. The constructor subscribes to the model's change
 * event, builds the list, then picks a selection, so the selection always comes from the freshly
 * built list. Each change event repeats that rebuild-then-select pair. IsGroup and
 * GetGroupForDevice read the Groups of the chosen node, and a real change of SupportsGroups raises
 * its own event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommLayerInterface;
using NetworkLayout;

namespace MultiOne.Forms.Network
{
    internal class GroupsViewModel
    {
        private readonly NetworkViewModel _networkModel;
        /// <summary>
        /// Rebuilt in place rather than replaced, so the same instance handed out by
        /// AvailableNetworks shows every later rebuild.
        /// </summary>
        private readonly List<NetworkNode> _availableNetworks = new List<NetworkNode>();
        private bool _supportsGroups;

        internal GroupsViewModel(NetworkViewModel network, bool supportsGroups = true)
        {
            _networkModel = network;
            _networkModel.NetworkChangedEvent += NetworkModelOnNetworkChangedEvent;
            InitAvailableNodesForSelection();
            InitSelectedNode();
            // Set through the property while the field is still false, so passing true goes
            // through the raise path; no handler can be attached before the constructor returns,
            // so nobody is notified of the initial value.
            SupportsGroups = supportsGroups;
        }

        internal event EventHandler SupportsGroupsChanged;

        internal NetworkNode SelectedNodeForGroups { get; set; }

        internal bool SupportsGroups
        {
            get { return _supportsGroups; }
            set
            {
                if (_supportsGroups != value)
                {
                    _supportsGroups = value;
                    InvokeSupportsGroupsChanged();
                }
            }
        }

        internal bool CopyToGroupAllowed { get; set; }

        internal IEnumerable<NetworkNode> AvailableNetworks
        {
            get { return _availableNetworks; }
        }

        internal NetworkViewModel NetworkModel
        {
            get { return _networkModel; }
        }

        internal bool IsGroup(NetworkNode node)
        {
            return SelectedNodeForGroups.Groups.Contains(node);
        }

        internal NetworkNode GetGroupForDevice(NetworkNode node)
        {
            foreach (var group in SelectedNodeForGroups.Groups)
            {
                if (group.Nodes.Contains(node))
                {
                    return group;
                }
            }
            return null;
        }

        /// <summary>
        /// Keeps the current selection if the rebuilt list still contains it, otherwise falls back
        /// to the first entry; with an empty list the previous selection is left as it was.
        /// </summary>
        private void InitSelectedNode()
        {
            if (_availableNetworks.Any())
            {
                if (SelectedNodeForGroups == null)
                {
                    SelectedNodeForGroups = _availableNetworks[0];
                }
                else
                {
                    if (!_availableNetworks.Contains(SelectedNodeForGroups))
                    {
                        SelectedNodeForGroups = _availableNetworks[0];
                    }
                }
            }
        }

        private void InitAvailableNodesForSelection()
        {
            _availableNetworks.Clear();
            // For Bluetooth only the first child of the root is offered; for any other comm type
            // each root child whose address is a ZigbeeNetworkAddress is offered, in root order.
            if (_networkModel.CommType == CommType.Bluetooth)
            {
                if (_networkModel.Network.Root.HasNodes)
                {
                    _availableNetworks.Add(_networkModel.Network.Root.Nodes.First());
                }
            }
            else
            {
                foreach (var node in _networkModel.Network.Root.Nodes)
                {
                    if (node.Address is ZigbeeNetworkAddress)
                    {
                        _availableNetworks.Add(node);
                    }
                }
            }            
        }

        private void NetworkModelOnNetworkChangedEvent(object sender, EventArgs eventArgs)
        {
            InitAvailableNodesForSelection();
            InitSelectedNode();
        }

        private void InvokeSupportsGroupsChanged()
        {
            if (SupportsGroupsChanged != null)
            {
                SupportsGroupsChanged(this, new EventArgs());
            }
        }
    }
}
