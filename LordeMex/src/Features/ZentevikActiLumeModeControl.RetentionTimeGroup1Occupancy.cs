/*
 * Exposes three settings of the mode control (grace fading, retention time and group 1 occupancy
 * mode) as public properties backed by child widgets: chkGraceFading, two combo boxes, and
 * decorators that hold the status messages. Every accessor calls ThrowIfDisposed first. All
 * setters, and the getters of the two index properties, run their widget access inside
 * Utility.Threading.ExecuteAction with this control passed along. The status and message getters
 * read their widgets directly. The two int properties map to a combo box SelectedIndex, so callers
 * exchange list positions, not the values shown.
 */
namespace LordeMex.Features
{
    /// <summary>
    /// Defines the <see cref="ZentevikActiLumeModeControl" />
    /// </summary>
    public partial class ZentevikActiLumeModeControl : ZentevikActiLumeParentControl
    {
        #region Properties

        /// <summary>
        /// Gets or sets the GraceFadingStatus
        /// </summary>
        public BorderStatus GraceFadingStatus
        {
            get
            {
                // Reads the widget directly rather than through ExecuteAction, unlike the setter
                // below.
                ThrowIfDisposed();
                return chkGraceFading.WidgetStatus;
            }

            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    // Checked again inside the delegate because the control may have been disposed
                    // between the outer check and the moment the delegate runs.
                    ThrowIfDisposed();
                    chkGraceFading.WidgetStatus = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the GraceFadingStatusMessage
        /// </summary>
        public string GraceFadingStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                // The text lives on _graceFadingDecorator, not on the widget, so a status and its
                // message are stored separately and can be changed independently.
                return _graceFadingDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    ThrowIfDisposed();
                    _graceFadingDecorator.StatusMessage = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the RetentionTime
        /// </summary>
        public int RetentionTime
        {
            get
            {
                ThrowIfDisposed();
                // Starts at 0 and is returned unchanged unless the delegate assigns it before
                // ExecuteAction returns, so a delegate that has not run yields index 0.
                int selectedIndex = 0;
                Utility.Threading.ExecuteAction(() =>
                {
                    ThrowIfDisposed();
                    // A list position, not a duration: with three items loaded, selecting the last
                    // one returns 2.
                    selectedIndex = cboRetentionTime.SelectedIndex;
                }, this);
                return selectedIndex;
            }

            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    ThrowIfDisposed();
                    // The valid range depends on the items loaded into cboRetentionTime; for
                    // example, 1 selects the second entry.
                    cboRetentionTime.SelectedIndex = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the RetentionTimeStatus
        /// </summary>
        public BorderStatus RetentionTimeStatus
        {
            get
            {
                ThrowIfDisposed();
                return cboRetentionTime.WidgetStatus;
            }

            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    ThrowIfDisposed();
                    cboRetentionTime.WidgetStatus = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the RetentionTimeStatusMessage
        /// </summary>
        public string RetentionTimeStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                return _retentionTimeDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    ThrowIfDisposed();
                    _retentionTimeDecorator.StatusMessage = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the Group1OccupancyMode
        /// </summary>
        public int Group1OccupancyMode
        {
            get
            {
                ThrowIfDisposed();
                // Same default as RetentionTime: 0 is returned if the delegate has not assigned
                // the index.
                int selectedIndex = 0;
                Utility.Threading.ExecuteAction(() =>
                {
                    ThrowIfDisposed();
                    selectedIndex = cboGroup1OccupancyMode.SelectedIndex;
                }, this);
                return selectedIndex;
            }

            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    ThrowIfDisposed();
                    // Assigns a position in cboGroup1OccupancyMode; 0 selects the first mode in
                    // the list.
                    cboGroup1OccupancyMode.SelectedIndex = value;
                }, this);
            }
        }

        /// <summary>
        /// Gets or sets the Group1OccupancyModeStatus
        /// </summary>
        public BorderStatus Group1OccupancyModeStatus
        {
            get
            {
                ThrowIfDisposed();
                return cboGroup1OccupancyMode.WidgetStatus;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    ThrowIfDisposed();
                    cboGroup1OccupancyMode.WidgetStatus = value;
                }, this);
            }
        }


        /// <summary>
        /// Gets or sets the Group1OccupancyModeStatusMessage
        /// </summary>
        public string Group1OccupancyModeStatusMessage
        {
            get
            {
                ThrowIfDisposed();
                // Like the other message getters, this returns the decorator's text without
                // ExecuteAction.
                return _group1OccupancyModeDecorator.StatusMessage;
            }
            set
            {
                ThrowIfDisposed();
                Utility.Threading.ExecuteAction(() =>
                {
                    ThrowIfDisposed();
                    // Only the message changes here; the border status is set separately through
                    // Group1OccupancyModeStatus.
                    _group1OccupancyModeDecorator.StatusMessage = value;
                }, this);
            }
        }

        #endregion
    }
}
