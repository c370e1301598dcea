/*
 * Holds the network layout, a list of virtual devices and a dictionary of user-defined groups, and
 * turns changes to them into events for the view. Changes from the virtual device list, the group
 * dictionary, the network root and each group created here all raise NetworkChangedEvent; a change
 * of the network's selected node raises SelectedNetworkNodeChanged. Group names come from a
 * counter that only grows. RenameNodeEvent asks the view to edit its selected node, and
 * ViewModelChanged is raised only through InvokeViewModelChanged.
 */
using System;
using CommLayerInterface;
using NetworkLayout;
using Utility.Types;

namespace MultiOne.Forms.Network
{
    internal class NetworkViewModel
    {
        #region members

        private readonly NetworkLayout.NetworkLayout _network;

        /// <summary>
        /// Starts at 0 and grows by one for each group created, so the first group is named
        /// "User-defined group 0" and a number is never reused.
        /// </summary>
        private int _nextAvailableGroupNumber;

        private readonly ObservableList<DeviceNode> _virtualDevices = new ObservableList<DeviceNode>();

        private readonly ObservableDictionary<string, UserDefinedGroup> _userDefinedGroups = new ObservableDictionary<string, UserDefinedGroup>();

        #endregion

        #region constructors

        internal NetworkViewModel(NetworkLayout.NetworkLayout network, CommType commType)
        {
            CommType = commType;

            if (network == null)
            {
                throw new ArgumentNullException("network");
            }

            this._network = network;
            this._virtualDevices.ListChanged += VirtualDevicesOnListChanged;
            this._userDefinedGroups.DictionaryChanged += UserDefinedGroupsOnDictionaryChanged;
            this._network.Root.NodeChanged += NetworkChanged;
            this._network.SelectedNodeChanged += this.NetworkOnSelectedNodeChanged;
        }

        #endregion constructors

        #region interface

        internal event EventHandler NetworkChangedEvent;
        internal event EventHandler SelectedNetworkNodeChanged;
        internal event EventHandler ViewModelChanged;
        internal event EventHandler RenameNodeEvent;
        public CommType CommType { get; }

        internal NetworkLayout.NetworkLayout Network
        {
            get
            {
                return this._network;
            }
        }

        internal ObservableList<DeviceNode> VirtualDevices
        {
            get
            {
                return this._virtualDevices;
            }
        }

        internal ObservableDictionary<string, UserDefinedGroup> UserDefinedGroups
        {
            get
            {
                return this._userDefinedGroups;
            }
        }

        /// <summary>
        /// Keeps generating groups until the name is not yet a key, and each attempt uses up a
        /// number. Example: with the counter at 3 and a key "User-defined group 3" already present,
        /// the group that is added is named "User-defined group 4".
        /// </summary>
        internal void AddNewUserDefinedGroup()
        {
            UserDefinedGroup name = this.GetNewUserdefinedGroup();
            while (this.UserDefinedGroups.ContainsKey(name.GroupName))
            {
                name = this.GetNewUserdefinedGroup();
            }
            this.UserDefinedGroups.Add(name.GroupName, name);
        }

        internal void UpdateGroups()
        {
            this.InvokeNetworkChangedEvent();
        }

        /// <summary>
        /// The group is added to the dictionary before it gets the device, and NetworkChangedEvent
        /// is then raised directly.
        /// </summary>
        internal void AddToNewUserDefinedGroup(DeviceNode dev)
        {

            UserDefinedGroup newGroup = this.GetNewUserdefinedGroup();
            this.UserDefinedGroups.Add(newGroup.GroupName, newGroup);
            newGroup.Devices.Add(dev);
            this.InvokeNetworkChangedEvent();
        }

        /// <summary>
        /// The handler is removed before the group is dropped, so later changes to that group raise
        /// no more events; an unknown name does nothing.
        /// </summary>
        internal void RemoveUserDefinedGroup(string name)
        {
            if (this.UserDefinedGroups.ContainsKey(name))
            {
                this.UserDefinedGroups[name].GroupChanged -= this.UserDefinedGroupChanged;
                this.UserDefinedGroups.Remove(name);
                this.InvokeNetworkChangedEvent();
            }
        }

        /// <summary>
        /// The network control handles this event by starting label editing on its selected tree
        /// node.
        /// </summary>
        internal void RenameUserDefinedGroup()
        {
            this.InvokeRenameNodeEvent();
        }

        /// <summary>
        /// Returns the direct parent of the node, searching from the root. Example: for root → A →
        /// B, B gives A and A gives the root. The result is null when the node is the root itself
        /// or is not found.
        /// </summary>
        internal NetworkNode GetNetworkForNode(NetworkNode node)
        {
            NetworkNode mainNetwork = this._network.Root;

            NetworkNode network = this.GetParentNode(node, mainNetwork);

            return network;
        }

        protected void InvokeViewModelChanged()
        {
            this.ViewModelChanged?.Invoke(this, new EventArgs());
        }

        #endregion interface

        #region private methods

        private NetworkNode GetParentNode(NetworkNode nodeToFind, NetworkNode parentToLookThrough)
        {
            // Searches depth first, and the first match below a child is returned at once without
            // looking at later siblings.
            foreach (NetworkNode node in parentToLookThrough.Nodes)
            {
                if (node == nodeToFind)
                {
                    // return and start finishing
                    return parentToLookThrough;
                }
                else
                {
                    NetworkNode parentCandidate = this.GetParentNode(nodeToFind, node);
                    if (parentCandidate != null)
                    {
                        // return and start finishing
                        return parentCandidate;
                    }
                }
            }

            // true only if nodeTofind was not found
            return null;
        }

        /// <summary>
        /// The group uses the root's protocol type and is marked with SelectNode. The view model
        /// subscribes to its GroupChanged, so changes to its name or devices raise
        /// NetworkChangedEvent.
        /// </summary>
        private UserDefinedGroup GetNewUserdefinedGroup()
        {
            UserDefinedGroup newGroup = new UserDefinedGroup(this.Network.Root.Type);
            newGroup.SelectNode = true;
            newGroup.GroupName = string.Format("User-defined group {0}", this._nextAvailableGroupNumber);
            this._nextAvailableGroupNumber++;
            newGroup.GroupChanged += this.UserDefinedGroupChanged;
            return newGroup;
        }

        private void InvokeNetworkChangedEvent()
        {
            this.NetworkChangedEvent?.Invoke(this, new EventArgs());
        }

        private void InvokeRenameNodeEvent()
        {
            this.RenameNodeEvent?.Invoke(this, new EventArgs());
        }

        private void UserDefinedGroupChanged(object sender, EventArgs eventArgs)
        {
            this.InvokeNetworkChangedEvent();
        }

        private void VirtualDevicesOnListChanged(object sender, EventArgs eventArgs)
        {
            this.InvokeNetworkChangedEvent();
        }

        private void UserDefinedGroupsOnDictionaryChanged(object sender, EventArgs eventArgs)
        {
            this.InvokeNetworkChangedEvent();
        }

        private void NetworkChanged(object sender, EventArgs eventArgs)
        {
            this.InvokeNetworkChangedEvent();
        }

        private void NetworkOnSelectedNodeChanged(object sender, EventArgs eventArgs)
        {
            this.SelectedNetworkNodeChanged?.Invoke(this, new EventArgs());
        }

        #endregion private methods
    }
}
