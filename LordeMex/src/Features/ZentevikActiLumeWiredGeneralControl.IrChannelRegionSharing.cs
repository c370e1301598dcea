/*
 * Exposes three combo boxes on this control, the IR channel, deployment region and occupancy
 * sharing, as properties for their selected index and border status. The IR channel and region
 * also have a status message, held on separate decorator fields rather than on the combo boxes.
 * Every accessor calls ThrowIfDisposed first. All setters and the index getters do their combo box
 * work inside Utility.Threading.ExecuteAction with this control. The status and message getters
 * read directly on the calling thread.
 */
namespace LordeMex.Features
{
    public partial class ZentevikActiLumeWiredGeneralControl : ZentevikActiLumeParentControl
    {
        /// <summary>
        /// Index into cboIrChannel's items, not an item value. The setter passes the number through
        /// unchecked, so range handling is left to the combo box.
        /// </summary>
        public int IrChannel
        {
            get
            {
                this.ThrowIfDisposed();
                // selectedIndex starts from this lookup and is returned as is unless the action runs the
                // lambda before ExecuteAction returns, so the getter depends on that ordering.
                int selectedIndex = ValueLookup.ltj(2);
                Utility.Threading.ExecuteAction(() =>
                {
                    selectedIndex = cboIrChannel.SelectedIndex;
                }, this);
                return selectedIndex;
            }

            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    // Captured value is written inside the action, so the assignment takes effect
                    // only when ExecuteAction runs the lambda.
                    cboIrChannel.SelectedIndex = value;
                }, this);
            }
        }

        public BorderStatus IrChannelStatus
        {
            get
            {
                this.ThrowIfDisposed();
                // Unlike the setter, this read skips ExecuteAction, so it runs on whatever thread
                // calls the getter.
                return cboIrChannel.WidgetStatus;
            }

            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    cboIrChannel.WidgetStatus = value;
                }, this);
            }
        }

        public string IrChannelStatusMessage
        {
            get
            {
                this.ThrowIfDisposed();
                // The message is kept on _irChannelDecorator, so it is separate from
                // cboIrChannel's WidgetStatus and the two can be set independently.
                return _irChannelDecorator.StatusMessage;
            }

            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    _irChannelDecorator.StatusMessage = value;
                }, this);
            }
        }

        /// <summary>
        /// Region selection as an index into cboRegion, with the same read and write path as
        /// IrChannel.
        /// </summary>
        public int DeploymentRegion
        {
            get
            {
                this.ThrowIfDisposed();
                // Same pattern as IrChannel: selectedIndex keeps the lookup value unless the lambda has run.
                int selectedIndex = ValueLookup.ltj(2);
                Utility.Threading.ExecuteAction(() =>
                {
                    selectedIndex = cboRegion.SelectedIndex;
                }, this);
                return selectedIndex;
            }

            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    cboRegion.SelectedIndex = value;
                }, this);
            }
        }

        public BorderStatus DeploymentRegionStatus
        {
            get
            {
                this.ThrowIfDisposed();
                // Direct read on the calling thread, same as IrChannelStatus.
                return cboRegion.WidgetStatus;
            }

            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    cboRegion.WidgetStatus = value;
                }, this);
            }
        }

        public string DeploymentRegionStatusMessage
        {
            get
            {
                this.ThrowIfDisposed();
                // The message lives on _regionDecorator, apart from cboRegion's WidgetStatus.
                return _regionDecorator.StatusMessage;
            }

            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    _regionDecorator.StatusMessage = value;
                }, this);
            }
        }

        /// <summary>
        /// Sharing setting as an index into cboOccupancySharing. This file gives it a status but no
        /// status message property.
        /// </summary>
        public int OccupancySharing
        {
            get
            {
                this.ThrowIfDisposed();
                // Same pattern as IrChannel: selectedIndex keeps the lookup value unless the lambda has run.
                int selectedIndex = ValueLookup.ltj(2);
                Utility.Threading.ExecuteAction(() =>
                {
                    selectedIndex = cboOccupancySharing.SelectedIndex;
                }, this);
                return selectedIndex;
            }

            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    cboOccupancySharing.SelectedIndex = value;
                }, this);
            }
        }

        public BorderStatus OccupancySharingStatus
        {
            get
            {
                this.ThrowIfDisposed();
                // Read directly, while the setter below goes through ExecuteAction, matching the
                // other status properties.
                return cboOccupancySharing.WidgetStatus;
            }

            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    cboOccupancySharing.WidgetStatus = value;
                }, this);
            }
        }
    }
}
