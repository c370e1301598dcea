/*
 * Exposes the check boxes of a Windows Forms user control as public properties for their checked
 * value, border status and status message, plus two events whose handlers are stored in private
 * delegate fields. Every accessor first calls EnsureNotDisposed. Setters pass the widget update to
 * Utility.Threading.ExecuteAction with this control, while getters read the check box or status
 * decorator directly. Boolean setters wrap that update between two updating-flag calls, so those
 * three steps must stay in order.
 */
using System;

namespace LordeMex.Features
{
    using System;
    using System.Windows.Forms;
    using Utility;

    /// <summary>
    /// ZentevikFttOsDh operations
    /// </summary>
    public partial class ZentevikFttOsDh : UserControl
    {
        /// <summary>
        /// Occurs when [prolong time infinite value changed].
        /// </summary>
        public event EventHandler ProlongTimeInfiniteChanged
        {
            // Subscribers are combined into prolongTimeChangedHandler; removing a handler that was
            // never added leaves the delegate unchanged.
            add { prolongTimeChangedHandler += value; }
            remove { prolongTimeChangedHandler -= value; }
        }

        /// <summary>
        /// Occurs when [grace fading value changed].
        /// </summary>
        public event EventHandler GraceFadingChanged
        {
            // Subscriptions accumulate in graceFadingChangedHandler in the same way as
            // ProlongTimeInfiniteChanged.
            add { graceFadingChangedHandler += value; }
            remove { graceFadingChangedHandler -= value; }
        }

        ///<summary>
        /// Gets and sets Occupancy
        ///</summary>
        public bool Occupancy
        {
            set
            {
                // Called before the updating flag or widget is touched, so neither changes on a
                // control that EnsureNotDisposed rejects.
                this.EnsureNotDisposed();
                // The updating flag is set before the value write and set again after it; each
                // flag comes from ValueLookup rather than a literal.
                this.SetOccupancyUpdating(ValueLookup.GetValue(2) != 0);
                Utility.Threading.ExecuteAction(() => this.SetOccupancyStatusValue(value), this);
                this.SetOccupancyUpdating(ValueLookup.GetValue(0) != 0);
            }

            get
            {
                this.EnsureNotDisposed();
                // Reads Checked directly on the calling thread, without going through
                // ExecuteAction.
                return chkOccupancy.Checked;
            }
        }

        /// <summary>
        /// Gets and sets OccupancyStatus
        /// </summary>
        public BorderStatus OccupancyStatus
        {
            set
            {
                this.EnsureNotDisposed();
                // Changes only the border status; the checked value and updating flag stay as they
                // are.
                Utility.Threading.ExecuteAction(() => this.SetOccupancyStatusWidgetStatus(value), this);
            }

            get
            {
                this.EnsureNotDisposed();
                return chkOccupancy.WidgetStatus;
            }
        }

        /// <summary>
        /// Gets and sets OccupancyStatusMessage
        /// </summary>
        public string OccupancyStatusMessage
        {
            set
            {
                this.EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => this.SetOccupancyStatusStatusMessage(value), this);
            }

            get
            {
                this.EnsureNotDisposed();
                // The message is kept on the status decorator, not on the check box itself.
                return _occupancyStatusDecorator.StatusMessage;
            }
        }

        /// <summary>
        /// Gets and sets DaylightBasedControl
        /// </summary>
        public bool DaylightBasedControl
        {
            set
            {
                this.EnsureNotDisposed();
                // Same three-step order as Occupancy: set the flag, write the value through
                // ExecuteAction, then set the flag again.
                this.SetDaylightBasedControlUpdating(ValueLookup.GetValue(2) != 0);
                Utility.Threading.ExecuteAction(() => this.SetDaylightBasedControlValue(value), this);
                this.SetDaylightBasedControlUpdating(ValueLookup.GetValue(0) != 0);
            }

            get
            {
                this.EnsureNotDisposed();
                return chkDaylightBasedControl.Checked;
            }
        }

        /// <summary>
        /// Gets and sets DaylightBasedControlStatus
        /// </summary>
        public BorderStatus DaylightBasedControlStatus
        {
            set
            {
                this.EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => this.SetDaylightBasedControlWidgetStatus(value), this);
            }

            get
            {
                this.EnsureNotDisposed();
                // Status is read from the check box's WidgetStatus, the same widget the setter
                // updates.
                return chkDaylightBasedControl.WidgetStatus;
            }
        }

        /// <summary>
        /// Gets and sets DaylightBasedControlStatusMessage
        /// </summary>
        public string DaylightBasedControlStatusMessage
        {
            set
            {
                this.EnsureNotDisposed();
                Utility.Threading.ExecuteAction(() => this.SetDaylightBasedControlStatusMessage(value), this);
            }

            get
            {
                this.EnsureNotDisposed();
                return _daylightBasedControlStatusDecorator.StatusMessage;
            }
        }

        /// <summary>
        /// Gets and sets LedIndicator
        /// </summary>
        public bool LedIndicator
        {
            set
            {
                this.EnsureNotDisposed();
                // Brackets the LedIndicator write with the updating flag, as the other boolean
                // setters do.
                this.SetLedIndicatorUpdating(ValueLookup.GetValue(2) != 0);
                Utility.Threading.ExecuteAction(() => this.SetLedIndicatorValue(value), this);
                this.SetLedIndicatorUpdating(ValueLookup.GetValue(0) != 0);
            }

            get
            {
                this.EnsureNotDisposed();
                // Returns the current Checked state of chkLedIndicator.
                return chkLedIndicator.Checked;
            }
        }
    }
}
