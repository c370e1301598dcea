// ReSharper disable SuggestVarOrType_BuiltInTypes

#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#endregion

namespace LordeMex.Features
{
    /// <summary>
    ///     Control representing PTZ widget control
    /// </summary>
    [ComVisible(false)]
    public class ZentevikMotorControlControl : UserControl
    {
        //Motor control structure objects representing all the objects inside widget
        private readonly MotorControlBinding[] _motorControls;
        //Data structure which keeps all properties of control apart from UI properties
        private readonly MotorControlData[] _motorData;
        /// <summary>
        /// Starts false, so the constructor's call to ConfigAllowedChanged leaves every direct
        /// child of tlpMotorControl disabled until ConfiguringAllowed is set to true.
        /// </summary>
        private bool _configuringAllowed;
        /// <summary>
        /// While true, every widget change handler returns at once: nothing is written back into
        /// _motorData and no public event is raised. SuspendEvents and ResumeEvents set and clear
        /// it. It is a plain flag, not a counter, so nested suspend and resume pairs do not stack,
        /// and the first ResumeEvents turns handling back on.
        /// </summary>
        private bool _suspendUpdate;

        /// <summary>
        /// Outer grid holding the labels, checkboxes, sliders and the nine small speed panels.
        /// ConfigAllowedChanged walks only its direct children. The speed combos sit inside
        /// tableLayoutPanel1 to tableLayoutPanel9, so they follow their panel's Enabled state
        /// rather than being switched one by one.
        /// </summary>
        private TableLayoutPanel tlpMotorControl;
        private ZentevikCheckBox chkEnableTilt;
        private ZentevikLabel lblMinPanRange;
        private ZentevikCheckBox chkEnablePan;
        private ZentevikLabel lblCurrentTiltSpeed;
        private ZentevikLabel lblMaxTiltSpeed;
        private ZentevikLabel lblMinTiltspeed;
        private ZentevikLabel lblTiltFullRangeSteps;
        private ZentevikLabel lblMaxTiltRangeLabel;
        private ZentevikLabel lblMinTiltRangeLabel;
        private ZentevikCheckBox chkEnableZoom;
        private ZentevikLabel lblCurrentPanSpeed;
        private ZentevikLabel lblMaxPanSpeed;
        private ZentevikLabel lblMinPanSpeed;
        private ZentevikLabel lblPanFullRangeSteps;
        private ZentevikLabel lblMaxPanRange;
        private ZentevikLabel lblMaxZoomRange;
        private ZentevikLabel lblMinZoomRange;
        private ZentevikLabel lblZoomFullRangeSteps;
        private ZentevikLabel lblCurrentZoomSpeed;
        private ZentevikLabel lblMaxZoomSpeed;
        private ZentevikLabel lblMinZoomSpeed;
        private ZentevikSlider slrMaxTiltRange;
        private ZentevikSlider slrMinTiltRange;
        private ZentevikSlider slrTiltFullRangeSteps;
        private ZentevikComboBox cboMaxTiltSpeed;
        private ZentevikComboBox cboCurTiltSpeed;
        private ZentevikComboBox cboMaxZoomSpeed;
        private ZentevikComboBox cboCurZoomSpeed;
        private ZentevikComboBox cboMinZoomSpeed;
        private ZentevikComboBox cboCurPanSpeed;
        private ZentevikComboBox cboMaxPanSpeed;
        private ZentevikComboBox cboMinPanSpeed;
        private ZentevikSlider slrMinPanRange;
        private ZentevikSlider slrMaxPanRange;
        private ZentevikSlider slrPanFullRangeSteps;
        private ZentevikSlider slrMinZoomRange;
        private ZentevikSlider slrMaxZoomRange;
        private ZentevikSlider slrZoomFullRangeSteps;
        /// <summary>
        /// Each numbered tableLayoutPanel holds one speed combo and one label. All nine are placed
        /// in column 1 of tlpMotorControl, beside the matching speed label.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel1;
        private ZentevikComboBox cboMinTiltSpeed;
        private TableLayoutPanel tableLayoutPanel3;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel4;
        private TableLayoutPanel tableLayoutPanel5;
        private TableLayoutPanel tableLayoutPanel6;
        private TableLayoutPanel tableLayoutPanel7;
        private TableLayoutPanel tableLayoutPanel8;
        private TableLayoutPanel tableLayoutPanel9;
        /// <summary>
        /// The nine zentevikLabel fields sit next to the speed combos, one per panel, and all are
        /// given the same Text lookup.
        /// </summary>
        private ZentevikLabel zentevikLabel1;
        private ZentevikLabel zentevikLabel2;
        private ZentevikLabel zentevikLabel3;
        private ZentevikLabel zentevikLabel4;
        private ZentevikLabel zentevikLabel5;
        private ZentevikLabel zentevikLabel6;
        private ZentevikLabel zentevikLabel7;
        private ZentevikLabel zentevikLabel8;
        private ZentevikLabel zentevikLabel9;

        /// <summary>
        ///     Constructor
        /// </summary>
        public ZentevikMotorControlControl()
        {
            // Must run before the bindings below are built, because they capture the widget fields
            // and those are null until InitializeComponent creates them.
            InitializeComponent();

            // The binding and data arrays are indexed by (int)MotorControlType. Every lookup below
            // relies on Tilt, Pan and Zoom casting to 0, 1 and 2, so a change to the enum values
            // breaks the indexing.
            _motorControls = new MotorControlBinding[3];

            // Groups the pan widgets so the shared handlers and UpdateMotorControlStatus can reach
            // them by motor index. Each decorator wraps exactly one widget and shows the
            // StatusMessage that UpdateMotorControlStatus assigns; Dispose releases them.
            var motorControl = new MotorControlBinding
            {
                MotorType2 = MotorControlType.Pan,
                EnableCheck = chkEnablePan,
                MinRangeSlider = slrMinPanRange,
                MinRangeDecorator = new ZentevikStatusDecorator(slrMinPanRange),
                MaxRangeSlider = slrMaxPanRange,
                MaxRangeDecorator = new ZentevikStatusDecorator(slrMaxPanRange),
                FullRangeStepsSlider = slrPanFullRangeSteps,
                FullRangeStepsDecorator = new ZentevikStatusDecorator(slrPanFullRangeSteps),
                MinSpeedCombo = cboMinPanSpeed,
                MinSpeedDecorator = new ZentevikStatusDecorator(cboMinPanSpeed),
                MaxSpeedCombo = cboMaxPanSpeed,
                MaxSpeedDecorator = new ZentevikStatusDecorator(cboMaxPanSpeed),
                CurrentSpeedCombo = cboCurPanSpeed,
                CurrentSpeedDecorator = new ZentevikStatusDecorator(cboCurPanSpeed)
            };
            // The slot is picked by casting the enum, not by build order, so building pan first
            // still puts it at index 1.
            _motorControls[(int) MotorControlType.Pan] = motorControl;

            motorControl = new MotorControlBinding
            {
                MotorType2 = MotorControlType.Tilt,
                EnableCheck = chkEnableTilt,
                MinRangeSlider = slrMinTiltRange,
                MinRangeDecorator = new ZentevikStatusDecorator(slrMinTiltRange),
                MaxRangeSlider = slrMaxTiltRange,
                MaxRangeDecorator = new ZentevikStatusDecorator(slrMaxTiltRange),
                FullRangeStepsSlider = slrTiltFullRangeSteps,
                FullRangeStepsDecorator = new ZentevikStatusDecorator(slrTiltFullRangeSteps),
                MinSpeedCombo = cboMinTiltSpeed,
                MinSpeedDecorator = new ZentevikStatusDecorator(cboMinTiltSpeed),
                MaxSpeedCombo = cboMaxTiltSpeed,
                MaxSpeedDecorator = new ZentevikStatusDecorator(cboMaxTiltSpeed),
                CurrentSpeedCombo = cboCurTiltSpeed,
                CurrentSpeedDecorator = new ZentevikStatusDecorator(cboCurTiltSpeed)
            };
            _motorControls[(int) MotorControlType.Tilt] = motorControl;

            motorControl = new MotorControlBinding
            {
                MotorType2 = MotorControlType.Zoom,
                EnableCheck = chkEnableZoom,
                MinRangeSlider = slrMinZoomRange,
                MinRangeDecorator = new ZentevikStatusDecorator(slrMinZoomRange),
                MaxRangeSlider = slrMaxZoomRange,
                MaxRangeDecorator = new ZentevikStatusDecorator(slrMaxZoomRange),
                FullRangeStepsSlider = slrZoomFullRangeSteps,
                FullRangeStepsDecorator = new ZentevikStatusDecorator(slrZoomFullRangeSteps),
                MinSpeedCombo = cboMinZoomSpeed,
                MinSpeedDecorator = new ZentevikStatusDecorator(cboMinZoomSpeed),
                MaxSpeedCombo = cboMaxZoomSpeed,
                MaxSpeedDecorator = new ZentevikStatusDecorator(cboMaxZoomSpeed),
                CurrentSpeedCombo = cboCurZoomSpeed,
                CurrentSpeedDecorator = new ZentevikStatusDecorator(cboCurZoomSpeed)
            };
            _motorControls[(int) MotorControlType.Zoom] = motorControl;

            // Each motor starts with a default data object. The TiltData, PanData and ZoomData
            // setters later replace these slots outright.
            _motorData = new MotorControlData[3];
            _motorData[(int) MotorControlType.Pan] = new MotorControlData();
            _motorData[(int) MotorControlType.Tilt] = new MotorControlData();
            _motorData[(int) MotorControlType.Zoom] = new MotorControlData();

            #region Set Units

            // Overwrites the Unit assigned in InitializeComponent. Both range sliders get
            // ZentevikMotorControlStrings.mac and the steps slider gets
            // ZentevikMotorControlStrings.mad, for all three motors.
            MotorControlBinding[] motorCtrls = _motorControls;
            for (int x = 0; x < motorCtrls.Length; x++)
            {
                MotorControlBinding ctrl = motorCtrls[x];
                ctrl.MaxRangeSlider.Unit = ZentevikMotorControlStrings.mac;
                ctrl.MinRangeSlider.Unit = ZentevikMotorControlStrings.mac;
                ctrl.FullRangeStepsSlider.Unit = ZentevikMotorControlStrings.mad;
            }

            #endregion

            // Applies the initial false flag so the grid starts disabled. It is called directly
            // rather than through Utility.Threading.ExecuteAction, as the property setter does.
            ConfigAllowedChanged();
        }

        #region Events

        /// <summary>
        ///     Event raised when the enabled flag of a motor is updated.
        /// </summary>
        public event EventHandler MotorEnabledChanged;

        /// <summary>
        ///     Event raised when Min Range value of PTZ control is updated.
        /// </summary>
        public event EventHandler MinRangeSliderValueChanged;

        /// <summary>
        ///     Event raised when Max Range value of PTZ control is updated.
        /// </summary>
        public event EventHandler MaxRangeSliderValueChanged;

        /// <summary>
        ///     Event raised when FullRage value of PTZ control is updated.
        /// </summary>
        public event EventHandler FullRangeStepsSliderValueChanged;

        /// <summary>
        ///     Event raised when MinSpeed value of PTZ control is updated.
        /// </summary>
        public event EventHandler MinSpeedComboboxValueChanged;

        /// <summary>
        ///     Event raised when MaxSpeed value of PTZ control is updated.
        /// </summary>
        public event EventHandler MaxSpeedComboboxValueChanged;

        /// <summary>
        ///     Event raised when CurrentSpeed value of PTZ control is updated.
        /// </summary>
        public event EventHandler CurrentSpeedComboboxValueChanged;

        #endregion

        #region Properties

        /// <summary>
        ///     Flag to set whether control is configurable or non-configurable
        /// </summary>
        public bool ConfiguringAllowed
        {
            get
            {
                // Every public member except SetSpeedUnits and SetDegreeRangeFactor checks
                // disposal first and throws ObjectDisposedException with the type name.
                ThrowDisposed();
                return _configuringAllowed;
            }
            set
            {
                ThrowDisposed();

                // Assigning the value it already holds does nothing, so the grid is only walked on
                // a real change.
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;

                    // Routes the Enabled update through the same helper used for every widget
                    // update that starts from a public entry point, with this control as the
                    // owner.
                    Utility.Threading.ExecuteAction(ConfigAllowedChanged, this);
                }
            }
        }

        /// <summary>
        ///     All Properties representig Tilt not covered in UI
        /// </summary>
        public MotorControlData TiltData
        {
            get
            {
                ThrowDisposed();
                // Returns whatever object the setter last stored, or the default created in the
                // constructor if the setter was never used.
                return _motorData[(int) MotorControlType.Tilt];
            }

            set
            {
                ThrowDisposed();

                // The new data is stored before the refresh, because UpdateMotorControlStatus
                // reads it back from _motorData by index.
                _motorData[(int) MotorControlType.Tilt] = value;

                // Refreshes every tilt widget on each assignment, even when the same data is
                // assigned again. The refresh sets combo indices, which raises
                // SelectedIndexChanged; callers can wrap the assignment in SuspendEvents and
                // ResumeEvents so the handlers neither write back nor raise events.
                Utility.Threading.ExecuteAction(TiltDataChanged, this);
            }
        }

        /// <summary>
        ///     All Properties representig Pan data not updated on UI
        /// </summary>
        public MotorControlData PanData
        {
            get
            {
                ThrowDisposed();
                return _motorData[(int) MotorControlType.Pan];
            }

            set
            {
                ThrowDisposed();

                _motorData[(int) MotorControlType.Pan] = value;

                // Same flow as TiltData, only for the pan slot, index 1.
                Utility.Threading.ExecuteAction(PanDataChanged, this);
            }
        }

        /// <summary>
        ///     All Properties representig Zoom data not updated on UI
        /// </summary>
        public MotorControlData ZoomData
        {
            get
            {
                ThrowDisposed();
                return _motorData[(int) MotorControlType.Zoom];
            }

            set
            {
                ThrowDisposed();

                _motorData[(int) MotorControlType.Zoom] = value;

                // Same flow as TiltData, only for the zoom slot, index 2.
                Utility.Threading.ExecuteAction(ZoomDataChanged, this);
            }
        }

        #endregion

        #region Functions

        /// <summary>
        ///     Sets the units of ranges got from PTZ.
        /// </summary>
        /// <param name="speedUnits">
        ///     Dictionary containing speed values and their respective units as provided in
        ///     MotorControl2_profile.feature
        /// </param>
        public void SetSpeedUnits(Dictionary<byte, string> speedUnits)
        {
            // One dictionary feeds all nine speed combos, three per motor. The work runs through
            // ExecuteAction like the data setters do.
            Utility.Threading.ExecuteAction(() => { SetSpeedUnit(speedUnits); }, this);
        }

        /// <summary>
        ///     Sets the degree range factor
        /// </summary>
        /// <param name="factor">The factor.</param>
        public void SetDegreeRangeFactor(double factor)
        {
            // Only the min and max range sliders of each motor get the factor; the full-range
            // steps slider is left unchanged. Each binding queues its own two updates through
            // ApplyFactor.
            foreach (MotorControlBinding ctrl in _motorControls)
            {
                ctrl.ApplyFactor(factor, this);
            }
        }

        /// <summary>
        ///     Suspend the events.
        /// </summary>
        public void SuspendEvents()
        {
            ThrowDisposed();

            // Affects only the handlers in this class. Widget events still fire; the handlers
            // simply return early.
            _suspendUpdate = true;
        }

        /// <summary>
        ///     Resume the events.
        /// </summary>
        public void ResumeEvents()
        {
            ThrowDisposed();

            // Clearing the flag does not replay changes made while suspended. Widget values
            // changed in that window stay out of _motorData until they change again.
            _suspendUpdate = false;
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        ///     TRUE if managed resources should be disposed; otherwise, FALSE.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            //Dispose all the status decorators
            foreach (MotorControlBinding ctrl in _motorControls)
            {
                // Only the decorators are disposed here by hand. The widgets are child controls,
                // which base.Dispose takes care of.
                ctrl.FullRangeStepsDecorator.Dispose();
                ctrl.MinRangeDecorator.Dispose();
                ctrl.MinSpeedDecorator.Dispose();
                ctrl.MaxSpeedDecorator.Dispose();
                ctrl.CurrentSpeedDecorator.Dispose();
                ctrl.MaxRangeDecorator.Dispose();
            }

            // Runs after the decorators are released, so the widgets they wrap still exist while
            // the decorators are being disposed.
            base.Dispose(disposing);
        }

        /// <summary>
        ///     Set the config allowed flag to all widgets.
        /// </summary>
        private void ConfigAllowedChanged()
        {
            // Covers the labels and enable checkboxes as well as the sliders and speed panels, so
            // the whole grid greys out together.
            foreach (Control ctrl in tlpMotorControl.Controls)
            {
                ctrl.Enabled = _configuringAllowed;
            }
        }

        /// <summary>
        ///     Throw object disposed exception.
        /// </summary>
        /// <exception cref="ObjectDisposedException">
        ///     If object is disposed
        /// </exception>
        private void ThrowDisposed()
        {
            if (IsDisposed)
            {
                // Uses the runtime type name, so a subclass reports its own name.
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        ///     Update the UI elements of PTZ control.
        /// </summary>
        /// <param name="type">
        ///     Motor control Type Pan Tilt Zoom
        /// </param>
        private void UpdateMotorControlStatus(int type)
        {
            // Pushes one motor's data into its widgets. The index must be 0, 1 or 2, matching the
            // slots filled in the constructor.
            _motorControls[type].EnableCheck.Checked = _motorData[type].Enable;

            // For each slider the bounds are written before Value, so the value is applied against
            // the new range and not the previous one.
            _motorControls[type].MinRangeSlider.Minimum = _motorData[type].MinRangeMin;
            _motorControls[type].MinRangeSlider.Maximum = _motorData[type].MinRangeMax;

            _motorControls[type].MinRangeSlider.InnerMaxValue = _motorData[type].MinRangeMax;

            _motorControls[type].MinRangeSlider.Value = _motorData[type].MinRange;

            _motorControls[type].MinRangeSlider.WidgetStatus = _motorData[type].MinRangeStatus;
            _motorControls[type].MinRangeDecorator.StatusMessage = _motorData[type].MinRangeStatusMessage;

            _motorControls[type].MaxRangeSlider.Minimum = _motorData[type].MaxRangeMin;
            _motorControls[type].MaxRangeSlider.Maximum = _motorData[type].MaxRangeMax;
            // Widens the max slider's inner lower limit using MinRangeMin before Value is set.
            // UpdateMotorControlMinMaxVal then raises it to the current MinRange.
            _motorControls[type].MaxRangeSlider.InnerMinValue = _motorData[type].MinRangeMin;
            _motorControls[type].MaxRangeSlider.Value = _motorData[type].MaxRange;

            _motorControls[type].MaxRangeSlider.WidgetStatus = _motorData[type].MaxRangeStatus;
            _motorControls[type].MaxRangeDecorator.StatusMessage = _motorData[type].MaxRangeStatusMessage;

            _motorControls[type].FullRangeStepsSlider.Minimum = _motorData[type].FullRangeStepsMin;
            _motorControls[type].FullRangeStepsSlider.Maximum = _motorData[type].FullRangeStepsMax;
            _motorControls[type].FullRangeStepsSlider.Value = _motorData[type].FullRangeSteps;
            _motorControls[type].FullRangeStepsSlider.WidgetStatus = _motorData[type].FullRangeStepsStatus;
            _motorControls[type].FullRangeStepsDecorator.StatusMessage = _motorData[type].FullRangeStepsStatusMessage;

            // The stored speeds are list positions, not dictionary keys, so they only make sense
            // against the list SetSpeedUnits bound. A ComboBox throws ArgumentOutOfRangeException
            // for an index below -1 or not less than the item count, and -1 clears the selection.
            _motorControls[type].MinSpeedCombo.SelectedIndex = _motorData[type].MinSpeed;
            _motorControls[type].MinSpeedCombo.WidgetStatus = _motorData[type].MinSpeedStatus;
            _motorControls[type].MinSpeedDecorator.StatusMessage = _motorData[type].MinSpeedStatusMessage;

            _motorControls[type].MaxSpeedCombo.SelectedIndex = _motorData[type].MaxSpeed;
            _motorControls[type].MaxSpeedCombo.WidgetStatus = _motorData[type].MaxSpeedStatus;
            _motorControls[type].MaxSpeedDecorator.StatusMessage = _motorData[type].MaxSpeedStatusMessage;

            _motorControls[type].CurrentSpeedCombo.SelectedIndex = _motorData[type].CurrentSpeed;
            _motorControls[type].CurrentSpeedCombo.WidgetStatus = _motorData[type].CurrentSpeedStatus;
            _motorControls[type].CurrentSpeedDecorator.StatusMessage = _motorData[type].CurrentSpeedStatusMessage;

            // Runs last so the cross limits reflect the MinRange and MaxRange just stored, keeping
            // the min slider from passing the max value and the max slider from going below the
            // min value.
            UpdateMotorControlMinMaxVal(type);
        }

        /// <summary>
        ///     Update min and max values of PTZ based on range updated
        /// </summary>
        /// <param name="type">The type.</param>
        private void UpdateMotorControlMinMaxVal(int type)
        {
            // Couples the two range sliders of one motor. Example: MinRange 20 and MaxRange 70
            // limit the min slider to 70 and keep the max slider at 20 or above.
            _motorControls[type].MinRangeSlider.InnerMaxValue = _motorData[type].MaxRange;
            _motorControls[type].MaxRangeSlider.InnerMinValue = _motorData[type].MinRange;
        }

        /// <summary>
        ///     Sets combobox datasource to dictionary object
        /// </summary>
        /// <param name="comboBox">The combo box.</param>
        /// <param name="speedUnits">The speed units.</param>
        private void SetSpeedUnitsData(ComboBox comboBox, Dictionary<byte, string> speedUnits)
        {
            // ToList snapshots the pairs in the dictionary's enumeration order. Each combo gets a
            // fresh list, so combos on the same form do not share a CurrencyManager and their
            // selections stay independent.
            comboBox.DataSource = speedUnits.ToList();
            // Key is the byte value and Value is the display text, so the list shows the unit
            // strings while SelectedValue yields the byte.
            comboBox.ValueMember = "Key";
            comboBox.DisplayMember = "Value";
            // Throws ArgumentOutOfRangeException when the dictionary is empty. Otherwise it
            // selects the first entry, and the resulting SelectedIndexChanged stores 0 into that
            // speed field and raises the matching event unless events are suspended.
            comboBox.SelectedIndex = 0;
        }

        /// <summary>
        ///     Sets the speed units.
        /// </summary>
        /// <param name="speedUnits">The speed units.</param>
        private void SetSpeedUnit(Dictionary<byte, string> speedUnits)
        {
            // Binds nine combos: min, max and current speed for each of the three motors.
            foreach (MotorControlBinding ctrl in _motorControls)
            {
                SetSpeedUnitsData(ctrl.MinSpeedCombo, speedUnits);
                SetSpeedUnitsData(ctrl.MaxSpeedCombo, speedUnits);
                SetSpeedUnitsData(ctrl.CurrentSpeedCombo, speedUnits);
            }
        }

        /// <summary>
        ///     Refreshes the tilt widgets from the tilt data.
        /// </summary>
        private void TiltDataChanged()
        {
            // Called through ExecuteAction from the TiltData setter, after the new data is stored.
            UpdateMotorControlStatus((int) MotorControlType.Tilt);
        }

        /// <summary>
        ///     Refreshes the pan widgets from the pan data.
        /// </summary>
        private void PanDataChanged()
        {
            UpdateMotorControlStatus((int) MotorControlType.Pan);
        }

        /// <summary>
        ///     Refreshes the zoom widgets from the zoom data.
        /// </summary>
        private void ZoomDataChanged()
        {
            UpdateMotorControlStatus((int) MotorControlType.Zoom);
        }

        /// <summary>
        ///     Event raised when Check button value is updated
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void ChkCheckedChanged(object sender, EventArgs e)
        {
            // Skipped while suspended. This also ignores the change raised when
            // UpdateMotorControlStatus assigns Checked, if that happens during a suspended
            // refresh.
            if (_suspendUpdate)
            {
                return;
            }

            // The cast throws InvalidCastException if the sender is not a ZentevikCheckBox. If no
            // binding matches, FirstOrDefault yields the enum's default value and the update goes
            // to that motor's slot.
            MotorControlType cntrlType = _motorControls.Where(x => x.EnableCheck == (ZentevikCheckBox) sender).Select(x => x.MotorType2).FirstOrDefault();
            // Reads Checked from the binding found by type rather than from sender. This only
            // differs if no binding matched.
            _motorData[(int) cntrlType].Enable = _motorControls[(int) cntrlType].EnableCheck.Checked;

            // The delegate is copied to a local so a handler that unsubscribes between the null
            // check and the call cannot cause a NullReferenceException.
            var enabled = MotorEnabledChanged;
            if (enabled == null)
            {
                return;
            }

            // The argument is a MotorControlEventArgs even though the event is declared as a plain
            // EventHandler. Subscribers cast e to learn which motor changed.
            enabled(this, new MotorControlEventArgs {MotorType = cntrlType});
        }

        /// <summary>
        ///     Event raised when Min Slider value is updated
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void SrlMinRangeValueChange(object sender, EventArgs e)
        {
            if (_suspendUpdate)
            {
                return;
            }

            // Finds the motor whose min slider raised the change. The pan, tilt and zoom min
            // sliders all share this handler.
            MotorControlType cntrlType = _motorControls.Where(x => x.MinRangeSlider == (ZentevikSlider) sender).Select(x => x.MotorType2).FirstOrDefault();
            _motorData[(int) cntrlType].MinRange = _motorControls[(int) cntrlType].MinRangeSlider.Value;

            // After the min value moves, the max slider's lower limit follows it. Example: moving
            // pan MinRange to 30 sets the pan MaxRangeSlider.InnerMinValue to 30.
            UpdateMotorControlMinMaxVal((int) cntrlType);

            var evrange = MinRangeSliderValueChanged;
            if (evrange == null)
            {
                return;
            }

            evrange(this, new MotorControlEventArgs {MotorType = cntrlType});
        }

        /// <summary>
        ///     Event raised when Max Slider value is updated
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void SrlMaxRangeValueChange(object sender, EventArgs e)
        {
            if (_suspendUpdate)
            {
                return;
            }

            MotorControlType cntrlType = _motorControls.Where(x => x.MaxRangeSlider == (ZentevikSlider) sender).Select(x => x.MotorType2).FirstOrDefault();
            // The stored MaxRange is updated before the coupling call, which reads it back out of
            // _motorData.
            _motorData[(int) cntrlType].MaxRange = _motorControls[(int) cntrlType].MaxRangeSlider.Value;

            // Raises the min slider's inner upper limit to the new MaxRange so the two sliders
            // cannot cross.
            UpdateMotorControlMinMaxVal((int) cntrlType);

            var evrange = MaxRangeSliderValueChanged;
            if (evrange == null)
            {
                return;
            }

            evrange(this, new MotorControlEventArgs {MotorType = cntrlType});
        }

        /// <summary>
        ///     Event raised when FullSteps slider value is updated
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void SrlFullRangeStepValueChange(object sender, EventArgs e)
        {
            if (_suspendUpdate)
            {
                return;
            }

            // The steps value is stored without any coupling, since it has no cross limit with the
            // range sliders.
            MotorControlType cntrlType = _motorControls.Where(x => x.FullRangeStepsSlider == (ZentevikSlider) sender).Select(x => x.MotorType2).FirstOrDefault();
            _motorData[(int) cntrlType].FullRangeSteps = _motorControls[(int) cntrlType].FullRangeStepsSlider.Value;

            var evrangestep = FullRangeStepsSliderValueChanged;

            if (evrangestep == null)
            {
                return;
            }

            evrangestep(this, new MotorControlEventArgs {MotorType = cntrlType});
        }

        /// <summary>
        ///     Event raised when MinSpeed Combobox value is updated
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void CboMinSpeedChange(object sender, EventArgs e)
        {
            if (_suspendUpdate)
            {
                return;
            }

            // The cast is to ZentevikComboBox because SelectedIndexChanged is wired only on the
            // speed combos.
            MotorControlType cntrlType = _motorControls.Where(x => x.MinSpeedCombo == (ZentevikComboBox) sender).Select(x => x.MotorType2).FirstOrDefault();
            // Stores SelectedIndex, not the bound byte key. This keeps the data in the same
            // position-based form that UpdateMotorControlStatus writes back, and it is -1 when
            // nothing is selected.
            _motorData[(int) cntrlType].MinSpeed = _motorControls[(int) cntrlType].MinSpeedCombo.SelectedIndex;

            var evMinSpeed = MinSpeedComboboxValueChanged;
            if (evMinSpeed == null)
            {
                return;
            }

            evMinSpeed(this, new MotorControlEventArgs {MotorType = cntrlType});
        }

        /// <summary>
        ///     Event raised when MaxSpeed Combobox value is updated
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void CboMaxSpeedChange(object sender, EventArgs e)
        {
            if (_suspendUpdate)
            {
                return;
            }

            MotorControlType cntrlType = _motorControls.Where(x => x.MaxSpeedCombo == (ZentevikComboBox) sender).Select(x => x.MotorType2).FirstOrDefault();
            // Same flow as the min speed handler, for the max speed combo of whichever motor
            // raised it.
            _motorData[(int) cntrlType].MaxSpeed = _motorControls[(int) cntrlType].MaxSpeedCombo.SelectedIndex;

            var evmaxSpeed = MaxSpeedComboboxValueChanged;
            if (evmaxSpeed == null)
            {
                return;
            }

            evmaxSpeed(this, new MotorControlEventArgs {MotorType = cntrlType});
        }

        /// <summary>
        ///     Event raised when CurSpeed Combobox value is updated
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void CboCurSpeedChange(object sender, EventArgs e)
        {
            if (_suspendUpdate)
            {
                return;
            }

            MotorControlType cntrlType = _motorControls.Where(x => x.CurrentSpeedCombo == (ZentevikComboBox) sender).Select(x => x.MotorType2).FirstOrDefault();
            // Same flow again for the current speed combo. All three speed handlers find the motor
            // by comparing the sender with the matching combo in each binding.
            _motorData[(int) cntrlType].CurrentSpeed = _motorControls[(int) cntrlType].CurrentSpeedCombo.SelectedIndex;

            var evCurrentSpeed = CurrentSpeedComboboxValueChanged;
            if (evCurrentSpeed == null)
            {
                return;
            }

            evCurrentSpeed(this, new MotorControlEventArgs {MotorType = cntrlType});
        }

        #endregion Functions

        #region Designer

        /// <summary>
        ///     Creates and lays out the child controls.
        /// </summary>
        private void InitializeComponent()
        {
            tlpMotorControl = new TableLayoutPanel();
            slrTiltFullRangeSteps = new ZentevikSlider();
            slrMaxTiltRange = new ZentevikSlider();
            slrMinTiltRange = new ZentevikSlider();
            lblCurrentZoomSpeed = new ZentevikLabel();
            lblMaxZoomSpeed = new ZentevikLabel();
            lblMinZoomSpeed = new ZentevikLabel();
            lblZoomFullRangeSteps = new ZentevikLabel();
            lblMaxZoomRange = new ZentevikLabel();
            lblMinZoomRange = new ZentevikLabel();
            chkEnableZoom = new ZentevikCheckBox();
            lblCurrentPanSpeed = new ZentevikLabel();
            lblMaxPanSpeed = new ZentevikLabel();
            lblMinPanSpeed = new ZentevikLabel();
            lblPanFullRangeSteps = new ZentevikLabel();
            lblMaxPanRange = new ZentevikLabel();
            lblMinPanRange = new ZentevikLabel();
            chkEnablePan = new ZentevikCheckBox();
            lblCurrentTiltSpeed = new ZentevikLabel();
            lblMaxTiltSpeed = new ZentevikLabel();
            lblMinTiltspeed = new ZentevikLabel();
            lblTiltFullRangeSteps = new ZentevikLabel();
            lblMaxTiltRangeLabel = new ZentevikLabel();
            lblMinTiltRangeLabel = new ZentevikLabel();
            chkEnableTilt = new ZentevikCheckBox();
            slrMinPanRange = new ZentevikSlider();
            slrMaxPanRange = new ZentevikSlider();
            slrPanFullRangeSteps = new ZentevikSlider();
            slrMinZoomRange = new ZentevikSlider();
            slrMaxZoomRange = new ZentevikSlider();
            slrZoomFullRangeSteps = new ZentevikSlider();
            tableLayoutPanel1 = new TableLayoutPanel();
            zentevikLabel1 = new ZentevikLabel();
            cboMinTiltSpeed = new ZentevikComboBox();
            tableLayoutPanel3 = new TableLayoutPanel();
            zentevikLabel2 = new ZentevikLabel();
            cboMaxTiltSpeed = new ZentevikComboBox();
            tableLayoutPanel2 = new TableLayoutPanel();
            zentevikLabel3 = new ZentevikLabel();
            cboCurTiltSpeed = new ZentevikComboBox();
            tableLayoutPanel4 = new TableLayoutPanel();
            zentevikLabel4 = new ZentevikLabel();
            cboMinPanSpeed = new ZentevikComboBox();
            tableLayoutPanel5 = new TableLayoutPanel();
            zentevikLabel5 = new ZentevikLabel();
            cboMaxPanSpeed = new ZentevikComboBox();
            tableLayoutPanel6 = new TableLayoutPanel();
            zentevikLabel6 = new ZentevikLabel();
            cboCurPanSpeed = new ZentevikComboBox();
            tableLayoutPanel7 = new TableLayoutPanel();
            zentevikLabel7 = new ZentevikLabel();
            cboMinZoomSpeed = new ZentevikComboBox();
            tableLayoutPanel8 = new TableLayoutPanel();
            zentevikLabel8 = new ZentevikLabel();
            cboMaxZoomSpeed = new ZentevikComboBox();
            tableLayoutPanel9 = new TableLayoutPanel();
            zentevikLabel9 = new ZentevikLabel();
            cboCurZoomSpeed = new ZentevikComboBox();
            tlpMotorControl.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            tableLayoutPanel5.SuspendLayout();
            tableLayoutPanel6.SuspendLayout();
            tableLayoutPanel7.SuspendLayout();
            tableLayoutPanel8.SuspendLayout();
            tableLayoutPanel9.SuspendLayout();
            SuspendLayout();

            // tlpMotorControl
            tlpMotorControl.AutoScroll = true;
            tlpMotorControl.BackColor = Color.White;
            tlpMotorControl.ColumnCount = 2;
            tlpMotorControl.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, ValueLookup.mvf(35)));
            tlpMotorControl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, ValueLookup.mvf(5)));
            tlpMotorControl.Controls.Add(slrTiltFullRangeSteps, 1, 3);
            tlpMotorControl.Controls.Add(slrMaxTiltRange, 1, 2);
            tlpMotorControl.Controls.Add(slrMinTiltRange, 1, 1);
            tlpMotorControl.Controls.Add(lblCurrentZoomSpeed, 0, ValueLookup.ltj(165));
            tlpMotorControl.Controls.Add(lblMaxZoomSpeed, 0, ValueLookup.ltj(76));
            tlpMotorControl.Controls.Add(lblMinZoomSpeed, 0, ValueLookup.ltj(21));
            tlpMotorControl.Controls.Add(lblZoomFullRangeSteps, 0, ValueLookup.ltj(230));
            tlpMotorControl.Controls.Add(lblMaxZoomRange, 0, ValueLookup.ltj(79));
            tlpMotorControl.Controls.Add(lblMinZoomRange, 0, ValueLookup.ltj(78));
            tlpMotorControl.Controls.Add(chkEnableZoom, 0, ValueLookup.ltj(5));
            tlpMotorControl.Controls.Add(lblCurrentPanSpeed, 0, ValueLookup.ltj(69));
            tlpMotorControl.Controls.Add(lblMaxPanSpeed, 0, ValueLookup.ltj(87));
            tlpMotorControl.Controls.Add(lblMinPanSpeed, 0, ValueLookup.ltj(18));
            tlpMotorControl.Controls.Add(lblPanFullRangeSteps, 0, ValueLookup.ltj(17));
            tlpMotorControl.Controls.Add(lblMaxPanRange, 0, ValueLookup.ltj(16));
            tlpMotorControl.Controls.Add(lblMinPanRange, 0, ValueLookup.ltj(15));
            tlpMotorControl.Controls.Add(chkEnablePan, 0, ValueLookup.ltj(14));
            tlpMotorControl.Controls.Add(lblCurrentTiltSpeed, 0, ValueLookup.ltj(12));
            tlpMotorControl.Controls.Add(lblMaxTiltSpeed, 0, ValueLookup.ltj(1));
            tlpMotorControl.Controls.Add(lblMinTiltspeed, 0, ValueLookup.ltj(11));
            tlpMotorControl.Controls.Add(lblTiltFullRangeSteps, 0, 3);
            tlpMotorControl.Controls.Add(lblMaxTiltRangeLabel, 0, 2);
            tlpMotorControl.Controls.Add(lblMinTiltRangeLabel, 0, 1);
            tlpMotorControl.Controls.Add(chkEnableTilt, 0, 0);
            tlpMotorControl.Controls.Add(slrMinPanRange, 1, ValueLookup.ltj(15));
            tlpMotorControl.Controls.Add(slrMaxPanRange, 1, ValueLookup.ltj(16));
            tlpMotorControl.Controls.Add(slrPanFullRangeSteps, 1, ValueLookup.ltj(17));
            tlpMotorControl.Controls.Add(slrMinZoomRange, 1, ValueLookup.ltj(78));
            tlpMotorControl.Controls.Add(slrMaxZoomRange, 1, ValueLookup.ltj(79));
            tlpMotorControl.Controls.Add(slrZoomFullRangeSteps, 1, ValueLookup.ltj(230));
            tlpMotorControl.Controls.Add(tableLayoutPanel1, 1, ValueLookup.ltj(11));
            tlpMotorControl.Controls.Add(tableLayoutPanel3, 1, ValueLookup.ltj(1));
            tlpMotorControl.Controls.Add(tableLayoutPanel2, 1, ValueLookup.ltj(12));
            tlpMotorControl.Controls.Add(tableLayoutPanel4, 1, ValueLookup.ltj(18));
            tlpMotorControl.Controls.Add(tableLayoutPanel5, 1, ValueLookup.ltj(87));
            tlpMotorControl.Controls.Add(tableLayoutPanel6, 1, ValueLookup.ltj(69));
            tlpMotorControl.Controls.Add(tableLayoutPanel7, 1, ValueLookup.ltj(21));
            tlpMotorControl.Controls.Add(tableLayoutPanel8, 1, ValueLookup.ltj(76));
            tlpMotorControl.Controls.Add(tableLayoutPanel9, 1, ValueLookup.ltj(165));
            tlpMotorControl.Dock = (DockStyle) ValueLookup.ltj(1);
            tlpMotorControl.Location = new Point(0, 0);
            tlpMotorControl.Name = StringLookup.ltg(7826);
            tlpMotorControl.RowCount = ValueLookup.ltj(89);
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(13)));
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(13)));
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMotorControl.RowStyles.Add(new RowStyle(SizeType.Percent, ValueLookup.mvf(5)));
            tlpMotorControl.Size = new Size(ValueLookup.ltj(327), ValueLookup.ltj(398));
            tlpMotorControl.TabIndex = 0;

            // slrTiltFullRangeSteps
            slrTiltFullRangeSteps.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            slrTiltFullRangeSteps.Dock = (DockStyle) ValueLookup.ltj(1);
            slrTiltFullRangeSteps.Location = new Point(ValueLookup.ltj(35), ValueLookup.ltj(84));
            slrTiltFullRangeSteps.Name = StringLookup.ltg(8122);
            slrTiltFullRangeSteps.Size = new Size(ValueLookup.ltj(399), ValueLookup.ltj(184));
            slrTiltFullRangeSteps.TabIndex = ValueLookup.ltj(130);
            slrTiltFullRangeSteps.Unit = StringLookup.ltg(7141);
            slrTiltFullRangeSteps.WidgetStatus = (BorderStatus) ValueLookup.ltj(3);
            slrTiltFullRangeSteps.ValueChangedEvent += new EventHandler(SrlFullRangeStepValueChange);

            // slrMaxTiltRange
            slrMaxTiltRange.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            slrMaxTiltRange.Dock = (DockStyle) ValueLookup.ltj(1);
            slrMaxTiltRange.Location = new Point(ValueLookup.ltj(35), ValueLookup.ltj(196));
            slrMaxTiltRange.Name = StringLookup.ltg(6218);
            slrMaxTiltRange.Size = new Size(ValueLookup.ltj(399), ValueLookup.ltj(184));
            slrMaxTiltRange.TabIndex = ValueLookup.ltj(73);
            slrMaxTiltRange.Unit = StringLookup.ltg(7141);
            slrMaxTiltRange.WidgetStatus = (BorderStatus) ValueLookup.ltj(3);
            slrMaxTiltRange.ValueChangedEvent += new EventHandler(SrlMaxRangeValueChange);

            // slrMinTiltRange
            slrMinTiltRange.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            slrMinTiltRange.Dock = (DockStyle) ValueLookup.ltj(1);
            slrMinTiltRange.Location = new Point(ValueLookup.ltj(35), ValueLookup.ltj(197));
            slrMinTiltRange.Name = StringLookup.ltg(6234);
            slrMinTiltRange.Size = new Size(ValueLookup.ltj(399), ValueLookup.ltj(184));
            slrMinTiltRange.TabIndex = ValueLookup.ltj(186);
            slrMinTiltRange.Unit = StringLookup.ltg(7141);
            slrMinTiltRange.WidgetStatus = (BorderStatus) ValueLookup.ltj(3);
            slrMinTiltRange.ValueChangedEvent += new EventHandler(SrlMinRangeValueChange);

            // lblCurrentZoomSpeed
            lblCurrentZoomSpeed.AutoSize = true;
            lblCurrentZoomSpeed.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblCurrentZoomSpeed.Dock = (DockStyle) ValueLookup.ltj(1);
            lblCurrentZoomSpeed.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            lblCurrentZoomSpeed.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblCurrentZoomSpeed.Location = new Point(3, ValueLookup.ltj(400));
            lblCurrentZoomSpeed.Name = StringLookup.ltg(7810);
            lblCurrentZoomSpeed.Size = new Size(ValueLookup.ltj(145), ValueLookup.ltj(23));
            lblCurrentZoomSpeed.TabIndex = ValueLookup.ltj(27);
            lblCurrentZoomSpeed.Text = StringLookup.ltg(7934);
            lblCurrentZoomSpeed.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // lblMaxZoomSpeed
            lblMaxZoomSpeed.AutoSize = true;
            lblMaxZoomSpeed.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblMaxZoomSpeed.Dock = (DockStyle) ValueLookup.ltj(1);
            lblMaxZoomSpeed.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            lblMaxZoomSpeed.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblMaxZoomSpeed.Location = new Point(3, ValueLookup.ltj(401));
            lblMaxZoomSpeed.Name = StringLookup.ltg(7913);
            lblMaxZoomSpeed.Size = new Size(ValueLookup.ltj(145), ValueLookup.ltj(23));
            lblMaxZoomSpeed.TabIndex = ValueLookup.ltj(89);
            lblMaxZoomSpeed.Text = StringLookup.ltg(7897);
            lblMaxZoomSpeed.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // lblMinZoomSpeed
            lblMinZoomSpeed.AutoSize = true;
            lblMinZoomSpeed.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblMinZoomSpeed.Dock = (DockStyle) ValueLookup.ltj(1);
            lblMinZoomSpeed.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            lblMinZoomSpeed.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblMinZoomSpeed.Location = new Point(3, ValueLookup.ltj(402));
            lblMinZoomSpeed.Name = StringLookup.ltg(7732);
            lblMinZoomSpeed.Size = new Size(ValueLookup.ltj(145), ValueLookup.ltj(23));
            lblMinZoomSpeed.TabIndex = ValueLookup.ltj(98);
            lblMinZoomSpeed.Text = StringLookup.ltg(6392);
            lblMinZoomSpeed.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // lblZoomFullRangeSteps
            lblZoomFullRangeSteps.AutoSize = true;
            lblZoomFullRangeSteps.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblZoomFullRangeSteps.Dock = (DockStyle) ValueLookup.ltj(1);
            lblZoomFullRangeSteps.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            lblZoomFullRangeSteps.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblZoomFullRangeSteps.Location = new Point(3, ValueLookup.ltj(72));
            lblZoomFullRangeSteps.Name = StringLookup.ltg(6379);
            lblZoomFullRangeSteps.Size = new Size(ValueLookup.ltj(145), ValueLookup.ltj(23));
            lblZoomFullRangeSteps.TabIndex = ValueLookup.ltj(165);
            lblZoomFullRangeSteps.Text = StringLookup.ltg(6337);
            lblZoomFullRangeSteps.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // lblMaxZoomRange
            lblMaxZoomRange.AutoSize = true;
            lblMaxZoomRange.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblMaxZoomRange.Dock = (DockStyle) ValueLookup.ltj(1);
            lblMaxZoomRange.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            lblMaxZoomRange.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblMaxZoomRange.Location = new Point(3, ValueLookup.ltj(403));
            lblMaxZoomRange.Name = StringLookup.ltg(6207);
            lblMaxZoomRange.Size = new Size(ValueLookup.ltj(145), ValueLookup.ltj(23));
            lblMaxZoomRange.TabIndex = ValueLookup.ltj(76);
            lblMaxZoomRange.Text = StringLookup.ltg(6191);
            lblMaxZoomRange.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // lblMinZoomRange
            lblMinZoomRange.AutoSize = true;
            lblMinZoomRange.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblMinZoomRange.Dock = (DockStyle) ValueLookup.ltj(1);
            lblMinZoomRange.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            lblMinZoomRange.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblMinZoomRange.Location = new Point(3, ValueLookup.ltj(404));
            lblMinZoomRange.Name = StringLookup.ltg(6170);
            lblMinZoomRange.Size = new Size(ValueLookup.ltj(145), ValueLookup.ltj(23));
            lblMinZoomRange.TabIndex = ValueLookup.ltj(21);
            lblMinZoomRange.Text = StringLookup.ltg(7991);
            lblMinZoomRange.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // chkEnableZoom
            chkEnableZoom.Checked = true;
            chkEnableZoom.ChildTag = null;
            chkEnableZoom.Dock = (DockStyle) ValueLookup.ltj(1);
            chkEnableZoom.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            chkEnableZoom.LabelText = StringLookup.ltg(7970);
            chkEnableZoom.Location = new Point(3, ValueLookup.ltj(296));
            chkEnableZoom.Name = StringLookup.ltg(7958);
            chkEnableZoom.ParentTag = null;
            chkEnableZoom.Size = new Size(ValueLookup.ltj(145), ValueLookup.ltj(184));
            chkEnableZoom.TabIndex = ValueLookup.ltj(230);
            chkEnableZoom.WidgetStatus = (BorderStatus) ValueLookup.ltj(3);
            chkEnableZoom.CheckChangedEvent += new EventHandler(ChkCheckedChanged);

            // lblCurrentPanSpeed
            lblCurrentPanSpeed.AutoSize = true;
            lblCurrentPanSpeed.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblCurrentPanSpeed.Dock = (DockStyle) ValueLookup.ltj(1);
            lblCurrentPanSpeed.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            lblCurrentPanSpeed.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblCurrentPanSpeed.Location = new Point(3, ValueLookup.ltj(281));
            lblCurrentPanSpeed.Name = StringLookup.ltg(7940);
            lblCurrentPanSpeed.Size = new Size(ValueLookup.ltj(145), ValueLookup.ltj(23));
            lblCurrentPanSpeed.TabIndex = ValueLookup.ltj(79);
            lblCurrentPanSpeed.Text = StringLookup.ltg(8055);
            lblCurrentPanSpeed.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // lblMaxPanSpeed
            lblMaxPanSpeed.AutoSize = true;
            lblMaxPanSpeed.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblMaxPanSpeed.Dock = (DockStyle) ValueLookup.ltj(1);
            lblMaxPanSpeed.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            lblMaxPanSpeed.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblMaxPanSpeed.Location = new Point(3, ValueLookup.ltj(405));
            lblMaxPanSpeed.Name = StringLookup.ltg(6875);
            lblMaxPanSpeed.Size = new Size(ValueLookup.ltj(145), ValueLookup.ltj(23));
            lblMaxPanSpeed.TabIndex = ValueLookup.ltj(78);
            lblMaxPanSpeed.Text = StringLookup.ltg(6858);
            lblMaxPanSpeed.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // lblMinPanSpeed
            lblMinPanSpeed.AutoSize = true;
            lblMinPanSpeed.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblMinPanSpeed.Dock = (DockStyle) ValueLookup.ltj(1);
            lblMinPanSpeed.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            lblMinPanSpeed.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblMinPanSpeed.Location = new Point(3, ValueLookup.ltj(406));
            lblMinPanSpeed.Name = StringLookup.ltg(6692);
            lblMinPanSpeed.Size = new Size(ValueLookup.ltj(145), ValueLookup.ltj(23));
            lblMinPanSpeed.TabIndex = ValueLookup.ltj(5);
            lblMinPanSpeed.Text = StringLookup.ltg(6699);
            lblMinPanSpeed.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // lblPanFullRangeSteps
            lblPanFullRangeSteps.AutoSize = true;
            lblPanFullRangeSteps.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblPanFullRangeSteps.Dock = (DockStyle) ValueLookup.ltj(1);
            lblPanFullRangeSteps.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            lblPanFullRangeSteps.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblPanFullRangeSteps.Location = new Point(3, ValueLookup.ltj(407));
            lblPanFullRangeSteps.Name = StringLookup.ltg(6661);
            lblPanFullRangeSteps.Size = new Size(ValueLookup.ltj(145), ValueLookup.ltj(23));
            lblPanFullRangeSteps.TabIndex = ValueLookup.ltj(66);
            lblPanFullRangeSteps.Text = StringLookup.ltg(6770);
            lblPanFullRangeSteps.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // lblMaxPanRange
            lblMaxPanRange.AutoSize = true;
            lblMaxPanRange.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblMaxPanRange.Dock = (DockStyle) ValueLookup.ltj(1);
            lblMaxPanRange.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            lblMaxPanRange.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblMaxPanRange.Location = new Point(3, ValueLookup.ltj(132));
            lblMaxPanRange.Name = StringLookup.ltg(6470);
            lblMaxPanRange.Size = new Size(ValueLookup.ltj(145), ValueLookup.ltj(23));
            lblMaxPanRange.TabIndex = ValueLookup.ltj(69);
            lblMaxPanRange.Text = StringLookup.ltg(6325);
            lblMaxPanRange.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // lblMinPanRange
            lblMinPanRange.AutoSize = true;
            lblMinPanRange.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblMinPanRange.Dock = (DockStyle) ValueLookup.ltj(1);
            lblMinPanRange.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            lblMinPanRange.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblMinPanRange.Location = new Point(3, ValueLookup.ltj(408));
            lblMinPanRange.Name = StringLookup.ltg(6311);
            lblMinPanRange.Size = new Size(ValueLookup.ltj(145), ValueLookup.ltj(23));
            lblMinPanRange.TabIndex = ValueLookup.ltj(87);
            lblMinPanRange.Text = StringLookup.ltg(6294);
            lblMinPanRange.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // chkEnablePan
            chkEnablePan.Checked = true;
            chkEnablePan.ChildTag = null;
            chkEnablePan.Dock = (DockStyle) ValueLookup.ltj(1);
            chkEnablePan.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            chkEnablePan.LabelText = StringLookup.ltg(6272);
            chkEnablePan.Location = new Point(3, ValueLookup.ltj(409));
            chkEnablePan.Name = StringLookup.ltg(6283);
            chkEnablePan.ParentTag = null;
            chkEnablePan.Size = new Size(ValueLookup.ltj(145), ValueLookup.ltj(184));
            chkEnablePan.TabIndex = ValueLookup.ltj(18);
            chkEnablePan.WidgetStatus = (BorderStatus) ValueLookup.ltj(3);
            chkEnablePan.CheckChangedEvent += new EventHandler(ChkCheckedChanged);

            // lblCurrentTiltSpeed
            lblCurrentTiltSpeed.AutoSize = true;
            lblCurrentTiltSpeed.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblCurrentTiltSpeed.Dock = (DockStyle) ValueLookup.ltj(1);
            lblCurrentTiltSpeed.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            lblCurrentTiltSpeed.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblCurrentTiltSpeed.Location = new Point(3, ValueLookup.ltj(396));
            lblCurrentTiltSpeed.Name = StringLookup.ltg(6998);
            lblCurrentTiltSpeed.Size = new Size(ValueLookup.ltj(145), ValueLookup.ltj(23));
            lblCurrentTiltSpeed.TabIndex = ValueLookup.ltj(17);
            lblCurrentTiltSpeed.Text = StringLookup.ltg(6978);
            lblCurrentTiltSpeed.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // lblMaxTiltSpeed
            lblMaxTiltSpeed.AutoSize = true;
            lblMaxTiltSpeed.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblMaxTiltSpeed.Dock = (DockStyle) ValueLookup.ltj(1);
            lblMaxTiltSpeed.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            lblMaxTiltSpeed.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblMaxTiltSpeed.Location = new Point(3, ValueLookup.ltj(31));
            lblMaxTiltSpeed.Name = StringLookup.ltg(6845);
            lblMaxTiltSpeed.Size = new Size(ValueLookup.ltj(145), ValueLookup.ltj(23));
            lblMaxTiltSpeed.TabIndex = ValueLookup.ltj(16);
            lblMaxTiltSpeed.Text = StringLookup.ltg(6829);
            lblMaxTiltSpeed.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // lblMinTiltspeed
            lblMinTiltspeed.AutoSize = true;
            lblMinTiltspeed.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblMinTiltspeed.Dock = (DockStyle) ValueLookup.ltj(1);
            lblMinTiltspeed.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            lblMinTiltspeed.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblMinTiltspeed.Location = new Point(3, ValueLookup.ltj(314));
            lblMinTiltspeed.Name = StringLookup.ltg(6808);
            lblMinTiltspeed.Size = new Size(ValueLookup.ltj(145), ValueLookup.ltj(23));
            lblMinTiltspeed.TabIndex = ValueLookup.ltj(15);
            lblMinTiltspeed.Text = StringLookup.ltg(6792);
            lblMinTiltspeed.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // lblTiltFullRangeSteps
            lblTiltFullRangeSteps.AutoSize = true;
            lblTiltFullRangeSteps.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblTiltFullRangeSteps.Dock = (DockStyle) ValueLookup.ltj(1);
            lblTiltFullRangeSteps.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            lblTiltFullRangeSteps.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblTiltFullRangeSteps.Location = new Point(3, ValueLookup.ltj(138));
            lblTiltFullRangeSteps.Name = StringLookup.ltg(6542);
            lblTiltFullRangeSteps.Size = new Size(ValueLookup.ltj(145), ValueLookup.ltj(23));
            lblTiltFullRangeSteps.TabIndex = ValueLookup.ltj(14);
            lblTiltFullRangeSteps.Text = StringLookup.ltg(6628);
            lblTiltFullRangeSteps.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // lblMaxTiltRangeLabel
            lblMaxTiltRangeLabel.AutoSize = true;
            lblMaxTiltRangeLabel.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblMaxTiltRangeLabel.Dock = (DockStyle) ValueLookup.ltj(1);
            lblMaxTiltRangeLabel.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            lblMaxTiltRangeLabel.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblMaxTiltRangeLabel.Location = new Point(3, ValueLookup.ltj(22));
            lblMaxTiltRangeLabel.Name = StringLookup.ltg(6610);
            lblMaxTiltRangeLabel.Size = new Size(ValueLookup.ltj(145), ValueLookup.ltj(23));
            lblMaxTiltRangeLabel.TabIndex = ValueLookup.ltj(13);
            lblMaxTiltRangeLabel.Text = StringLookup.ltg(6607);
            lblMaxTiltRangeLabel.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // lblMinTiltRangeLabel
            lblMinTiltRangeLabel.AutoSize = true;
            lblMinTiltRangeLabel.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblMinTiltRangeLabel.Dock = (DockStyle) ValueLookup.ltj(1);
            lblMinTiltRangeLabel.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            lblMinTiltRangeLabel.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblMinTiltRangeLabel.Location = new Point(3, ValueLookup.ltj(23));
            lblMinTiltRangeLabel.Name = StringLookup.ltg(6458);
            lblMinTiltRangeLabel.Size = new Size(ValueLookup.ltj(145), ValueLookup.ltj(23));
            lblMinTiltRangeLabel.TabIndex = ValueLookup.ltj(12);
            lblMinTiltRangeLabel.Text = StringLookup.ltg(6423);
            lblMinTiltRangeLabel.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // chkEnableTilt
            chkEnableTilt.Checked = true;
            chkEnableTilt.ChildTag = null;
            chkEnableTilt.Dock = (DockStyle) ValueLookup.ltj(1);
            chkEnableTilt.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            chkEnableTilt.LabelText = StringLookup.ltg(6402);
            chkEnableTilt.Location = new Point(3, 3);
            chkEnableTilt.Name = StringLookup.ltg(7040);
            chkEnableTilt.ParentTag = null;
            chkEnableTilt.Size = new Size(ValueLookup.ltj(145), ValueLookup.ltj(184));
            chkEnableTilt.TabIndex = 3;
            chkEnableTilt.WidgetStatus = (BorderStatus) ValueLookup.ltj(3);
            chkEnableTilt.CheckChangedEvent += new EventHandler(ChkCheckedChanged);

            // slrMinPanRange
            slrMinPanRange.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            slrMinPanRange.Dock = (DockStyle) ValueLookup.ltj(1);
            slrMinPanRange.Location = new Point(ValueLookup.ltj(35), ValueLookup.ltj(410));
            slrMinPanRange.Name = StringLookup.ltg(7158);
            slrMinPanRange.Size = new Size(ValueLookup.ltj(399), ValueLookup.ltj(184));
            slrMinPanRange.TabIndex = ValueLookup.ltj(23);
            slrMinPanRange.Unit = StringLookup.ltg(7141);
            slrMinPanRange.WidgetStatus = (BorderStatus) ValueLookup.ltj(3);
            slrMinPanRange.ValueChangedEvent += new EventHandler(SrlMinRangeValueChange);

            // slrMaxPanRange
            slrMaxPanRange.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            slrMaxPanRange.Dock = (DockStyle) ValueLookup.ltj(1);
            slrMaxPanRange.Location = new Point(ValueLookup.ltj(35), ValueLookup.ltj(411));
            slrMaxPanRange.Name = StringLookup.ltg(7145);
            slrMaxPanRange.Size = new Size(ValueLookup.ltj(399), ValueLookup.ltj(184));
            slrMaxPanRange.TabIndex = ValueLookup.ltj(126);
            slrMaxPanRange.Unit = StringLookup.ltg(7141);
            slrMaxPanRange.WidgetStatus = (BorderStatus) ValueLookup.ltj(3);
            slrMaxPanRange.ValueChangedEvent += new EventHandler(SrlMaxRangeValueChange);

            // slrPanFullRangeSteps
            slrPanFullRangeSteps.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            slrPanFullRangeSteps.Dock = (DockStyle) ValueLookup.ltj(1);
            slrPanFullRangeSteps.Location = new Point(ValueLookup.ltj(35), ValueLookup.ltj(412));
            slrPanFullRangeSteps.Name = StringLookup.ltg(7128);
            slrPanFullRangeSteps.Size = new Size(ValueLookup.ltj(399), ValueLookup.ltj(184));
            slrPanFullRangeSteps.TabIndex = ValueLookup.ltj(86);
            slrPanFullRangeSteps.Unit = StringLookup.ltg(7141);
            slrPanFullRangeSteps.WidgetStatus = (BorderStatus) ValueLookup.ltj(3);
            slrPanFullRangeSteps.ValueChangedEvent += new EventHandler(SrlFullRangeStepValueChange);

            // slrMinZoomRange
            slrMinZoomRange.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            slrMinZoomRange.Dock = (DockStyle) ValueLookup.ltj(1);
            slrMinZoomRange.Location = new Point(ValueLookup.ltj(35), ValueLookup.ltj(413));
            slrMinZoomRange.Name = StringLookup.ltg(6965);
            slrMinZoomRange.Size = new Size(ValueLookup.ltj(399), ValueLookup.ltj(184));
            slrMinZoomRange.TabIndex = ValueLookup.ltj(93);
            slrMinZoomRange.Unit = StringLookup.ltg(7141);
            slrMinZoomRange.WidgetStatus = (BorderStatus) ValueLookup.ltj(3);
            slrMinZoomRange.ValueChangedEvent += new EventHandler(SrlMinRangeValueChange);

            // slrMaxZoomRange
            slrMaxZoomRange.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            slrMaxZoomRange.Dock = (DockStyle) ValueLookup.ltj(1);
            slrMaxZoomRange.Location = new Point(ValueLookup.ltj(35), ValueLookup.ltj(224));
            slrMaxZoomRange.Name = StringLookup.ltg(6949);
            slrMaxZoomRange.Size = new Size(ValueLookup.ltj(399), ValueLookup.ltj(184));
            slrMaxZoomRange.TabIndex = ValueLookup.ltj(197);
            slrMaxZoomRange.Unit = StringLookup.ltg(7141);
            slrMaxZoomRange.WidgetStatus = (BorderStatus) ValueLookup.ltj(3);
            slrMaxZoomRange.ValueChangedEvent += new EventHandler(SrlMaxRangeValueChange);

            // slrZoomFullRangeSteps
            slrZoomFullRangeSteps.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            slrZoomFullRangeSteps.Dock = (DockStyle) ValueLookup.ltj(1);
            slrZoomFullRangeSteps.Location = new Point(ValueLookup.ltj(35), ValueLookup.ltj(414));
            slrZoomFullRangeSteps.Name = StringLookup.ltg(6933);
            slrZoomFullRangeSteps.Size = new Size(ValueLookup.ltj(399), ValueLookup.ltj(184));
            slrZoomFullRangeSteps.TabIndex = ValueLookup.ltj(104);
            slrZoomFullRangeSteps.Unit = StringLookup.ltg(7141);
            slrZoomFullRangeSteps.WidgetStatus = (BorderStatus) ValueLookup.ltj(3);
            slrZoomFullRangeSteps.ValueChangedEvent += new EventHandler(SrlFullRangeStepValueChange);

            // tableLayoutPanel1
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, ValueLookup.mvf(5)));
            tableLayoutPanel1.Controls.Add(zentevikLabel1, 0, 0);
            tableLayoutPanel1.Controls.Add(cboMinTiltSpeed, 0, 0);
            tableLayoutPanel1.Dock = (DockStyle) ValueLookup.ltj(1);
            tableLayoutPanel1.Location = new Point(ValueLookup.ltj(35), ValueLookup.ltj(326));
            tableLayoutPanel1.Name = StringLookup.ltg(6154);
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, ValueLookup.mvf(5)));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(118)));
            tableLayoutPanel1.Size = new Size(ValueLookup.ltj(399), ValueLookup.ltj(184));
            tableLayoutPanel1.TabIndex = ValueLookup.ltj(63);

            // zentevikLabel1
            zentevikLabel1.AutoSize = true;
            zentevikLabel1.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            zentevikLabel1.Dock = (DockStyle) ValueLookup.ltj(1);
            zentevikLabel1.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            zentevikLabel1.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            zentevikLabel1.Location = new Point(ValueLookup.ltj(220), 0);
            zentevikLabel1.Name = StringLookup.ltg(6244);
            zentevikLabel1.Size = new Size(ValueLookup.ltj(415), ValueLookup.ltj(184));
            zentevikLabel1.TabIndex = ValueLookup.ltj(24);
            zentevikLabel1.Text = StringLookup.ltg(7033);
            zentevikLabel1.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // cboMinTiltSpeed
            cboMinTiltSpeed.Anchor = (AnchorStyles) ValueLookup.ltj(11);
            cboMinTiltSpeed.BackColor = Color.White;
            cboMinTiltSpeed.DropDownStyle = ComboBoxStyle.DropDownList;
            cboMinTiltSpeed.DropDownWidth = ValueLookup.ltj(20);
            cboMinTiltSpeed.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            cboMinTiltSpeed.ForeColor = Color.FromArgb(ValueLookup.ltj(27), ValueLookup.ltj(27), ValueLookup.ltj(27));
            cboMinTiltSpeed.FormattingEnabled = true;
            cboMinTiltSpeed.Location = new Point(ValueLookup.ltj(18), ValueLookup.ltj(12));
            cboMinTiltSpeed.Margin = new Padding(ValueLookup.ltj(18), 3, 3, 3);
            cboMinTiltSpeed.Name = StringLookup.ltg(6250);
            cboMinTiltSpeed.Size = new Size(ValueLookup.ltj(20), ValueLookup.ltj(76));
            cboMinTiltSpeed.TabIndex = ValueLookup.ltj(83);
            cboMinTiltSpeed.WidgetStatus = (BorderStatus) ValueLookup.ltj(3);
            cboMinTiltSpeed.SelectedIndexChanged += new EventHandler(CboMinSpeedChange);

            // tableLayoutPanel3
            tableLayoutPanel3.ColumnCount = 2;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, ValueLookup.mvf(5)));
            tableLayoutPanel3.Controls.Add(zentevikLabel2, 0, 0);
            tableLayoutPanel3.Controls.Add(cboMaxTiltSpeed, 0, 0);
            tableLayoutPanel3.Dock = (DockStyle) ValueLookup.ltj(1);
            tableLayoutPanel3.Location = new Point(ValueLookup.ltj(35), ValueLookup.ltj(416));
            tableLayoutPanel3.Name = StringLookup.ltg(8033);
            tableLayoutPanel3.RowCount = 1;
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, ValueLookup.mvf(5)));
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(118)));
            tableLayoutPanel3.Size = new Size(ValueLookup.ltj(399), ValueLookup.ltj(184));
            tableLayoutPanel3.TabIndex = ValueLookup.ltj(45);

            // zentevikLabel2
            zentevikLabel2.AutoSize = true;
            zentevikLabel2.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            zentevikLabel2.Dock = (DockStyle) ValueLookup.ltj(1);
            zentevikLabel2.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            zentevikLabel2.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            zentevikLabel2.Location = new Point(ValueLookup.ltj(220), 0);
            zentevikLabel2.Name = StringLookup.ltg(8019);
            zentevikLabel2.Size = new Size(ValueLookup.ltj(415), ValueLookup.ltj(184));
            zentevikLabel2.TabIndex = ValueLookup.ltj(4);
            zentevikLabel2.Text = StringLookup.ltg(7033);
            zentevikLabel2.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // cboMaxTiltSpeed
            cboMaxTiltSpeed.Anchor = (AnchorStyles) ValueLookup.ltj(11);
            cboMaxTiltSpeed.BackColor = Color.White;
            cboMaxTiltSpeed.DropDownStyle = ComboBoxStyle.DropDownList;
            cboMaxTiltSpeed.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            cboMaxTiltSpeed.ForeColor = Color.FromArgb(ValueLookup.ltj(27), ValueLookup.ltj(27), ValueLookup.ltj(27));
            cboMaxTiltSpeed.FormattingEnabled = true;
            cboMaxTiltSpeed.Location = new Point(ValueLookup.ltj(18), ValueLookup.ltj(12));
            cboMaxTiltSpeed.Margin = new Padding(ValueLookup.ltj(18), 3, 3, 3);
            cboMaxTiltSpeed.Name = StringLookup.ltg(8001);
            cboMaxTiltSpeed.Size = new Size(ValueLookup.ltj(20), ValueLookup.ltj(76));
            cboMaxTiltSpeed.TabIndex = ValueLookup.ltj(185);
            cboMaxTiltSpeed.WidgetStatus = (BorderStatus) ValueLookup.ltj(3);
            cboMaxTiltSpeed.SelectedIndexChanged += new EventHandler(CboMaxSpeedChange);

            // tableLayoutPanel2
            tableLayoutPanel2.ColumnCount = 2;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, ValueLookup.mvf(5)));
            tableLayoutPanel2.Controls.Add(zentevikLabel3, 0, 0);
            tableLayoutPanel2.Controls.Add(cboCurTiltSpeed, 0, 0);
            tableLayoutPanel2.Dock = (DockStyle) ValueLookup.ltj(1);
            tableLayoutPanel2.Location = new Point(ValueLookup.ltj(35), ValueLookup.ltj(164));
            tableLayoutPanel2.Name = StringLookup.ltg(6907);
            tableLayoutPanel2.RowCount = 1;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, ValueLookup.mvf(5)));
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(118)));
            tableLayoutPanel2.Size = new Size(ValueLookup.ltj(399), ValueLookup.ltj(184));
            tableLayoutPanel2.TabIndex = ValueLookup.ltj(244);

            // zentevikLabel3
            zentevikLabel3.AutoSize = true;
            zentevikLabel3.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            zentevikLabel3.Dock = (DockStyle) ValueLookup.ltj(1);
            zentevikLabel3.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            zentevikLabel3.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            zentevikLabel3.Location = new Point(ValueLookup.ltj(220), 0);
            zentevikLabel3.Name = StringLookup.ltg(6869);
            zentevikLabel3.Size = new Size(ValueLookup.ltj(415), ValueLookup.ltj(184));
            zentevikLabel3.TabIndex = ValueLookup.ltj(185);
            zentevikLabel3.Text = StringLookup.ltg(7033);
            zentevikLabel3.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // cboCurTiltSpeed
            cboCurTiltSpeed.Anchor = (AnchorStyles) ValueLookup.ltj(11);
            cboCurTiltSpeed.BackColor = Color.White;
            cboCurTiltSpeed.DropDownStyle = ComboBoxStyle.DropDownList;
            cboCurTiltSpeed.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            cboCurTiltSpeed.ForeColor = Color.FromArgb(ValueLookup.ltj(27), ValueLookup.ltj(27), ValueLookup.ltj(27));
            cboCurTiltSpeed.FormattingEnabled = true;
            cboCurTiltSpeed.Location = new Point(ValueLookup.ltj(18), ValueLookup.ltj(12));
            cboCurTiltSpeed.Margin = new Padding(ValueLookup.ltj(18), 3, 3, 3);
            cboCurTiltSpeed.Name = StringLookup.ltg(6518);
            cboCurTiltSpeed.Size = new Size(ValueLookup.ltj(20), ValueLookup.ltj(76));
            cboCurTiltSpeed.TabIndex = ValueLookup.ltj(24);
            cboCurTiltSpeed.WidgetStatus = (BorderStatus) ValueLookup.ltj(3);
            cboCurTiltSpeed.SelectedIndexChanged += new EventHandler(CboCurSpeedChange);

            // tableLayoutPanel4
            tableLayoutPanel4.ColumnCount = 2;
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, ValueLookup.mvf(5)));
            tableLayoutPanel4.Controls.Add(zentevikLabel4, 0, 0);
            tableLayoutPanel4.Controls.Add(cboMinPanSpeed, 0, 0);
            tableLayoutPanel4.Dock = (DockStyle) ValueLookup.ltj(1);
            tableLayoutPanel4.Location = new Point(ValueLookup.ltj(35), ValueLookup.ltj(417));
            tableLayoutPanel4.Name = StringLookup.ltg(6502);
            tableLayoutPanel4.RowCount = 1;
            tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, ValueLookup.mvf(5)));
            tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(118)));
            tableLayoutPanel4.Size = new Size(ValueLookup.ltj(399), ValueLookup.ltj(184));
            tableLayoutPanel4.TabIndex = ValueLookup.ltj(147);

            // zentevikLabel4
            zentevikLabel4.AutoSize = true;
            zentevikLabel4.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            zentevikLabel4.Dock = (DockStyle) ValueLookup.ltj(1);
            zentevikLabel4.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            zentevikLabel4.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            zentevikLabel4.Location = new Point(ValueLookup.ltj(220), 0);
            zentevikLabel4.Name = StringLookup.ltg(6480);
            zentevikLabel4.Size = new Size(ValueLookup.ltj(415), ValueLookup.ltj(184));
            zentevikLabel4.TabIndex = ValueLookup.ltj(125);
            zentevikLabel4.Text = StringLookup.ltg(7033);
            zentevikLabel4.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // cboMinPanSpeed
            cboMinPanSpeed.Anchor = (AnchorStyles) ValueLookup.ltj(11);
            cboMinPanSpeed.BackColor = Color.White;
            cboMinPanSpeed.DropDownStyle = ComboBoxStyle.DropDownList;
            cboMinPanSpeed.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            cboMinPanSpeed.ForeColor = Color.FromArgb(ValueLookup.ltj(27), ValueLookup.ltj(27), ValueLookup.ltj(27));
            cboMinPanSpeed.FormattingEnabled = true;
            cboMinPanSpeed.Location = new Point(ValueLookup.ltj(18), ValueLookup.ltj(12));
            cboMinPanSpeed.Margin = new Padding(ValueLookup.ltj(18), 3, 3, 3);
            cboMinPanSpeed.Name = StringLookup.ltg(6573);
            cboMinPanSpeed.Size = new Size(ValueLookup.ltj(20), ValueLookup.ltj(76));
            cboMinPanSpeed.TabIndex = ValueLookup.ltj(94);
            cboMinPanSpeed.WidgetStatus = (BorderStatus) ValueLookup.ltj(3);
            cboMinPanSpeed.SelectedIndexChanged += new EventHandler(CboMinSpeedChange);

            // tableLayoutPanel5
            tableLayoutPanel5.ColumnCount = 2;
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, ValueLookup.mvf(5)));
            tableLayoutPanel5.Controls.Add(zentevikLabel5, 0, 0);
            tableLayoutPanel5.Controls.Add(cboMaxPanSpeed, 0, 0);
            tableLayoutPanel5.Dock = (DockStyle) ValueLookup.ltj(1);
            tableLayoutPanel5.Location = new Point(ValueLookup.ltj(35), ValueLookup.ltj(418));
            tableLayoutPanel5.Name = StringLookup.ltg(6556);
            tableLayoutPanel5.RowCount = 1;
            tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, ValueLookup.mvf(5)));
            tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(118)));
            tableLayoutPanel5.Size = new Size(ValueLookup.ltj(399), ValueLookup.ltj(184));
            tableLayoutPanel5.TabIndex = ValueLookup.ltj(20);

            // zentevikLabel5
            zentevikLabel5.AutoSize = true;
            zentevikLabel5.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            zentevikLabel5.Dock = (DockStyle) ValueLookup.ltj(1);
            zentevikLabel5.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            zentevikLabel5.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            zentevikLabel5.Location = new Point(ValueLookup.ltj(220), 0);
            zentevikLabel5.Name = StringLookup.ltg(6591);
            zentevikLabel5.Size = new Size(ValueLookup.ltj(415), ValueLookup.ltj(184));
            zentevikLabel5.TabIndex = ValueLookup.ltj(94);
            zentevikLabel5.Text = StringLookup.ltg(7033);
            zentevikLabel5.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // cboMaxPanSpeed
            cboMaxPanSpeed.Anchor = (AnchorStyles) ValueLookup.ltj(11);
            cboMaxPanSpeed.BackColor = Color.White;
            cboMaxPanSpeed.DropDownStyle = ComboBoxStyle.DropDownList;
            cboMaxPanSpeed.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            cboMaxPanSpeed.ForeColor = Color.FromArgb(ValueLookup.ltj(27), ValueLookup.ltj(27), ValueLookup.ltj(27));
            cboMaxPanSpeed.FormattingEnabled = true;
            cboMaxPanSpeed.Location = new Point(ValueLookup.ltj(18), ValueLookup.ltj(12));
            cboMaxPanSpeed.Margin = new Padding(ValueLookup.ltj(18), 3, 3, 3);
            cboMaxPanSpeed.Name = StringLookup.ltg(7857);
            cboMaxPanSpeed.Size = new Size(ValueLookup.ltj(20), ValueLookup.ltj(76));
            cboMaxPanSpeed.TabIndex = ValueLookup.ltj(91);
            cboMaxPanSpeed.WidgetStatus = (BorderStatus) ValueLookup.ltj(3);
            cboMaxPanSpeed.SelectedIndexChanged += new EventHandler(CboMaxSpeedChange);

            // tableLayoutPanel6
            tableLayoutPanel6.ColumnCount = 2;
            tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, ValueLookup.mvf(5)));
            tableLayoutPanel6.Controls.Add(zentevikLabel6, 0, 0);
            tableLayoutPanel6.Controls.Add(cboCurPanSpeed, 0, 0);
            tableLayoutPanel6.Dock = (DockStyle) ValueLookup.ltj(1);
            tableLayoutPanel6.Location = new Point(ValueLookup.ltj(35), ValueLookup.ltj(419));
            tableLayoutPanel6.Name = StringLookup.ltg(7840);
            tableLayoutPanel6.RowCount = 1;
            tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Percent, ValueLookup.mvf(5)));
            tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(118)));
            tableLayoutPanel6.Size = new Size(ValueLookup.ltj(399), ValueLookup.ltj(184));
            tableLayoutPanel6.TabIndex = ValueLookup.ltj(40);

            // zentevikLabel6
            zentevikLabel6.AutoSize = true;
            zentevikLabel6.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            zentevikLabel6.Dock = (DockStyle) ValueLookup.ltj(1);
            zentevikLabel6.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            zentevikLabel6.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            zentevikLabel6.Location = new Point(ValueLookup.ltj(220), 0);
            zentevikLabel6.Name = StringLookup.ltg(8080);
            zentevikLabel6.Size = new Size(ValueLookup.ltj(415), ValueLookup.ltj(184));
            zentevikLabel6.TabIndex = ValueLookup.ltj(91);
            zentevikLabel6.Text = StringLookup.ltg(7033);
            zentevikLabel6.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // cboCurPanSpeed
            cboCurPanSpeed.Anchor = (AnchorStyles) ValueLookup.ltj(11);
            cboCurPanSpeed.BackColor = Color.White;
            cboCurPanSpeed.DropDownStyle = ComboBoxStyle.DropDownList;
            cboCurPanSpeed.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            cboCurPanSpeed.ForeColor = Color.FromArgb(ValueLookup.ltj(27), ValueLookup.ltj(27), ValueLookup.ltj(27));
            cboCurPanSpeed.FormattingEnabled = true;
            cboCurPanSpeed.Location = new Point(ValueLookup.ltj(18), ValueLookup.ltj(12));
            cboCurPanSpeed.Margin = new Padding(ValueLookup.ltj(18), 3, 3, 3);
            cboCurPanSpeed.Name = StringLookup.ltg(8070);
            cboCurPanSpeed.Size = new Size(ValueLookup.ltj(20), ValueLookup.ltj(76));
            cboCurPanSpeed.TabIndex = ValueLookup.ltj(119);
            cboCurPanSpeed.WidgetStatus = (BorderStatus) ValueLookup.ltj(3);
            cboCurPanSpeed.SelectedIndexChanged += new EventHandler(CboCurSpeedChange);

            // tableLayoutPanel7
            tableLayoutPanel7.ColumnCount = 2;
            tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, ValueLookup.mvf(5)));
            tableLayoutPanel7.Controls.Add(zentevikLabel7, 0, 0);
            tableLayoutPanel7.Controls.Add(cboMinZoomSpeed, 0, 0);
            tableLayoutPanel7.Dock = (DockStyle) ValueLookup.ltj(1);
            tableLayoutPanel7.Location = new Point(ValueLookup.ltj(35), ValueLookup.ltj(420));
            tableLayoutPanel7.Name = StringLookup.ltg(8181);
            tableLayoutPanel7.RowCount = 1;
            tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Percent, ValueLookup.mvf(5)));
            tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(118)));
            tableLayoutPanel7.Size = new Size(ValueLookup.ltj(399), ValueLookup.ltj(184));
            tableLayoutPanel7.TabIndex = ValueLookup.ltj(41);

            // zentevikLabel7
            zentevikLabel7.AutoSize = true;
            zentevikLabel7.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            zentevikLabel7.Dock = (DockStyle) ValueLookup.ltj(1);
            zentevikLabel7.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            zentevikLabel7.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            zentevikLabel7.Location = new Point(ValueLookup.ltj(220), 0);
            zentevikLabel7.Name = StringLookup.ltg(6767);
            zentevikLabel7.Size = new Size(ValueLookup.ltj(415), ValueLookup.ltj(184));
            zentevikLabel7.TabIndex = ValueLookup.ltj(126);
            zentevikLabel7.Text = StringLookup.ltg(7033);
            zentevikLabel7.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // cboMinZoomSpeed
            cboMinZoomSpeed.Anchor = (AnchorStyles) ValueLookup.ltj(11);
            cboMinZoomSpeed.BackColor = Color.White;
            cboMinZoomSpeed.DropDownStyle = ComboBoxStyle.DropDownList;
            cboMinZoomSpeed.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            cboMinZoomSpeed.ForeColor = Color.FromArgb(ValueLookup.ltj(27), ValueLookup.ltj(27), ValueLookup.ltj(27));
            cboMinZoomSpeed.FormattingEnabled = true;
            cboMinZoomSpeed.Location = new Point(ValueLookup.ltj(18), ValueLookup.ltj(12));
            cboMinZoomSpeed.Margin = new Padding(ValueLookup.ltj(18), 3, 3, 3);
            cboMinZoomSpeed.Name = StringLookup.ltg(6749);
            cboMinZoomSpeed.Size = new Size(ValueLookup.ltj(20), ValueLookup.ltj(76));
            cboMinZoomSpeed.TabIndex = ValueLookup.ltj(184);
            cboMinZoomSpeed.WidgetStatus = (BorderStatus) ValueLookup.ltj(3);
            cboMinZoomSpeed.SelectedIndexChanged += new EventHandler(CboMinSpeedChange);

            // tableLayoutPanel8
            tableLayoutPanel8.ColumnCount = 2;
            tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel8.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, ValueLookup.mvf(5)));
            tableLayoutPanel8.Controls.Add(zentevikLabel8, 0, 0);
            tableLayoutPanel8.Controls.Add(cboMaxZoomSpeed, 0, 0);
            tableLayoutPanel8.Dock = (DockStyle) ValueLookup.ltj(1);
            tableLayoutPanel8.Location = new Point(ValueLookup.ltj(35), ValueLookup.ltj(421));
            tableLayoutPanel8.Name = StringLookup.ltg(6733);
            tableLayoutPanel8.RowCount = 1;
            tableLayoutPanel8.RowStyles.Add(new RowStyle(SizeType.Percent, ValueLookup.mvf(5)));
            tableLayoutPanel8.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(118)));
            tableLayoutPanel8.Size = new Size(ValueLookup.ltj(399), ValueLookup.ltj(184));
            tableLayoutPanel8.TabIndex = ValueLookup.ltj(304);

            // zentevikLabel8
            zentevikLabel8.AutoSize = true;
            zentevikLabel8.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            zentevikLabel8.Dock = (DockStyle) ValueLookup.ltj(1);
            zentevikLabel8.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            zentevikLabel8.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            zentevikLabel8.Location = new Point(ValueLookup.ltj(220), 0);
            zentevikLabel8.Name = StringLookup.ltg(6923);
            zentevikLabel8.Size = new Size(ValueLookup.ltj(415), ValueLookup.ltj(184));
            zentevikLabel8.TabIndex = ValueLookup.ltj(126);
            zentevikLabel8.Text = StringLookup.ltg(7033);
            zentevikLabel8.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // cboMaxZoomSpeed
            cboMaxZoomSpeed.Anchor = (AnchorStyles) ValueLookup.ltj(11);
            cboMaxZoomSpeed.BackColor = Color.White;
            cboMaxZoomSpeed.DropDownStyle = ComboBoxStyle.DropDownList;
            cboMaxZoomSpeed.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            cboMaxZoomSpeed.ForeColor = Color.FromArgb(ValueLookup.ltj(27), ValueLookup.ltj(27), ValueLookup.ltj(27));
            cboMaxZoomSpeed.FormattingEnabled = true;
            cboMaxZoomSpeed.Location = new Point(ValueLookup.ltj(18), ValueLookup.ltj(12));
            cboMaxZoomSpeed.Margin = new Padding(ValueLookup.ltj(18), 3, 3, 3);
            cboMaxZoomSpeed.Name = StringLookup.ltg(7014);
            cboMaxZoomSpeed.Size = new Size(ValueLookup.ltj(20), ValueLookup.ltj(76));
            cboMaxZoomSpeed.TabIndex = ValueLookup.ltj(4);
            cboMaxZoomSpeed.WidgetStatus = (BorderStatus) ValueLookup.ltj(3);
            cboMaxZoomSpeed.SelectedIndexChanged += new EventHandler(CboMaxSpeedChange);

            // tableLayoutPanel9
            tableLayoutPanel9.ColumnCount = 2;
            tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, ValueLookup.mvf(5)));
            tableLayoutPanel9.Controls.Add(zentevikLabel9, 0, 0);
            tableLayoutPanel9.Controls.Add(cboCurZoomSpeed, 0, 0);
            tableLayoutPanel9.Dock = (DockStyle) ValueLookup.ltj(1);
            tableLayoutPanel9.Location = new Point(ValueLookup.ltj(35), ValueLookup.ltj(422));
            tableLayoutPanel9.Name = StringLookup.ltg(8167);
            tableLayoutPanel9.RowCount = 1;
            tableLayoutPanel9.RowStyles.Add(new RowStyle(SizeType.Percent, ValueLookup.mvf(5)));
            tableLayoutPanel9.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(118)));
            tableLayoutPanel9.Size = new Size(ValueLookup.ltj(399), ValueLookup.ltj(184));
            tableLayoutPanel9.TabIndex = ValueLookup.ltj(108);

            // zentevikLabel9
            zentevikLabel9.AutoSize = true;
            zentevikLabel9.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            zentevikLabel9.Dock = (DockStyle) ValueLookup.ltj(1);
            zentevikLabel9.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            zentevikLabel9.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            zentevikLabel9.Location = new Point(ValueLookup.ltj(220), 0);
            zentevikLabel9.Name = StringLookup.ltg(8145);
            zentevikLabel9.Size = new Size(ValueLookup.ltj(415), ValueLookup.ltj(184));
            zentevikLabel9.TabIndex = ValueLookup.ltj(126);
            zentevikLabel9.Text = StringLookup.ltg(7033);
            zentevikLabel9.TextAlign = (ContentAlignment) ValueLookup.ltj(5);

            // cboCurZoomSpeed
            cboCurZoomSpeed.Anchor = (AnchorStyles) ValueLookup.ltj(11);
            cboCurZoomSpeed.BackColor = Color.White;
            cboCurZoomSpeed.DropDownStyle = ComboBoxStyle.DropDownList;
            cboCurZoomSpeed.Font = new Font(StringLookup.ltg(6915), ValueLookup.mvf(2));
            cboCurZoomSpeed.ForeColor = Color.FromArgb(ValueLookup.ltj(27), ValueLookup.ltj(27), ValueLookup.ltj(27));
            cboCurZoomSpeed.FormattingEnabled = true;
            cboCurZoomSpeed.Location = new Point(ValueLookup.ltj(18), ValueLookup.ltj(12));
            cboCurZoomSpeed.Margin = new Padding(ValueLookup.ltj(18), 3, 3, 3);
            cboCurZoomSpeed.Name = StringLookup.ltg(8135);
            cboCurZoomSpeed.Size = new Size(ValueLookup.ltj(20), ValueLookup.ltj(76));
            cboCurZoomSpeed.TabIndex = ValueLookup.ltj(154);
            cboCurZoomSpeed.WidgetStatus = (BorderStatus) ValueLookup.ltj(3);
            cboCurZoomSpeed.SelectedIndexChanged += new EventHandler(CboCurSpeedChange);

            // ZentevikMotorControlControl
            AutoScaleDimensions = new SizeF(ValueLookup.mvf(8), ValueLookup.mvf(9));
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            BackColor = SystemColors.Control;
            Controls.Add(tlpMotorControl);
            Name = StringLookup.ltg(7716);
            Size = new Size(ValueLookup.ltj(327), ValueLookup.ltj(398));
            tlpMotorControl.ResumeLayout(false);
            tlpMotorControl.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tableLayoutPanel3.ResumeLayout(false);
            tableLayoutPanel3.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            tableLayoutPanel2.PerformLayout();
            tableLayoutPanel4.ResumeLayout(false);
            tableLayoutPanel4.PerformLayout();
            tableLayoutPanel5.ResumeLayout(false);
            tableLayoutPanel5.PerformLayout();
            tableLayoutPanel6.ResumeLayout(false);
            tableLayoutPanel6.PerformLayout();
            tableLayoutPanel7.ResumeLayout(false);
            tableLayoutPanel7.PerformLayout();
            tableLayoutPanel8.ResumeLayout(false);
            tableLayoutPanel8.PerformLayout();
            tableLayoutPanel9.ResumeLayout(false);
            tableLayoutPanel9.PerformLayout();
            ResumeLayout(false);
        }

        #endregion Designer

        /// <summary>
        ///     Widgets belonging to one motor (pan, tilt or zoom).
        /// </summary>
        private class MotorControlBinding
        {
            /// <summary>
            /// Copied into the event arguments by every handler. The handlers find a binding by
            /// widget reference and return this value as the motor type.
            /// </summary>
            public MotorControlType MotorType2 { get; set; }

            public ZentevikCheckBox EnableCheck { get; set; }

            public ZentevikSlider MinRangeSlider { get; set; }

            /// <summary>
            /// Created in the constructor around MinRangeSlider. UpdateMotorControlStatus sets its
            /// StatusMessage and Dispose releases it.
            /// </summary>
            public ZentevikStatusDecorator MinRangeDecorator { get; set; }

            public ZentevikSlider MaxRangeSlider { get; set; }

            public ZentevikStatusDecorator MaxRangeDecorator { get; set; }

            public ZentevikSlider FullRangeStepsSlider { get; set; }

            public ZentevikStatusDecorator FullRangeStepsDecorator { get; set; }

            public ZentevikComboBox MinSpeedCombo { get; set; }

            public ZentevikStatusDecorator MinSpeedDecorator { get; set; }

            public ZentevikComboBox MaxSpeedCombo { get; set; }

            public ZentevikStatusDecorator MaxSpeedDecorator { get; set; }

            public ZentevikComboBox CurrentSpeedCombo { get; set; }

            public ZentevikStatusDecorator CurrentSpeedDecorator { get; set; }

            /// <summary>
            ///     Applies the multiply factor to the range sliders on the owner's thread.
            /// </summary>
            /// <param name="factor">The factor.</param>
            /// <param name="owner">The owning control.</param>
            public void ApplyFactor(double factor, Control owner)
            {
                // Each slider update is queued as its own action with the control as owner.
                // MultiplyFactorDecimal is set on the min and max range sliders only.
                Utility.Threading.ExecuteAction(() => { MinRangeSlider.MultiplyFactorDecimal = factor; }, owner);
                Utility.Threading.ExecuteAction(() => { MaxRangeSlider.MultiplyFactorDecimal = factor; }, owner);
            }
        }
    }
}
