/*
 * Exposes the widget's LED indicator, occupancy mode and field task level controls as public
 * properties, each paired with a status colour and a status message. Every accessor first calls
 * EnsureNotDisposed. Getters read the child control or decorator directly. Setters never touch the
 * control themselves: they wrap a private Set... method in an Action and pass it, with this
 * control, to Threading.ExecuteAction. The field task level value, minimum, maximum and inner
 * minimum setters also surround that call with two SetUpdateMode calls.
 */
using System;
using System.Windows.Forms;

using Utility;

namespace LordeMex.Features
{
    public partial class ZentevikFttOsDh : UserControl
    {
        #region Public methods to access fields of the widget

        /// <summary>LED Indicator State Status Color</summary>
        public BorderStatus LedIndicatorStatus
        {
            get { this.EnsureNotDisposed(); return chkLedIndicator.WidgetStatus; }
            // The value is captured by the lambda, so SetLedIndicatorWidgetStatus receives exactly
            // what the caller assigned, whenever ExecuteAction runs it.
            set { this.EnsureNotDisposed(); Threading.ExecuteAction(new Action(() => this.SetLedIndicatorWidgetStatus(value)), this); }
        }

        /// <summary>LED Indicator State Status Message</summary>
        public string LedIndicatorStatusMessage
        {
            // The message comes from the decorator field, not from chkLedIndicator, so it is read
            // and written separately from the border colour.
            get { this.EnsureNotDisposed(); return _ledIndicatorStatusDecorator.StatusMessage; }
            set { this.EnsureNotDisposed(); Threading.ExecuteAction(new Action(() => this.SetLedIndicatorStatusMessage(value)), this); }
        }

        /// <summary>Occupancy Mode index</summary>
        public byte OccupancyMode
        {
            // SelectedValue is an object, so this unboxing cast only succeeds when it holds a
            // boxed byte; a null or another boxed type such as int throws instead of converting.
            get { this.EnsureNotDisposed(); return (byte)cboOccupancyMode.SelectedValue; }
            set { this.EnsureNotDisposed(); Threading.ExecuteAction(new Action(() => this.SetOccupancyModeValue(value)), this); }
        }

        /// <summary>Occupancy Mode Status Color</summary>
        public BorderStatus OccupancyModeStatus
        {
            get { this.EnsureNotDisposed(); return cboOccupancyMode.WidgetStatus; }
            set { this.EnsureNotDisposed(); Threading.ExecuteAction(new Action(() => this.SetOccupancyModeWidgetStatus(value)), this); }
        }

        /// <summary>Occupancy Mode Status Message</summary>
        public string OccupancyModeStatusMessage
        {
            get { this.EnsureNotDisposed(); return _occupancyModeStatusDecorator.StatusMessage; }
            set { this.EnsureNotDisposed(); Threading.ExecuteAction(new Action(() => this.SetOccupancyModeStatusMessage(value)), this); }
        }

        /// <summary>Field Task level</summary>
        public int FieldTaskLevel
        {
            get { this.EnsureNotDisposed(); return slrFieldTaskLevel.Value; }
            set
            {
                this.EnsureNotDisposed();
                // Assigning the current value does nothing, so no update-mode calls happen. For
                // example, with the slider at 5, setting 5 returns at once, while setting 7 runs
                // all three steps.
                if (slrFieldTaskLevel.Value != value)
                {
                    // The value change is bracketed by two SetUpdateMode calls, whose flags are
                    // ValueLookup.GetValue(2) and then GetValue(0), each compared with zero. The
                    // order must stay as shown: first flag, then the marshalled change, then the
                    // second flag.
                    this.SetUpdateMode(ValueLookup.GetValue(2) != 0);
                    Threading.ExecuteAction(new Action(() => this.SetFieldTaskLevelValue(value)), this);
                    this.SetUpdateMode(ValueLookup.GetValue(0) != 0);
                }
            }
        }

        /// <summary>Field Task level UI Element Status Color</summary>
        public BorderStatus FieldTaskLevelStatus
        {
            get { this.EnsureNotDisposed(); return slrFieldTaskLevel.WidgetStatus; }
            set { this.EnsureNotDisposed(); Threading.ExecuteAction(new Action(() => this.SetFieldTaskLevelWidgetStatus(value)), this); }
        }

        /// <summary>Field Task level UI Element Status Message</summary>
        public string FieldTaskLevelStatusMessage
        {
            get { this.EnsureNotDisposed(); return _fieldTaskLevelDecorator.StatusMessage; }
            set { this.EnsureNotDisposed(); Threading.ExecuteAction(new Action(() => this.SetFieldTaskLevelStatusMessage(value)), this); }
        }

        /// <summary>Field Task level minimum value</summary>
        public int FieldTaskLevelMin
        {
            get { this.EnsureNotDisposed(); return slrFieldTaskLevel.Minimum; }
            set
            {
                this.EnsureNotDisposed();
                // Unlike FieldTaskLevel, this setter has no equality check, so the bracketing
                // SetUpdateMode calls run on every assignment, even an unchanged one.
                this.SetUpdateMode(ValueLookup.GetValue(2) != 0);
                Threading.ExecuteAction(new Action(() => this.SetFieldTaskLevelMinimum(value)), this);
                this.SetUpdateMode(ValueLookup.GetValue(0) != 0);
            }
        }

        /// <summary>Field Task level maximum value</summary>
        public int FieldTaskLevelMax
        {
            get { this.EnsureNotDisposed(); return slrFieldTaskLevel.Maximum; }
            set
            {
                this.EnsureNotDisposed();
                this.SetUpdateMode(ValueLookup.GetValue(2) != 0);
                Threading.ExecuteAction(new Action(() => this.SetFieldTaskLevelMaximum(value)), this);
                this.SetUpdateMode(ValueLookup.GetValue(0) != 0);
            }
        }

        /// <summary>Field Task level inner minimum value</summary>
        public int FieldTaskLevelInnerMin
        {
            get { this.EnsureNotDisposed(); return slrFieldTaskLevel.InnerMinValue; }
            set
            {
                this.EnsureNotDisposed();
                // InnerMinValue is a separate slider property from Minimum, with its own Set
                // method, but it uses the same bracketed update sequence.
                this.SetUpdateMode(ValueLookup.GetValue(2) != 0);
                Threading.ExecuteAction(new Action(() => this.SetFieldTaskLevelInnerMinValue(value)), this);
                this.SetUpdateMode(ValueLookup.GetValue(0) != 0);
            }
        }

        #endregion
    }
}
