using System;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// What the pieces of <see cref="ZentevikTwDynadimmerTableControl"/> call and none holds: the
    /// members of <see cref="IDynadimmerCommon"/> it lacks, the events its pieces raise, the
    /// show/enable states and the handlers its designer attaches, as the Dynadimmer table control
    /// has them.
    /// </summary>
    public partial class ZentevikTwDynadimmerTableControl
    {
        public event EventHandler<EventArgs> MidnightLineChanged;
        public event EventHandler TimeBasedChanged;
        public event EventHandler OverrideChanged;

        // Raised by the pieces' Invoke methods: a scene added, deleted, read, a value changed and a
        // time, percent or brightness value to validate.
        public event EventHandler RowAdded;
        public event EventHandler RowDeleted;
        public event EventHandler ReadRequested;
        public event EventHandler ValueChanged;
        public event EventHandler TimeValueValidating;
        public event EventHandler PercentValueValidating;
        public event EventHandler BrightnessValueValidating;

        public bool EnablingAllowed
        {
            get { CheckDisposedStatus(); return _enablingAllowed; }
            set
            {
                CheckDisposedStatus();
                _enablingAllowed = value;
                Threading.ExecuteAction(UpdateControls, this);
            }
        }

        public bool ConfiguringAllowed
        {
            get { CheckDisposedStatus(); return _configuringAllowed; }
            set
            {
                CheckDisposedStatus();
                _configuringAllowed = value;
                Threading.ExecuteAction(UpdateControls, this);
            }
        }

        /// <summary>
        /// The midnight line, clipped to the range of its up/down, as the location's width.
        /// </summary>
        public int MidnightLine
        {
            get { CheckDisposedStatus(); return _locationVm.Width; }
            set
            {
                CheckDisposedStatus();
                decimal upDownMin = 0, upDownMax = 0;
                Threading.ExecuteAction(() => upDownMin = zentevikNumericUpDown1.Minimum, this);
                Threading.ExecuteAction(() => upDownMax = zentevikNumericUpDown1.Maximum, this);
                int midnightLine = Convert.ToInt32(Validation.Clip(value, upDownMin, upDownMax));
                Threading.ExecuteAction(() => zentevikNumericUpDown1.Value = midnightLine, this);
                _locationVm.Width = midnightLine;
                MidnightLineChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public BorderStatus MidnightLineStatus
        {
            get { CheckDisposedStatus(); return locationGroupBox.WidgetStatus; }
            set
            {
                CheckDisposedStatus();
                Threading.ExecuteAction(() => locationGroupBox.WidgetStatus = value, this);
            }
        }

        /// <summary>
        /// As in the Dynadimmer table: the switches follow their Show flags and the rights; the
        /// override note shows where the interface selection handles the override; the midnight
        /// line applies only to a schedule that is not time based.
        /// </summary>
        private void UpdateControls()
        {
            chkEnabled.Visible = _showEnabled;
            chkEnabled.Enabled = _enablingAllowed;
            chkTimeBased.Visible = _showTimeBased;
            chkOverride.Visible = _dynadimOverride && !_overrideHandledByInterfaceSelection;
            tlpOverrideNote.Visible = _dynadimOverride && _overrideHandledByInterfaceSelection;
            chkTimeBased.Enabled = _configuringAllowed;
            chkOverride.Enabled = _configuringAllowed;
            scheduleGroupBox.Enabled = _configuringAllowed;
            locationGroupBox.Enabled = _configuringAllowed && !chkTimeBased.Checked;
        }

        /// <summary>
        /// The grid was read back into the schedule.
        /// </summary>
        private void InvokeOnValuesChanged() => ValuesChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// A scene is asked for.
        /// </summary>
        private void InvokeOnAddScene() => AddSceneEvent?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// The schedule is read back from the grid.
        /// </summary>
        private void UpdateSceneValues() => InitValuesFromGrid();

        private void btnNewSchedule_Click(object sender, EventArgs e) => NewScheduleEvent?.Invoke(this, EventArgs.Empty);

        private void chkEnabled_CheckChangedEvent(object sender, EventArgs e) => FeatureEnabledChanged?.Invoke(this, EventArgs.Empty);

        private void chkOverride_CheckChangedEvent(object sender, EventArgs e) => OverrideChanged?.Invoke(this, EventArgs.Empty);

        private void chkTimeBased_CheckChangedEvent(object sender, EventArgs e)
        {
            UpdateControls();
            TimeBasedChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
