/*
 * Hosts an on/off checkbox, a value slider that defaults to 0 to 2500 mA, and a hidden warning
 * icon and label in one user control, and re-raises slider and checkbox changes as ValueChanged
 * and FeatureEnabledChanged. Each property setter first checks that the control is not disposed
 * and stores the new value only when it differs. Where it applies, the setter pushes the value to
 * the slider, then hands UpdateControls to Threading.ExecuteAction to recompute which parts are
 * enabled and whether the checkbox row shows. FeatureEnabled maps to the checkbox either directly
 * or inverted, depending on EnablingMode. SuspendEvents and ResumeEvents share one flag that
 * silences both events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using LordeMex.Properties;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// Widget for the AutoOffCurrent.
    /// </summary>
    [ComVisible(false)]
    public partial class ZentevikLanralinControl : UserControl
    {
        #region _________________ F I E L D S _________________

        /// <summary>
        /// Status indicator of the value
        /// </summary>
        private readonly ZentevikStatusDecorator _valueStatusDecorator;

        /// <summary>
        /// Minimum value
        /// </summary>
        private int _minimum;

        /// <summary>
        /// Maximum value
        /// </summary>
        private int _maximum;

        /// <summary>
        /// Unit
        /// </summary>
        private string _unit;

        /// <summary>
        /// No value is assigned in the constructor, so this starts as Enable, the enum's first
        /// member.
        /// </summary>
        private LanralinEnablingMode _enablingMode;
        /// <summary>
        /// These flags start true in the constructor and feed UpdateControls: whether the checkbox
        /// is enabled, whether the slider is enabled, and the height of the checkbox row.
        /// </summary>
        private bool _enablingAllowed;
        private bool _configuringAllowed;
        private bool _showEnabled;

        /// <summary>
        /// Under Enable a checked box means the feature is on; under ExternalRSet the mapping is
        /// inverted, so a checked box means the feature is off.
        /// </summary>
        public enum LanralinEnablingMode
        {
            Enable,
            ExternalRSet
        }

        #endregion

        #region ===================== E V E N T S ======================

        /// <summary>
        /// Event indicating that the value has been changed
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Enabled status has changed event
        /// </summary>
        public event EventHandler FeatureEnabledChanged;

        #endregion

        /// <summary>
        /// Starts from the defaults the properties declare; the decorator wraps the slider made by
        /// InitializeComponent.
        /// </summary>
        public ZentevikLanralinControl()
        {
            // The fields are set before InitializeComponent so that the later steps read the
            // declared defaults.
            _minimum = 0;
            _maximum = 2500;
            _unit = "mA";
            _enablingAllowed = true;
            _configuringAllowed = true;
            _showEnabled = true;

            InitializeComponent();

            // The slider only exists after InitializeComponent, and the designer gives it no
            // range, so the range is copied here.
            slrValue.Minimum = _minimum;
            slrValue.Maximum = _maximum;
            // The decorator wraps the finished slider and is disposed in Dispose.
            _valueStatusDecorator = new ZentevikStatusDecorator(slrValue);
            // Runs directly rather than through Threading.ExecuteAction, applying the initial
            // enabled states and checkbox row height.
            UpdateControls();
        }

        #region ==================== P R O P E R T I E S ===================

        /// <summary>
        /// Sets or returns value of background color.
        /// </summary>
        [Description("BackColor")]
        [Category("Appearance")]
        public override Color BackColor
        {
            // Only the getter is overridden, so anything assigned, including the designer's
            // Color.White, goes to the base setter, while reads always return the color-scheme
            // background.
            get
            {
                CheckDisposed();
                return ColorScheme.GeneralColors.BackgroundColor1;
            }
        }

        /// <summary>
        /// Minimum value allowed
        /// </summary>
        [Description("Minimum")]
        [Category("Behavior")]
        [DefaultValue(0)]
        public int Minimum
        {
            get
            {
                CheckDisposed();
                return _minimum;
            }
            set
            {
                CheckDisposed();
                // The equality check skips both the slider update and the UpdateControls pass when
                // the value is unchanged.
                if (_minimum != value)
                {
                    _minimum = value;
                    slrValue.Minimum = _minimum;
                    Threading.ExecuteAction(UpdateControls, this);
                }
            }
        }

        /// <summary>
        /// Maximum value allowed
        /// </summary>
        [Description("Maximum")]
        [Category("Behavior")]
        [DefaultValue(2500)]
        public int Maximum
        {
            get
            {
                CheckDisposed();
                return _maximum;
            }
            set
            {
                CheckDisposed();
                if (_maximum != value)
                {
                    _maximum = value;
                    slrValue.Maximum = _maximum;
                    Threading.ExecuteAction(UpdateControls, this);
                }
            }
        }

        /// <summary>
        /// Unit of the value
        /// </summary>
        [Description("Unit")]
        [Category("Behavior")]
        [DefaultValue("mA")]
        public string Unit
        {
            get
            {
                CheckDisposed();
                return _unit;
            }
            set
            {
                CheckDisposed();
                if (_unit != value)
                {
                    _unit = value;
                    // Changing Unit only relabels the slider; the stored value is not converted.
                    slrValue.Unit = _unit;
                    Threading.ExecuteAction(UpdateControls, this);
                }
            }
        }


        [Description("How to enable or disable this feature")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public LanralinEnablingMode EnablingMode
        {
            get
            {
                CheckDisposed();

                return _enablingMode;
            }
            set
            {
                CheckDisposed();

                // Switching mode leaves the checkbox as it is, so FeatureEnabled flips: a checked
                // box reads true under Enable and false under ExternalRSet, and UpdateControls
                // then re-evaluates the slider.
                if (_enablingMode != value)
                {
                    _enablingMode = value;

                    Threading.ExecuteAction(UpdateControls, this);
                }
            }
        }

        [Description("Show enabled")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool ShowEnabled
        {
            get
            {
                CheckDisposed();

                return _showEnabled;
            }
            set
            {
                CheckDisposed();

                if (_showEnabled != value)
                {
                    // When this is false, UpdateControls collapses row 0 to height 0, which hides
                    // the checkbox but keeps its state.
                    _showEnabled = value;

                    Threading.ExecuteAction(UpdateControls, this);
                }
            }
        }

        [Description("Configuring allowed")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool ConfiguringAllowed
        {
            get
            {
                CheckDisposed();
                return _configuringAllowed;
            }
            set
            {
                CheckDisposed();
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    Threading.ExecuteAction(UpdateControls, this);
                }
            }
        }

        [Description("Enabling allowed")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool EnablingAllowed
        {
            get
            {
                CheckDisposed();
                return _enablingAllowed;
            }
            set
            {
                CheckDisposed();
                if (_enablingAllowed != value)
                {
                    // Only the checkbox's Enabled follows this flag; the slider depends on
                    // ConfiguringAllowed and FeatureEnabled instead.
                    _enablingAllowed = value;
                    Threading.ExecuteAction(UpdateControls, this);
                }
            }
        }

        public bool FeatureEnabled
        {
            get
            {
                CheckDisposed();

                // For example, in ExternalRSet mode with the box unchecked, this returns true.
                switch (EnablingMode)
                {
                    case LanralinEnablingMode.Enable:

                        return chkEnabled.Checked;

                    case LanralinEnablingMode.ExternalRSet:

                        return chkEnabled.Checked == false;

                    default:
                        // Reached only for a value outside the two named members, which counts as
                        // disabled.
                        return false;

                }
            }
            set
            {
                CheckDisposed();

                // The mode is read once here, so the action applies the mapping that was in force
                // when the setter was called.
                LanralinEnablingMode enablingMode = EnablingMode;

                Threading.ExecuteAction(
                    () =>
                    {
                        switch (enablingMode)
                        {
                            case LanralinEnablingMode.Enable:

                                chkEnabled.Checked = value;

                                break;

                            case LanralinEnablingMode.ExternalRSet:

                                // Example: setting FeatureEnabled to true in ExternalRSet mode
                                // clears the box, and the getter then reads Checked == false as
                                // true.
                                chkEnabled.Checked = value == false;

                                break;
                            default:

                                break;
                        }
                    }, this);
                // This separate pass re-derives whether the slider is enabled from the new
                // checkbox state.
                Threading.ExecuteAction(UpdateControls, this);
            }
        }

        /// <summary>
        /// Sets or returns the current value
        /// </summary>
        public int Value
        {
            // Reads the slider directly; this control keeps no copy of the value.
            get { CheckDisposed(); return slrValue.Value; }
            set
            {
                CheckDisposed();
                Threading.ExecuteAction(() => { slrValue.Value = value; }, this);
            }
        }

        /// <summary>
        /// Sets or returns the status indicator
        /// </summary>
        public BorderStatus ValueStatus
        {
            // The status is stored on the slider itself, while the message lives on the decorator
            // that wraps it.
            get { CheckDisposed(); return slrValue.WidgetStatus; }
            set
            {
                CheckDisposed();
                Threading.ExecuteAction(() => { slrValue.WidgetStatus = value; }, this);
            }
        }

        /// <summary>
        /// Sets or returns the message to be displayed with the status indicator
        /// </summary>
        public string ValueStatusMessage
        {
            get { CheckDisposed(); return _valueStatusDecorator.StatusMessage; }
            set
            {
                CheckDisposed();
                Threading.ExecuteAction(() => { _valueStatusDecorator.StatusMessage = value; }, this);
            }
        }

        #endregion

        #region ======================= M E T H O D S ======================

        /// <summary>
        /// The icon and label are toggled together; the designer creates both hidden in the third
        /// row.
        /// </summary>
        public void SetShowNtcOnLedSetWarning(bool value)
        {
            CheckDisposed();
            Threading.ExecuteAction(() => { pictureBoxNTConLedSetWarning.Visible = value; }, this);
            Threading.ExecuteAction(() => { lblNTConLedSetWarning.Visible = value; }, this);
        }

        public void SuspendEvents()
        {
            CheckDisposed();

            // While this is set, both ValueChanged and FeatureEnabledChanged are dropped, and
            // ResumeEvents does not raise the changes that happened in the meantime.
            _suspendEvents = true;
        }

        public void ResumeEvents()
        {
            CheckDisposed();

            _suspendEvents = false;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // The decorator is released first, before base.Dispose disposes the child controls,
            // including the slider it wraps.
            _valueStatusDecorator.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Each property accessor and method declared here calls this first, so any use after
        /// disposal throws ObjectDisposedException carrying the runtime type name.
        /// </summary>
        private void CheckDisposed()
        {
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Applies the rights and the enabled row; the value can only be set while the feature is
        /// enabled.
        /// </summary>
        private void UpdateControls()
        {
            // Example: with ConfiguringAllowed true, Enable mode and an unchecked box,
            // FeatureEnabled is false and the slider is disabled.
            chkEnabled.Enabled = EnablingAllowed;
            slrValue.Enabled = ConfiguringAllowed && FeatureEnabled;
            // A height of 0 on the absolute first row hides the docked checkbox; 30 matches the
            // designer's row style.
            tlpLanralin.RowStyles[0].Height = ShowEnabled ? 30 : 0;
        }

        private void slrAutoOffCurrent_ValueChanged(object sender, EventArgs e)
        {
            // Forwards the slider change; OnValueChanged applies the suspension flag.
            OnValueChanged();
        }

        private void chkEnabled_CheckChanged(object sender, EventArgs e)
        {
            OnFeatureEnabledChanged();
        }

        /// <summary>
        /// Starts false; only SuspendEvents and ResumeEvents set it, and both On methods below read
        /// it.
        /// </summary>
        private bool _suspendEvents;

        private void OnValueChanged()
        {
            if (_suspendEvents)
            {
                return;
            }

            // Copying the delegate first means that a handler removed between the check and the
            // call cannot cause a null invocation.
            EventHandler handler = ValueChanged;

            handler?.Invoke(this, new EventArgs());
        }

        private void OnFeatureEnabledChanged()
        {
            if (_suspendEvents)
            {
                return;
            }

            EventHandler handler = FeatureEnabledChanged;

            handler?.Invoke(this, new EventArgs());
        }
    }
}
