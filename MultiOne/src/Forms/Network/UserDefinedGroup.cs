/*
 * A network node that holds a group name and an observable list of devices. It raises GroupChanged
 * whenever the name is set or the device list reports a change, and NetworkViewModel subscribes to
 * that event for the groups it creates.
 */
using System;
using NetworkLayout;
using Utility.Types;

namespace MultiOne.Forms.Network
{
    internal class UserDefinedGroup : NetworkNode
    {
        #region members

        private string _groupName;
        private readonly ObservableList<DeviceNode> _devices = new ObservableList<DeviceNode>();

        #endregion

        #region constructors

        internal UserDefinedGroup(ProtocolType type)
            : base(type)
        {
            this._devices.ListChanged += this.DevicesOnListChanged;
        }

        #endregion constructors

        #region interface

        internal event EventHandler GroupChanged;

        /// <summary>
        /// These flags are not read here; NetworkViewModel sets SelectNode on each group it
        /// creates.
        /// </summary>
        public Boolean RenamedNode { get; set; }
        public Boolean SelectNode { get; set; }
        public Boolean ExpandedWhileRename { get; set; }

        internal string GroupName
        {
            get
            {
                return this._groupName;
            }

            set
            {
                // Every assignment raises GroupChanged, even when the new name equals the old one.
                this._groupName = value;
                this.InvokeGroupChanged();
            }
        }

        internal ObservableList<DeviceNode> Devices
        {
            get
            {
                return this._devices;
            }
        }

        #endregion interface

        #region private methods

        private void InvokeGroupChanged()
        {
            this.GroupChanged?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Forwards each change of the device list as GroupChanged.
        /// </summary>
        private void DevicesOnListChanged(object sender, EventArgs eventArgs)
        {
            this.InvokeGroupChanged();
        }

        #endregion private methods
    }
}
