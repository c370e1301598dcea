using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// Defines a <see cref="UserControl"/> that contains a TriLevel dimming,
    /// BiLevel dimming and TriLevel Line 1 dimming and gives the control over 
    /// TriLevel Line 2 dimming in LordeMex.
    /// </summary>
    [ComVisible(false)]
    public partial class ZentevikStepDimmingControl : UserControl
    {
        #region Private Members

        /// <summary>
        /// Each decorator wraps one widget and holds that widget's status message; they are created
        /// only after InitializeComponent has built the widgets, and are released in Dispose.
        /// </summary>
        private readonly ZentevikStatusDecorator _modeDecorator;
        private readonly ZentevikStatusDecorator _biActiveDimLevelDecorator;
        private readonly ZentevikStatusDecorator _triLine1DimLevelDecorator;
        private readonly ZentevikStatusDecorator _triLine2DimLevelDecorator;

        /// <summary>
        /// Read only by UpdateEnabledState; it decides whether the enable check box itself can be
        /// used.
        /// </summary>
        private bool _enablingAllowed;
        /// <summary>
        /// Combined with the check box state in UpdateEnabledState to enable or disable the mode
        /// group and all three sliders.
        /// </summary>
        private bool _configuringAllowed;
        /// <summary>
        /// Gates only the five public events; the private handlers still update _mode, enablement
        /// and row visibility while it is set.
        /// </summary>
        private bool _suspendEvents;
        /// <summary>
        /// 0 selects BiLevel and 1 selects TriLevel; written by the Mode setter and by UpdateMode
        /// when a radio button is checked.
        /// </summary>
        private byte _mode;

        /// <summary>
        /// Child widgets are created and placed in InitializeComponent and are null until it has
        /// run.
        /// </summary>
        private TableLayoutPanel tlpMain;
        private ZentevikCheckBox chkEnabled;
        private ZentevikLabel lblMode;
        private ZentevikLabel lblBiActiveDimLevel;
        private ZentevikLabel lblTriLine1DimLevel;
        private ZentevikLabel lblTriLine2DimLevel;
        private ZentevikSlider slrTriLine2DimLevel;
        private ZentevikSlider slrBiActiveDimLevel;
        private ZentevikSlider slrTriLine1DimLevel;
        private ZentevikGroupBox grpMode;
        private ZentevikRadioButton radTriLevel;
        private ZentevikRadioButton radBiLevel;
        private TableLayoutPanel tlpMode;

        #endregion

        #region Public Events

        /// <summary>
        /// Defines the event that gets fired when the enabled state of the feature is changed.
        /// </summary>
        public event EventHandler FeatureEnabledChanged;

        /// <summary>
        /// Defines the event that gets fired when the mode of the dimming mechanism
        /// gets changed.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "Proper Suffix")]
        public event EventHandler ModeChanged;

        /// <summary>
        /// Defines the event that gets fired when the biactive dimming level is changed.
        /// </summary>
        public event EventHandler BiActiveDimLevelChanged;

        /// <summary>
        /// Defines the event that gets fired when the triLine1 dimming level is changed.
        /// </summary>
        public event EventHandler TriLine1DimLevelChanged;

        /// <summary>
        /// Defines the event that gets fired when the triLine2 dimming level is changed.
        /// </summary>
        public event EventHandler TriLine2DimLevelChanged;

        #endregion Public Events

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ZentevikStepDimmingControl"/> class.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors", Justification = "Reviewed. Suppression is OK here.")]
        public ZentevikStepDimmingControl()
        {
            // Both rights start granted, so until a caller changes them the check box is usable
            // and configuration depends only on whether it is checked.
            _enablingAllowed = true;
            _configuringAllowed = true;

            // Must come before the decorators are built, because each decorator receives one of
            // the widgets this call creates.
            InitializeComponent();

            _modeDecorator = new ZentevikStatusDecorator(grpMode);
            _biActiveDimLevelDecorator = new ZentevikStatusDecorator(slrBiActiveDimLevel);
            _triLine1DimLevelDecorator = new ZentevikStatusDecorator(slrTriLine1DimLevel);
            _triLine2DimLevelDecorator = new ZentevikStatusDecorator(slrTriLine2DimLevel);

            // _mode is still 0 here, so this checks the BiLevel button, and the next call hides
            // the TriLevel rows to match.
            Threading.ExecuteAction(UpdateRbChecked, this);
            Threading.ExecuteAction(UpdateLabelVisibility, this);
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether the widget is enabled.
        /// </summary>
        public bool FeatureEnabled
        {
            get
            {
                ThrowObjectDisposedException();

                // Reads the check box directly, so the value reflects both user clicks and the
                // setter.
                return chkEnabled.Checked;
            }

            set
            {
                ThrowObjectDisposedException();

                // If the check box raises its change event for this assignment, the handler also
                // refreshes enablement and raises FeatureEnabledChanged unless events are
                // suspended.
                Threading.ExecuteAction(() => chkEnabled.Checked = value, this);
                // Refreshes enablement explicitly, so the slider and mode states follow the new
                // value even when no change event reaches the handler.
                Threading.ExecuteAction(UpdateEnabledState, this);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the mode of the dimming mechanism.
        /// </summary>
        /// <remarks>
        /// <para>This property can only have 2 possible values: </para>
        /// <para>0 - Use BiLevel</para>
        /// <para>1 - Use TriLevel</para>
        /// </remarks>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", Justification = "Intended Use. Suppression is OK here.")]
        public byte Mode
        {
            get
            {
                ThrowObjectDisposedException();

                return _mode;
            }

            // Any byte is accepted. For example 2: UpdateRbChecked checks BiLevel, since it treats
            // everything but 1 that way, UpdateLabelVisibility matches neither branch and leaves
            // the rows unchanged, and the getter still returns 2.
            set
            {
                ThrowObjectDisposedException();

                // An unchanged value skips both UI updates; the setter itself never raises
                // ModeChanged.
                if (_mode != value)
                {
                    _mode = value;
                    Threading.ExecuteAction(UpdateRbChecked, this);
                    Threading.ExecuteAction(UpdateLabelVisibility, this);
                }
            }
        }

        /// <summary>
        /// Returns the <see cref="BorderStatus"/> of the mode of the instance
        /// </summary>
        public BorderStatus ModeStatus
        {
            get
            {
                ThrowObjectDisposedException();
                // The border status lives on the group box widget itself, separately from the
                // message held by _modeDecorator.
                return grpMode.WidgetStatus;
            }

            set
            {
                ThrowObjectDisposedException();
                grpMode.WidgetStatus = value;
            }
        }

        /// <summary>
        /// Returns the decorated status message of the mode of the instance
        /// </summary>
        public string ModeStatusMessage
        {
            get
            {
                ThrowObjectDisposedException();
                // The message belongs to the decorator wrapping grpMode, not to the group box.
                return _modeDecorator.StatusMessage;
            }

            set
            {
                ThrowObjectDisposedException();
                _modeDecorator.StatusMessage = value;
            }
        }

        /// <summary>
        /// indicate the minimum biactive dimming level in the instance
        /// </summary>
        public byte BiActiveDimLevelMinimum
        {
            get
            {
                ThrowObjectDisposedException();

                // Convert.ToByte throws OverflowException if the slider's limit lies outside 0 to
                // 255, so the slider must be kept within byte range.
                return Convert.ToByte(slrBiActiveDimLevel.Minimum);
            }

            set
            {
                ThrowObjectDisposedException();

                // The comparison runs on the calling thread; only the assignment is routed through
                // Threading.ExecuteAction.
                if (slrBiActiveDimLevel.Minimum != value)
                {
                    Threading.ExecuteAction(() => slrBiActiveDimLevel.Minimum = value, this);
                }
            }
        }

        /// <summary>
        /// indicate the maximum biactive dimming level in the instance
        /// </summary>
        public byte BiActiveDimLevelMaximum
        {
            get
            {
                ThrowObjectDisposedException();

                // Same conversion as the minimum: a slider maximum above 255 makes this getter
                // throw OverflowException.
                return Convert.ToByte(slrBiActiveDimLevel.Maximum);
            }

            set
            {
                ThrowObjectDisposedException();

                if (slrBiActiveDimLevel.Maximum != value)
                {
                    Threading.ExecuteAction(() => slrBiActiveDimLevel.Maximum = value, this);
                }
            }
        }

        /// <summary>
        /// indicate the biactive dimming level in the instance
        /// </summary>
        public byte BiActiveDimLevel
        {
            get
            {
                ThrowObjectDisposedException();

                // Returns the slider's current position; it does not depend on the mode, so the
                // value is readable even when BiLevel is not selected.
                return Convert.ToByte(slrBiActiveDimLevel.Value);
            }

            set
            {
                ThrowObjectDisposedException();

                // Writing an equal value does nothing; a different value reaches the slider, whose
                // ValueChangedEvent may then raise BiActiveDimLevelChanged.
                if (slrBiActiveDimLevel.Value != value)
                {
                    Threading.ExecuteAction(() => slrBiActiveDimLevel.Value = value, this);
                }
            }
        }

        /// <summary>
        /// Returns the <see cref="BorderStatus"/> of the biactive dimming level of the instance
        /// </summary>
        public BorderStatus BiActiveDimLevelStatus
        {
            get
            {
                ThrowObjectDisposedException();
                // Status is stored on the slider, so it survives changes to the slider's value.
                return slrBiActiveDimLevel.WidgetStatus;
            }

            set
            {
                ThrowObjectDisposedException();
                slrBiActiveDimLevel.WidgetStatus = value;
            }
        }

        /// <summary>
        /// Returns the decorated status message of the biactive dimming level of the instance
        /// </summary>
        public string BiActiveDimLevelStatusMessage
        {
            get
            {
                ThrowObjectDisposedException();
                // Read from the decorator created in the constructor around slrBiActiveDimLevel.
                return _biActiveDimLevelDecorator.StatusMessage;
            }

            set
            {
                ThrowObjectDisposedException();
                _biActiveDimLevelDecorator.StatusMessage = value;
            }
        }

        /// <summary>
        /// indicate the minimum trilevel line1 dimming level in the instance
        /// </summary>
        public byte TriLine1DimLevelMinimum
        {
            get
            {
                ThrowObjectDisposedException();

                return Convert.ToByte(slrTriLine1DimLevel.Minimum);
            }

            set
            {
                ThrowObjectDisposedException();

                if (slrTriLine1DimLevel.Minimum != value)
                {
                    Threading.ExecuteAction(() => slrTriLine1DimLevel.Minimum = value, this);
                }
            }
        }

        /// <summary>
        /// indicate the maximum trilevel line1 dimming level in the instance
        /// </summary>
        public byte TriLine1DimLevelMaximum
        {
            get
            {
                ThrowObjectDisposedException();

                return Convert.ToByte(slrTriLine1DimLevel.Maximum);
            }

            set
            {
                ThrowObjectDisposedException();

                if (slrTriLine1DimLevel.Maximum != value)
                {
                    Threading.ExecuteAction(() => slrTriLine1DimLevel.Maximum = value, this);
                }
            }
        }

        /// <summary>
        /// indicate the trilevel line1 dimming level in the instance
        /// </summary>
        public byte TriLine1DimLevel
        {
            get
            {
                ThrowObjectDisposedException();

                // Readable even while this slider is hidden in BiLevel mode.
                return Convert.ToByte(slrTriLine1DimLevel.Value);
            }

            set
            {
                ThrowObjectDisposedException();

                if (slrTriLine1DimLevel.Value != value)
                {
                    // If this assignment reaches the slider's ValueChangedEvent,
                    // TriLine1DimLevelChanged is raised unless events are suspended.
                    Threading.ExecuteAction(() => slrTriLine1DimLevel.Value = value, this);
                }
            }
        }

        /// <summary>
        /// Returns the <see cref="BorderStatus"/> of the trilevel line1 dimming level of the instance
        /// </summary>
        public BorderStatus TriLine1DimLevelStatus
        {
            get
            {
                ThrowObjectDisposedException();
                return slrTriLine1DimLevel.WidgetStatus;
            }

            set
            {
                ThrowObjectDisposedException();
                slrTriLine1DimLevel.WidgetStatus = value;
            }
        }

        /// <summary>
        /// Returns the decorated status message of the trilevel line1 dimming level of the instance
        /// </summary>
        public string TriLine1DimLevelStatusMessage
        {
            get
            {
                ThrowObjectDisposedException();
                // Read from the decorator created in the constructor around slrTriLine1DimLevel.
                return _triLine1DimLevelDecorator.StatusMessage;
            }

            set
            {
                ThrowObjectDisposedException();
                _triLine1DimLevelDecorator.StatusMessage = value;
            }
        }

        /// <summary>
        /// indicate the minimum trilevel line2 dimming level in the instance
        /// </summary>
        public byte TriLine2DimLevelMinimum
        {
            get
            {
                ThrowObjectDisposedException();

                return Convert.ToByte(slrTriLine2DimLevel.Minimum);
            }

            set
            {
                ThrowObjectDisposedException();

                if (slrTriLine2DimLevel.Minimum != value)
                {
                    Threading.ExecuteAction(() => slrTriLine2DimLevel.Minimum = value, this);
                }
            }
        }

        /// <summary>
        /// indicate the maximum trilevel line2 dimming level in the instance
        /// </summary>
        public byte TriLine2DimLevelMaximum
        {
            get
            {
                ThrowObjectDisposedException();

                return Convert.ToByte(slrTriLine2DimLevel.Maximum);
            }

            set
            {
                ThrowObjectDisposedException();

                if (slrTriLine2DimLevel.Maximum != value)
                {
                    Threading.ExecuteAction(() => slrTriLine2DimLevel.Maximum = value, this);
                }
            }
        }

        /// <summary>
        /// indicate the trilevel line2 dimming level in the instance
        /// </summary>
        public byte TriLine2DimLevel
        {
            get
            {
                ThrowObjectDisposedException();

                // Readable even while this slider is hidden in BiLevel mode.
                return Convert.ToByte(slrTriLine2DimLevel.Value);
            }

            set
            {
                ThrowObjectDisposedException();

                if (slrTriLine2DimLevel.Value != value)
                {
                    // If the slider raises its ValueChangedEvent here, TriLine2DimLevelChanged
                    // follows unless events are suspended.
                    Threading.ExecuteAction(() => slrTriLine2DimLevel.Value = value, this);
                }
            }
        }

        /// <summary>
        /// Returns the <see cref="BorderStatus"/> of the trilevel line2 dimming level of the instance
        /// </summary>
        public BorderStatus TriLine2DimLevelStatus
        {
            get
            {
                ThrowObjectDisposedException();
                return slrTriLine2DimLevel.WidgetStatus;
            }

            set
            {
                ThrowObjectDisposedException();
                slrTriLine2DimLevel.WidgetStatus = value;
            }
        }

        /// <summary>
        /// Returns the decorated status message of the trilevel line2 dimming level of the instance
        /// </summary>
        public string TriLine2DimLevelStatusMessage
        {
            get
            {
                ThrowObjectDisposedException();
                // Read from the decorator created in the constructor around slrTriLine2DimLevel.
                return _triLine2DimLevelDecorator.StatusMessage;
            }

            set
            {
                ThrowObjectDisposedException();
                _triLine2DimLevelDecorator.StatusMessage = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether enabling of step dimming is allowed.
        /// </summary>
        public bool EnablingAllowed
        {
            get
            {
                ThrowObjectDisposedException();

                return _enablingAllowed;
            }

            set
            {
                ThrowObjectDisposedException();

                // Only a real change refreshes enablement, so repeated assignments of the same
                // value cost nothing.
                if (_enablingAllowed != value)
                {
                    _enablingAllowed = value;
                    Threading.ExecuteAction(UpdateEnabledState, this);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether configuring of step dimming is allowed.
        /// </summary>
        public bool ConfiguringAllowed
        {
            get
            {
                ThrowObjectDisposedException();

                return _configuringAllowed;
            }

            set
            {
                ThrowObjectDisposedException();

                // Only a real change refreshes enablement. Clearing this right disables the mode
                // group and sliders even while the feature is checked.
                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    Threading.ExecuteAction(UpdateEnabledState, this);
                }
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Suspends raising subsequent events when user changes some values.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Reviewed. Suppression is OK here.")]
        public void SuspendEvents()
        {
            // The flag is a plain bool, not a counter: two SuspendEvents calls followed by one
            // ResumeEvents leave events flowing again.
            ThrowObjectDisposedException();

            _suspendEvents = true;
        }

        /// <summary>
        /// Resumes raising events when user changes some values.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Reviewed. Suppression is OK here.")]
        public void ResumeEvents()
        {
            ThrowObjectDisposedException();

            // Events that occurred while suspended are not replayed after resuming.
            _suspendEvents = false;
        }

        /// <summary>
        /// Sets whether the enable check box is shown. When it is hidden, its row is collapsed.
        /// </summary>
        /// <param name="hasEnabled">
        /// True if the check box should be visible. False otherwise.
        /// </param>
        public void SetHasEnabled(bool hasEnabled)
        {
            ThrowObjectDisposedException();

            // Visibility is routed through Threading.ExecuteAction like the other widget updates.
            Threading.ExecuteAction(() => chkEnabled.Visible = hasEnabled, this);

            // Passing true only makes the box visible again; it does not change the row 0 height.
            if (hasEnabled == false)
            {
                // Row 0 holds chkEnabled, so its height is changed to the value from
                // ValueLookup.mvf(11).
                Threading.ExecuteAction(() => tlpMain.RowStyles[0].Height = ValueLookup.mvf(11), this);
            }
        }

        /// <summary>
        /// Disposes the status decorators and the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The decorators are released first, while the widgets they wrap still exist;
            // base.Dispose then releases the child controls.
            _modeDecorator.Dispose();
            _biActiveDimLevelDecorator.Dispose();
            _triLine1DimLevelDecorator.Dispose();
            _triLine2DimLevelDecorator.Dispose();
            
            base.Dispose(disposing);
        }

        #endregion Public Methods
        #region Private Methods

        /// <summary>
        /// Throws <see cref="ObjectDisposedException"/> if the object is disposed.
        /// </summary>
        private void ThrowObjectDisposedException()
        {
            // IsDisposed comes from Control; the message uses the runtime type name, so a derived
            // control reports its own name.
            if (IsDisposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// method called to update the value of the mode to do the changes in the UI 
        /// </summary>
        private void UpdateMode()
        {
            // BiLevel is tested first. If neither button is checked, _mode keeps its previous
            // value.
            if (radBiLevel.Checked)
            {
                _mode = 0;
            }
            else
            {
                if (radTriLevel.Checked)
                {
                    _mode = 1;
                }
            }
        }

        /// <summary>
        /// Method called to update the visibility of labels based upon the value of the mode
        /// </summary>
        private void UpdateLabelVisibility()
        {
            // The row index is the same one used for the BiActive label and slider in
            // InitializeComponent; only the TriLevel label and slider pairs are hidden, never the
            // BiActive slider.
            if (_mode == 0)
            {
                tlpMain.RowStyles[ValueLookup.ltj(3)].Height = ValueLookup.mvf(16);
                lblTriLine1DimLevel.Visible = false;
                slrTriLine1DimLevel.Visible = false;
                lblTriLine2DimLevel.Visible = false;
                slrTriLine2DimLevel.Visible = false;
            }
            else
            {
                if (_mode == 1)
                {
                    // Mode 1 uses the ValueLookup.mvf(11) height for that row and shows both
                    // TriLevel pairs again.
                    tlpMain.RowStyles[ValueLookup.ltj(3)].Height = ValueLookup.mvf(11);
                    lblTriLine1DimLevel.Visible = true;
                    slrTriLine1DimLevel.Visible = true;
                    lblTriLine2DimLevel.Visible = true;
                    slrTriLine2DimLevel.Visible = true;
                }
            }
        }

        /// <summary>
        /// Method called to check the radio button that matches the mode
        /// </summary>
        private void UpdateRbChecked()
        {
            // Only 1 selects TriLevel; 0 and every other value check BiLevel.
            if (_mode == 1)
            {
                radTriLevel.Checked = true;
            }
            else
            {
                radBiLevel.Checked = true;
            }
        }

        /// <summary>
        /// The enable box follows the enabling right; the mode and the dim levels follow the
        /// configuring right while the feature is enabled.
        /// </summary>
        private void UpdateEnabledState()
        {
            // Example: with enabling allowed, configuring allowed and the box unchecked, the box
            // is clickable but the mode group and all sliders are disabled until it is checked.
            chkEnabled.Enabled = _enablingAllowed;

            // Reads the live check box state, so this must run after chkEnabled.Checked has
            // changed.
            var configurable = _configuringAllowed && chkEnabled.Checked;
            grpMode.Enabled = configurable;
            slrBiActiveDimLevel.Enabled = configurable;
            slrTriLine1DimLevel.Enabled = configurable;
            slrTriLine2DimLevel.Enabled = configurable;
        }

        /// <summary>
        /// Creates and lays out the child controls.
        /// </summary>
        private void InitializeComponent()
        {
            tlpMain = new TableLayoutPanel();
            grpMode = new ZentevikGroupBox();
            tlpMode = new TableLayoutPanel();
            radBiLevel = new ZentevikRadioButton();
            radTriLevel = new ZentevikRadioButton();
            chkEnabled = new ZentevikCheckBox();
            lblMode = new ZentevikLabel();
            lblBiActiveDimLevel = new ZentevikLabel();
            lblTriLine1DimLevel = new ZentevikLabel();
            lblTriLine2DimLevel = new ZentevikLabel();
            slrTriLine2DimLevel = new ZentevikSlider();
            slrBiActiveDimLevel = new ZentevikSlider();
            slrTriLine1DimLevel = new ZentevikSlider();
            tlpMain.SuspendLayout();
            grpMode.SuspendLayout();
            tlpMode.SuspendLayout();
            SuspendLayout();

            // tlpMain
            tlpMain.Anchor = (AnchorStyles)ValueLookup.ltj(66);
            tlpMain.BackColor = Color.Transparent;
            tlpMain.ColumnCount = ValueLookup.ltj(10);
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, ValueLookup.mvf(119)));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, ValueLookup.mvf(177)));
            tlpMain.ColumnStyles.Add(new ColumnStyle((SizeType)ValueLookup.ltj(3), ValueLookup.mvf(5)));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, ValueLookup.mvf(6)));
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, ValueLookup.mvf(6)));
            tlpMain.Controls.Add(grpMode, 1, 1);
            tlpMain.Controls.Add(chkEnabled, 0, 0);
            tlpMain.Controls.Add(lblMode, 0, 1);
            tlpMain.Controls.Add(lblBiActiveDimLevel, 0, ValueLookup.ltj(3));
            tlpMain.Controls.Add(lblTriLine1DimLevel, 0, ValueLookup.ltj(10));
            tlpMain.Controls.Add(lblTriLine2DimLevel, 0, ValueLookup.ltj(11));
            tlpMain.Controls.Add(slrTriLine2DimLevel, 1, ValueLookup.ltj(11));
            tlpMain.Controls.Add(slrBiActiveDimLevel, 1, ValueLookup.ltj(3));
            tlpMain.Controls.Add(slrTriLine1DimLevel, 1, ValueLookup.ltj(10));
            tlpMain.Location = new Point(0, 0);
            tlpMain.Name = StringLookup.ltg(62831);
            tlpMain.RowCount = ValueLookup.ltj(12);
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
            tlpMain.RowStyles.Add(new RowStyle());
            tlpMain.Size = new Size(ValueLookup.ltj(609), ValueLookup.ltj(457));
            tlpMain.TabIndex = 0;

            // grpMode
            grpMode.Controls.Add(tlpMode);
            grpMode.Dock = (DockStyle)ValueLookup.ltj(1);
            grpMode.Font = new Font(StringLookup.ltg(62858), ValueLookup.mvf(2), FontStyle.Bold);
            grpMode.Location = new Point(ValueLookup.ltj(326), ValueLookup.ltj(197));
            grpMode.Name = StringLookup.ltg(62823);
            grpMode.Size = new Size(ValueLookup.ltj(128), ValueLookup.ltj(184));
            grpMode.TabIndex = ValueLookup.ltj(18);
            grpMode.TabStop = false;
            grpMode.WidgetStatus = (BorderStatus)ValueLookup.ltj(3);

            // tlpMode
            tlpMode.Anchor = (AnchorStyles)ValueLookup.ltj(66);
            tlpMode.ColumnCount = ValueLookup.ltj(3);
            tlpMode.ColumnStyles.Add(new ColumnStyle((SizeType)ValueLookup.ltj(3), ValueLookup.mvf(31)));
            tlpMode.ColumnStyles.Add(new ColumnStyle((SizeType)ValueLookup.ltj(3), ValueLookup.mvf(31)));
            tlpMode.Controls.Add(radBiLevel, 0, 0);
            tlpMode.Controls.Add(radTriLevel, 1, 0);
            tlpMode.Location = new Point(0, 0);
            tlpMode.Name = StringLookup.ltg(62688);
            tlpMode.RowCount = 1;
            tlpMode.RowStyles.Add(new RowStyle((SizeType)ValueLookup.ltj(3), ValueLookup.mvf(5)));
            tlpMode.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(118)));
            tlpMode.Size = new Size(ValueLookup.ltj(128), ValueLookup.ltj(184));
            tlpMode.TabIndex = 0;

            // radBiLevel
            radBiLevel.Checked = false;
            radBiLevel.ChildTag = null;
            radBiLevel.Dock = (DockStyle)ValueLookup.ltj(1);
            radBiLevel.Font = new Font(StringLookup.ltg(62858), ValueLookup.mvf(2));
            radBiLevel.LabelText = StringLookup.ltg(62649);
            radBiLevel.Location = new Point(ValueLookup.ltj(10), ValueLookup.ltj(10));
            radBiLevel.Name = StringLookup.ltg(62759);
            radBiLevel.ParentTag = null;
            radBiLevel.Size = new Size(ValueLookup.ltj(484), ValueLookup.ltj(130));
            radBiLevel.TabIndex = ValueLookup.ltj(11);
            radBiLevel.WidgetStatus = (BorderStatus)ValueLookup.ltj(3);
            radBiLevel.CheckChangedEvent += new EventHandler(ModeChangedEvent);

            // radTriLevel
            radTriLevel.Checked = false;
            radTriLevel.ChildTag = null;
            radTriLevel.Dock = (DockStyle)ValueLookup.ltj(1);
            radTriLevel.Font = new Font(StringLookup.ltg(62858), ValueLookup.mvf(2));
            radTriLevel.LabelText = StringLookup.ltg(62626);
            radTriLevel.Location = new Point(ValueLookup.ltj(170), ValueLookup.ltj(10));
            radTriLevel.Name = StringLookup.ltg(62612);
            radTriLevel.ParentTag = null;
            radTriLevel.Size = new Size(ValueLookup.ltj(291), ValueLookup.ltj(130));
            radTriLevel.TabIndex = 1;
            radTriLevel.WidgetStatus = (BorderStatus)ValueLookup.ltj(3);
            radTriLevel.CheckChangedEvent += new EventHandler(ModeChangedEvent);

            // chkEnabled
            chkEnabled.Checked = false;
            chkEnabled.ChildTag = null;
            chkEnabled.Dock = (DockStyle)ValueLookup.ltj(1);
            chkEnabled.Font = new Font(StringLookup.ltg(62858), ValueLookup.mvf(2));
            chkEnabled.LabelText = ZentevikFccControlStrings.mao;
            chkEnabled.Location = new Point(ValueLookup.ltj(10), ValueLookup.ltj(10));
            chkEnabled.Name = StringLookup.ltg(62844);
            chkEnabled.ParentTag = null;
            chkEnabled.Size = new Size(ValueLookup.ltj(299), ValueLookup.ltj(184));
            chkEnabled.TabIndex = 0;
            chkEnabled.WidgetStatus = (BorderStatus)ValueLookup.ltj(3);
            chkEnabled.CheckChangedEvent += new EventHandler(ChkEnabledCheckedChangedEvent);

            // lblMode
            lblMode.AutoSize = true;
            lblMode.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblMode.Dock = (DockStyle)ValueLookup.ltj(1);
            lblMode.Font = new Font(StringLookup.ltg(62858), ValueLookup.mvf(2));
            lblMode.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblMode.Location = new Point(ValueLookup.ltj(10), ValueLookup.ltj(23));
            lblMode.Name = StringLookup.ltg(62939);
            lblMode.Size = new Size(ValueLookup.ltj(299), ValueLookup.ltj(23));
            lblMode.TabIndex = ValueLookup.ltj(3);
            lblMode.Text = StringLookup.ltg(62915);
            lblMode.TextAlign = (ContentAlignment)ValueLookup.ltj(5);

            // lblBiActiveDimLevel
            lblBiActiveDimLevel.AutoSize = true;
            lblBiActiveDimLevel.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblBiActiveDimLevel.Dock = (DockStyle)ValueLookup.ltj(1);
            lblBiActiveDimLevel.Font = new Font(StringLookup.ltg(62858), ValueLookup.mvf(2));
            lblBiActiveDimLevel.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblBiActiveDimLevel.Location = new Point(ValueLookup.ltj(10), ValueLookup.ltj(22));
            lblBiActiveDimLevel.Name = StringLookup.ltg(62616);
            lblBiActiveDimLevel.Size = new Size(ValueLookup.ltj(299), ValueLookup.ltj(23));
            lblBiActiveDimLevel.TabIndex = ValueLookup.ltj(1);
            lblBiActiveDimLevel.Text = StringLookup.ltg(62958);
            lblBiActiveDimLevel.TextAlign = (ContentAlignment)ValueLookup.ltj(5);

            // lblTriLine1DimLevel
            lblTriLine1DimLevel.AutoSize = true;
            lblTriLine1DimLevel.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblTriLine1DimLevel.Dock = (DockStyle)ValueLookup.ltj(1);
            lblTriLine1DimLevel.Font = new Font(StringLookup.ltg(62858), ValueLookup.mvf(2));
            lblTriLine1DimLevel.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblTriLine1DimLevel.Location = new Point(ValueLookup.ltj(10), ValueLookup.ltj(138));
            lblTriLine1DimLevel.Name = StringLookup.ltg(62807);
            lblTriLine1DimLevel.Size = new Size(ValueLookup.ltj(299), ValueLookup.ltj(23));
            lblTriLine1DimLevel.TabIndex = ValueLookup.ltj(12);
            lblTriLine1DimLevel.Text = StringLookup.ltg(62787);
            lblTriLine1DimLevel.TextAlign = (ContentAlignment)ValueLookup.ltj(5);

            // lblTriLine2DimLevel
            lblTriLine2DimLevel.AutoSize = true;
            lblTriLine2DimLevel.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            lblTriLine2DimLevel.Dock = (DockStyle)ValueLookup.ltj(1);
            lblTriLine2DimLevel.Font = new Font(StringLookup.ltg(62858), ValueLookup.mvf(2));
            lblTriLine2DimLevel.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
            lblTriLine2DimLevel.Location = new Point(ValueLookup.ltj(10), ValueLookup.ltj(314));
            lblTriLine2DimLevel.Name = StringLookup.ltg(62962);
            lblTriLine2DimLevel.Size = new Size(ValueLookup.ltj(299), ValueLookup.ltj(23));
            lblTriLine2DimLevel.TabIndex = ValueLookup.ltj(13);
            lblTriLine2DimLevel.Text = StringLookup.ltg(62762);
            lblTriLine2DimLevel.TextAlign = (ContentAlignment)ValueLookup.ltj(5);

            // slrTriLine2DimLevel
            slrTriLine2DimLevel.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            tlpMain.SetColumnSpan(slrTriLine2DimLevel, ValueLookup.ltj(3));
            slrTriLine2DimLevel.Location = new Point(ValueLookup.ltj(326), ValueLookup.ltj(326));
            slrTriLine2DimLevel.Name = StringLookup.ltg(62720);
            slrTriLine2DimLevel.Size = new Size(ValueLookup.ltj(610), ValueLookup.ltj(184));
            slrTriLine2DimLevel.TabIndex = ValueLookup.ltj(16);
            slrTriLine2DimLevel.Unit = StringLookup.ltg(62921);
            slrTriLine2DimLevel.WidgetStatus = (BorderStatus)ValueLookup.ltj(3);
            slrTriLine2DimLevel.ValueChangedEvent += new EventHandler(TriLine2DimLevelChangedEvent);

            // slrBiActiveDimLevel
            slrBiActiveDimLevel.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            tlpMain.SetColumnSpan(slrBiActiveDimLevel, ValueLookup.ltj(3));
            slrBiActiveDimLevel.Location = new Point(ValueLookup.ltj(326), ValueLookup.ltj(196));
            slrBiActiveDimLevel.Name = StringLookup.ltg(62923);
            slrBiActiveDimLevel.Size = new Size(ValueLookup.ltj(610), ValueLookup.ltj(184));
            slrBiActiveDimLevel.TabIndex = ValueLookup.ltj(14);
            slrBiActiveDimLevel.Unit = StringLookup.ltg(62921);
            slrBiActiveDimLevel.WidgetStatus = (BorderStatus)ValueLookup.ltj(3);
            slrBiActiveDimLevel.ValueChangedEvent += new EventHandler(DimLevelChangedEvent);

            // slrTriLine1DimLevel
            slrTriLine1DimLevel.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
            tlpMain.SetColumnSpan(slrTriLine1DimLevel, ValueLookup.ltj(3));
            slrTriLine1DimLevel.Location = new Point(ValueLookup.ltj(326), ValueLookup.ltj(84));
            slrTriLine1DimLevel.Name = StringLookup.ltg(62708);
            slrTriLine1DimLevel.Size = new Size(ValueLookup.ltj(610), ValueLookup.ltj(184));
            slrTriLine1DimLevel.TabIndex = ValueLookup.ltj(15);
            slrTriLine1DimLevel.Unit = StringLookup.ltg(62921);
            slrTriLine1DimLevel.WidgetStatus = (BorderStatus)ValueLookup.ltj(3);
            slrTriLine1DimLevel.ValueChangedEvent += new EventHandler(TriLine1DimLevelChangedEvent);

            // ZentevikStepDimmingControl
            AutoScaleDimensions = new SizeF(ValueLookup.mvf(8), ValueLookup.mvf(9));
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tlpMain);
            Name = StringLookup.ltg(62696);
            Size = new Size(ValueLookup.ltj(609), ValueLookup.ltj(457));
            tlpMain.ResumeLayout(false);
            tlpMain.PerformLayout();
            grpMode.ResumeLayout(false);
            tlpMode.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion Private Methods

        #region Private Events

        /// <summary>
        /// Event fired when the enable checkbox changed state.
        /// </summary>
        private void ChkEnabledCheckedChangedEvent(object sender, EventArgs e)
        {
            // Enablement is refreshed before listeners run, so a handler of FeatureEnabledChanged
            // sees the widgets already enabled or disabled.
            Threading.ExecuteAction(UpdateEnabledState, this);

            // Raised without arguments; listeners read FeatureEnabled for the new state.
            if (!_suspendEvents && FeatureEnabledChanged != null)
            {
                FeatureEnabledChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Event fired when the radiobutton Check changed event is raised.
        /// </summary>
        private void ModeChangedEvent(object sender, EventArgs e)
        {
            // Both radio buttons share this handler. Only a button that has become checked does
            // any work, so a button being unchecked raises nothing.
            if (((ZentevikRadioButton)sender).Checked)
            {
                // UpdateMode must run first because UpdateLabelVisibility reads the _mode value it
                // writes.
                Threading.ExecuteAction(UpdateMode, this);
                Threading.ExecuteAction(UpdateLabelVisibility, this);

                // Raised after _mode is updated, so listeners reading Mode get the newly selected
                // value.
                if (!_suspendEvents && ModeChanged != null)
                {
                    ModeChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Event fired when the biActive dimming slider is changed.
        /// </summary>
        private void DimLevelChangedEvent(object sender, EventArgs e)
        {
            // Bound only to slrBiActiveDimLevel; the event carries no value, so listeners read
            // BiActiveDimLevel.
            if (!_suspendEvents && BiActiveDimLevelChanged != null)
            {
                BiActiveDimLevelChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Event fired when the trilevel line1 dimming slider is changed.
        /// </summary>
        private void TriLine1DimLevelChangedEvent(object sender, EventArgs e)
        {
            // Bound only to slrTriLine1DimLevel; listeners read TriLine1DimLevel for the new
            // value.
            if (!_suspendEvents && TriLine1DimLevelChanged != null)
            {
                TriLine1DimLevelChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Event fired when the trilevel line2 dimming slider is changed.
        /// </summary>
        private void TriLine2DimLevelChangedEvent(object sender, EventArgs e)
        {
            // Bound only to slrTriLine2DimLevel; listeners read TriLine2DimLevel for the new
            // value.
            if (!_suspendEvents && TriLine2DimLevelChanged != null)
            {
                TriLine2DimLevelChanged(this, EventArgs.Empty);
            }
        }

        #endregion Private Events
    }
}
