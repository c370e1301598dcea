/*
 * Hosts a settings panel for a temperature-driven dimming feature: an enable box, sliders for the
 * start-dim, stop-dim and shut-down temperatures, a dim-level slider, and a box that turns
 * shut-down off. Temperatures exist in two spaces. Callers read and write public values, while the
 * sliders and backing fields hold each value minus VALUE_SHIFT. SetValues pushes an external set
 * of values into the widgets with the change handlers muted. When the user moves a slider, its
 * handler copies the value back, narrows the other sliders' inner bounds through
 * UpdateTemperatures and raises the matching event.
 */
using FeatureGenerics.ViewModel;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;
using static Utility.FeatureSet;

namespace LordeMex.Features
{
    [ComVisibleAttribute(false)]
    public partial class ZentevikDriverTemperatureProtectionControl : UserControl
    {
        #region Events

        /// <summary>
        /// Each of these is raised from the matching widget handler after the backing field is
        /// updated, and is skipped while SuspendEvents is in force.
        /// </summary>
        public event EventHandler FeatureEnabledChanged;
        public event EventHandler StartDimChanged;
        public event EventHandler StopDimChanged;
        public event EventHandler ShutDownChanged;
        public event EventHandler DimLevelChanged;

        #endregion Events

        #region Properties

        public bool EnabledVisible
        {
            get { return chkEnable.Visible; }
            set
            {
                CheckDispose();
                Threading.ExecuteAction(() => chkEnable.Visible = value, this);
            }
        }

        public bool StopDimVisible
        {
            get
            {
                CheckDispose();
                return _stopDimVisible;
            }
            set
            {
                CheckDispose();
                _stopDimVisible = value;
            }
        }

        public bool ShutdownVisible
        {
            get
            {
                CheckDispose();
                return _shutdownVisible;
            }
            set
            {
                CheckDispose();
                _shutdownVisible = value;
            }
        }

        public bool FeatureEnabled
        {
            get
            {
                CheckDispose();
                return chkEnable.Checked;
            }
            set
            {
                CheckDispose();
                // The box is set first because UpdateEnabledState reads chkEnable.Checked; the
                // inner bounds are recomputed last.
                Threading.ExecuteAction(() => chkEnable.Checked = value, this);
                Threading.ExecuteAction(() => UpdateEnabledState(), this);
                Threading.ExecuteAction(() => UpdateTemperatures(), this);
            }
        }

        public bool ShutDownDisabled
        {
            get
            {
                CheckDispose();
                return chkShutDownDisabled.Checked;
            }
        }

        public int DimValuesDelta
        {
            get
            {
                CheckDispose();
                return _dimValuesDelta;
            }
            set
            {
                CheckDispose();
                _dimValuesDelta = value;
            }
        }

        /// <summary>
        /// Used by UpdateTemperatures only when the DtlLock tag is absent; the setter also
        /// refreshes the enable state.
        /// </summary>
        public int StopDimShutdownMinimumMargin
        {
            get
            {
                CheckDispose();
                return _stopDimShutdownMinimumMargin;
            }
            set
            {
                CheckDispose();
                _stopDimShutdownMinimumMargin = value;
                Threading.ExecuteAction(() => UpdateEnabledState(), this);
            }
        }

        /// <summary>
        /// Read only by UpdateLimits, in public units, so a new minimum reaches the slider only
        /// once a Max setter or MinDimLevel runs after it.
        /// </summary>
        public int MinStartDim { get; set; }
        public int MaxStartDim
        {
            // Stored shifted: setting 105 stores 50 as the slider maximum, and reading adds 55
            // back to give 105.
            get { return _maxStartTemp + VALUE_SHIFT; }
            set
            {
                CheckDispose();
                _maxStartTemp = value - VALUE_SHIFT;
                Threading.ExecuteAction(() => UpdateLimits(), this);
            }
        }

        public int StartDim
        {
            get
            {
                CheckDispose();

                return _tStartDim + VALUE_SHIFT;
            }
        }

        public int MinStopDim { get; set; }
        public int MaxStopDim
        {
            get { return _maxStopTemp + VALUE_SHIFT; }
            set
            {
                CheckDispose();
                _maxStopTemp = value - VALUE_SHIFT;
                Threading.ExecuteAction(() => UpdateLimits(), this);
            }
        }

        public int StopDim
        {
            get
            {
                CheckDispose();

                return _tStopDim + VALUE_SHIFT;
            }
        }

        public int MinShutdown { get; set; }
        public int MaxShutDown
        {
            get { return _maxShutDown + VALUE_SHIFT; }
            set
            {
                CheckDispose();
                _maxShutDown = value - VALUE_SHIFT;
                Threading.ExecuteAction(() => UpdateLimits(), this);
            }
        }

        public int ShutDown
        {
            get
            {
                CheckDispose();

                // A checked disabled box reports 0xFF instead of a temperature, the same marker
                // SetValues takes to mean shut-down is off.
                return chkShutDownDisabled.Checked 
                    ? SHUT_DOWN_NA 
                    : _tShutDown + VALUE_SHIFT;
            }
        }

        /// <summary>
        /// The dim level is a percentage and is not shifted.
        /// </summary>
        public int DimLevel
        {
            get
            {
                CheckDispose();

                return _dimLevel;
            }
        }

        public int MinDimLevel
        {
            get { return _minDimLevel; }
            set
            {
                CheckDispose();
                _minDimLevel = value;
                Threading.ExecuteAction(() => UpdateLimits(), this);
            }
        }

        public BorderStatus StartDimStatus
        {
            get
            {
                CheckDispose();
                return slrStartDim.WidgetStatus;
            }
            set
            {
                CheckDispose();
                Threading.ExecuteAction(() => slrStartDim.WidgetStatus = value, this);
            }
        }

        public string StartDimStatusMessage
        {
            get
            {
                CheckDispose();
                return _startDimDecorator.StatusMessage;
            }
            set
            {
                CheckDispose();
                Threading.ExecuteAction(() => _startDimDecorator.StatusMessage = value, this);
            }
        }

        public BorderStatus StopDimStatus
        {
            get
            {
                CheckDispose();
                return slrStopDim.WidgetStatus;
            }
            set
            {
                CheckDispose();
                Threading.ExecuteAction(() => slrStopDim.WidgetStatus = value, this);
            }
        }

        public string StopDimStatusMessage
        {
            get
            {
                CheckDispose();
                return _stopDimDecorator.StatusMessage;
            }
            set
            {
                CheckDispose();
                Threading.ExecuteAction(() => _stopDimDecorator.StatusMessage = value, this);
            }
        }

        public BorderStatus ShutDownStatus
        {
            get
            {
                CheckDispose();
                return slrShutDown.WidgetStatus;
            }
            set
            {
                CheckDispose();
                Threading.ExecuteAction(() => slrShutDown.WidgetStatus = value, this);
            }
        }

        public string ShutDownStatusMessage
        {
            get
            {
                CheckDispose();
                return _shutDownDecorator.StatusMessage;
            }
            set
            {
                CheckDispose();
                Threading.ExecuteAction(() => _shutDownDecorator.StatusMessage = value, this);
            }
        }

        public BorderStatus DimLevelStatus
        {
            get
            {
                CheckDispose();
                return slrDimLevel.WidgetStatus;
            }
            set
            {
                CheckDispose();
                Threading.ExecuteAction(() => slrDimLevel.WidgetStatus = value, this);
            }
        }

        public string DimLevelStatusMessage
        {
            get
            {
                CheckDispose();
                return _dimLevelDecorator.StatusMessage;
            }
            set
            {
                CheckDispose();
                Threading.ExecuteAction(() => _dimLevelDecorator.StatusMessage = value, this);
            }
        }

        public bool EnablingAllowed
        {
            get
            {
                CheckDispose();
                return _enablingAllowed;
            }

            set
            {
                CheckDispose();

                // Only a real change triggers a refresh of the enable state.
                if (_enablingAllowed != value)
                {
                    _enablingAllowed = value;
                    Threading.ExecuteAction(() => UpdateEnabledState(), this);
                }
            }
        }

        public bool ConfiguringAllowed
        {
            get
            {
                CheckDispose();
                return _configuringAllowed;
            }

            set
            {
                CheckDispose();

                if (_configuringAllowed != value)
                {
                    _configuringAllowed = value;
                    Threading.ExecuteAction(() => UpdateEnabledState(), this);
                }
            }
        }

        #endregion Properties

        #region Members

        /// <summary>
        /// Marker for shut-down being off, in public units; SetValues compares against it before
        /// shifting.
        /// </summary>
        private const byte SHUT_DOWN_NA = 0xFF;
        /// <summary>
        /// Offset between public and slider values: slider = public − 55, so a public 85 sits at
        /// slider position 30.
        /// </summary>
        private const int VALUE_SHIFT = 55;

        /// <summary>
        /// Status-message holders for the four sliders, exposed through the StatusMessage
        /// properties.
        /// </summary>
        private readonly ZentevikStatusDecorator _startDimDecorator;
        private readonly ZentevikStatusDecorator _stopDimDecorator;
        private readonly ZentevikStatusDecorator _shutDownDecorator;
        private readonly ZentevikStatusDecorator _dimLevelDecorator;

        /// <summary>
        /// Upper limits, held in slider space (public value minus VALUE_SHIFT).
        /// </summary>
        private int _maxStartTemp;
        private int _maxStopTemp;
        private int _maxShutDown;
        private int _minDimLevel;
        private int _dimValuesDelta;
        private int _stopDimShutdownMinimumMargin;

        /// <summary>
        /// Current settings; the three temperatures are in slider space, while _dimLevel is used as
        /// is.
        /// </summary>
        private int _tStartDim;
        private int _tStopDim;
        private int _tShutDown;
        private int _dimLevel;
        /// <summary>
        /// _suspendEvent mutes outgoing events only; _updateFromView makes the slider and box
        /// handlers return at once while SetValues writes the widgets.
        /// </summary>
        private bool _suspendEvent;
        private bool _stopDimVisible;
        private bool _shutdownVisible;
        private bool _shutdownDisabled;
        private bool _updateFromView;
        private bool _initialSetup;
        private bool _enablingAllowed;
        private bool _configuringAllowed;

        #endregion Members

        /// <summary>
        /// Loads a full set of public values. For example, startDim 85, stopDim 95, shutdownLevel
        /// 255 and dimLevel 40 give slider values 30 and 40, shut-down off, and dim level 40. The
        /// fields are set and the bounds recomputed before any slider is moved, so the inner bounds
        /// already reflect the new set.
        /// </summary>
        public void SetValues(int startDim, int stopDim, int shutdownLevel, int dimLevel)
        {
            CheckDispose();

            // Makes the widget handlers ignore the changes this method causes, so nothing is
            // echoed back to the caller as an event.
            _updateFromView = true;

            _shutdownDisabled = shutdownLevel == SHUT_DOWN_NA;

            _tStartDim = startDim - VALUE_SHIFT;
            _tStopDim = stopDim - VALUE_SHIFT;

            // With shut-down off, 255 would shift to 200; during initial setup the slider position
            // is instead parked at its maximum.
            _tShutDown = _initialSetup && _shutdownDisabled ? _maxShutDown : shutdownLevel - VALUE_SHIFT;

            _dimLevel = dimLevel;

            Threading.ExecuteAction(() => UpdateTemperatures(), this);
            Threading.ExecuteAction(() => UpdateFromValues(), this);

            if (_tStartDim != slrStartDim.Value)
                Threading.ExecuteAction(() => UpdateStartTemperature(), this);

            if (_tStopDim != slrStopDim.Value)
                Threading.ExecuteAction(() => UpdateStopTemperature(), this);

            // When the shifted level is above _maxShutDown, as 255 − 55 = 200 is for any lower
            // maximum, the slider keeps its old position.
            if (_tShutDown != slrShutDown.Value && _tShutDown <= _maxShutDown)
            {
                // Shut Down is enabled.
                Threading.ExecuteAction(() => UpdateShutdownTemperature(), this);
            }

            if (_dimLevel != slrDimLevel.Value)
                Threading.ExecuteAction(() => UpdateDimLevel(), this);

            // Runs after UpdateFromValues has set the disabled box, which UpdateEnabledState reads
            // when enabling the shut-down slider.
            Threading.ExecuteAction(() => UpdateEnabledState(), this);

            _updateFromView = false;
            _initialSetup = false;
        }

        /// <summary>
        /// Only the outgoing events are muted; the handlers still copy slider values and recompute
        /// bounds.
        /// </summary>
        public void SuspendEvents()
        {
            CheckDispose();
            _suspendEvent = true;
        }

        public void ResumeEvents()
        {
            CheckDispose();
            _suspendEvent = false;
        }

        /// <summary>
        /// Called at the top of most public members, so use after disposal fails with
        /// ObjectDisposedException naming the type.
        /// </summary>
        private void CheckDispose()
        {
            if (IsDisposed)
                throw new ObjectDisposedException(GetType().Name);
        }

        /// <summary>
        /// On each slider, Maximum is set before Minimum. The Min properties are given in public
        /// units and shifted here, while _minDimLevel is used as is. The method ends with
        /// UpdateTemperatures so the inner bounds follow the new limits.
        /// </summary>
        private void UpdateLimits()
        {
            slrStartDim.Maximum = _maxStartTemp;
            slrStartDim.Minimum = MinStartDim - VALUE_SHIFT;

            slrStopDim.Maximum = _maxStopTemp;
            slrStopDim.Minimum = MinStopDim - VALUE_SHIFT;

            slrShutDown.Maximum = _maxShutDown;
            slrShutDown.Minimum = MinShutdown - VALUE_SHIFT;

            slrDimLevel.Minimum = _minDimLevel;

            UpdateTemperatures();
        }

        /// <summary>
        /// Keeps the settings ordered by narrowing inner bounds rather than moving values: start
        /// stays at least _dimValuesDelta below stop. For example, with start 30, stop 40 and delta
        /// 5, stop's inner minimum is 35 and start's inner maximum is 35.
        /// </summary>
        private void UpdateTemperatures()
        {
            slrStopDim.InnerMinValue = _tStartDim + _dimValuesDelta;

            slrStartDim.InnerMaxValue = _tStopDim - _dimValuesDelta;

            // When the DtlLock tag is present, stop and shut-down may meet. Otherwise they are
            // kept _stopDimShutdownMinimumMargin apart; for example, shut-down 60 and margin 10
            // cap stop at 50. With shut-down off, stop may run to its full maximum.
            if (FeatureViewModel.ExchangeTags.ContainsKey(FeatureSet.DtlLock.FeatureId))
            {
                slrStopDim.InnerMaxValue = _shutdownDisabled
                    ? _maxStopTemp
                    : _tShutDown;
                slrShutDown.InnerMinValue = _tStopDim;
            }
            else
            {
                slrStopDim.InnerMaxValue = _shutdownDisabled
                    ? _maxStopTemp
                    : _tShutDown - _stopDimShutdownMinimumMargin;
                slrShutDown.InnerMinValue = _tStopDim + _stopDimShutdownMinimumMargin;
            }
        }

        /// <summary>
        /// Forwards the enable box's change unless events are suspended; unlike the slider
        /// handlers, it does not check _updateFromView.
        /// </summary>
        private void FeatureEnabledChangedHandler(object sender, EventArgs e)
        {
            if (_suspendEvent)
                return;
            FeatureEnabledChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Copies the user's value, recomputes the other sliders' inner bounds, then raises
        /// StartDimChanged.
        /// </summary>
        private void StartTemperatureValueChanged(object sender, EventArgs e)
        {
            if (_updateFromView)
                return;

            _tStartDim = slrStartDim.Value;

            Threading.ExecuteAction(() => UpdateTemperatures(), this);

            if (!_suspendEvent)
                StartDimChanged?.Invoke(this, EventArgs.Empty);
        }

        private void StopTemperatureValueChanged(object sender, EventArgs e)
        {
            if (_updateFromView)
                return;

            _tStopDim = slrStopDim.Value;

            Threading.ExecuteAction(() => UpdateTemperatures(), this);

            if (!_suspendEvent)
                StopDimChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// While shut-down is off, the slider value is not copied, but ShutDownChanged is still
        /// raised.
        /// </summary>
        private void ShutdownTemperatureValueChanged(object sender, EventArgs e)
        {
            if (_updateFromView)
                return;

            if (!_shutdownDisabled)
                _tShutDown = slrShutDown.Value;

            Threading.ExecuteAction(() => UpdateTemperatures(), this);

            if (!_suspendEvent)
                ShutDownChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The dim level takes no part in the temperature bounds, so nothing is recomputed here.
        /// </summary>
        private void DImLevelValueChanged(object sender, EventArgs e)
        {
            if (_updateFromView)
                return;

            _dimLevel = slrDimLevel.Value;

            if (!_suspendEvent)
                DimLevelChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Turning shut-down back on takes the slider's current position as the level. The slider's
        /// enable state and the stop/shut-down bounds are then refreshed.
        /// </summary>
        private void ShutDownDisabledChanged(object sender, EventArgs e)
        {
            if (_updateFromView)
                return;

            _shutdownDisabled = chkShutDownDisabled.Checked;
            if (!_shutdownDisabled)
                _tShutDown = slrShutDown.Value;

            Threading.ExecuteAction(() => UpdateEnabledState(), this);
            Threading.ExecuteAction(() => UpdateTemperatures(), this);

            if (!_suspendEvent)
                ShutDownChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Disposes the designer's component container, then the base control along with its child
        /// widgets.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tlpBaseLayout = new System.Windows.Forms.TableLayoutPanel();
            this.chkEnable = new ZentevikCheckBox();
            this.tlpValues = new System.Windows.Forms.TableLayoutPanel();
            this.chkShutDownDisabled = new ZentevikCheckBox();
            this.slrStartDim = new ZentevikSlider();
            this.slrStopDim = new ZentevikSlider();
            this.slrShutDown = new ZentevikSlider();
            this.slrDimLevel = new ZentevikSlider();
            this.lblStartDim = new ZentevikLabel();
            this.lblStopDim = new ZentevikLabel();
            this.lblShutDown = new ZentevikLabel();
            this.lblDimLevel = new ZentevikLabel();
            this.tlpBaseLayout.SuspendLayout();
            this.tlpValues.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpBaseLayout
            // 
            this.tlpBaseLayout.ColumnCount = 2;
            this.tlpBaseLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 2.830189F));
            this.tlpBaseLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBaseLayout.Controls.Add(this.chkEnable, 0, 0);
            this.tlpBaseLayout.Controls.Add(this.tlpValues, 0, 1);
            this.tlpBaseLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpBaseLayout.Location = new System.Drawing.Point(0, 0);
            this.tlpBaseLayout.Name = "tlpBaseLayout";
            this.tlpBaseLayout.RowCount = 3;
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2.330174F));
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 78.96659F));
            this.tlpBaseLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBaseLayout.Size = new System.Drawing.Size(475, 476);
            this.tlpBaseLayout.TabIndex = 1;
            // 
            // chkEnable
            // 
            this.chkEnable.Checked = true;
            this.chkEnable.ChildTag = null;
            this.chkEnable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkEnable.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.57143F);
            this.chkEnable.LabelText = "Feature Enabled";
            this.chkEnable.Location = new System.Drawing.Point(3, 3);
            this.chkEnable.Name = "chkEnable";
            this.chkEnable.ParentTag = null;
            this.chkEnable.Size = new System.Drawing.Size(145, 83);
            this.chkEnable.TabIndex = 0;
            this.chkEnable.WidgetStatus = BorderStatus.Default;
            this.chkEnable.CheckChangedEvent += new System.EventHandler(this.FeatureEnabledChangedHandler);
            // 
            // tlpValues
            // 
            this.tlpValues.ColumnCount = 3;
            this.tlpBaseLayout.SetColumnSpan(this.tlpValues, 2);
            this.tlpValues.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 27.73585F));
            this.tlpValues.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpValues.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33.96226F));
            this.tlpValues.Controls.Add(this.chkShutDownDisabled, 3, 2);
            this.tlpValues.Controls.Add(this.slrStartDim, 1, 0);
            this.tlpValues.Controls.Add(this.slrStopDim, 1, 1);
            this.tlpValues.Controls.Add(this.slrShutDown, 1, 2);
            this.tlpValues.Controls.Add(this.slrDimLevel, 1, 3);
            this.tlpValues.Controls.Add(this.lblStartDim, 0, 0);
            this.tlpValues.Controls.Add(this.lblStopDim, 0, 1);
            this.tlpValues.Controls.Add(this.lblShutDown, 0, 2);
            this.tlpValues.Controls.Add(this.lblDimLevel, 0, 3);
            this.tlpValues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpValues.Location = new System.Drawing.Point(3, 124);
            this.tlpValues.Name = "tlpValues";
            this.tlpValues.RowCount = 5;
            this.tlpValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10.51681F));
            this.tlpValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10.51681F));
            this.tlpValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10.51681F));
            this.tlpValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10.51681F));
            this.tlpValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpValues.Size = new System.Drawing.Size(475, 277);
            this.tlpValues.TabIndex = 2;
            // 
            // chkShutDownDisabled
            // 
            this.chkShutDownDisabled.Checked = true;
            this.chkShutDownDisabled.ChildTag = null;
            this.chkShutDownDisabled.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkShutDownDisabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.57143F);
            this.chkShutDownDisabled.LabelText = "Shut Down disabled";
            this.chkShutDownDisabled.Location = new System.Drawing.Point(477, 100);
            this.chkShutDownDisabled.Name = "chkShutDownDisabled";
            this.chkShutDownDisabled.ParentTag = null;
            this.chkShutDownDisabled.Size = new System.Drawing.Size(269, 46);
            this.chkShutDownDisabled.TabIndex = 15;
            this.chkShutDownDisabled.WidgetStatus = BorderStatus.Default;
            this.chkShutDownDisabled.CheckChangedEvent += new System.EventHandler(this.ShutDownDisabledChanged);
            // 
            // slrStartDim
            // 
            this.slrStartDim.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.slrStartDim.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slrStartDim.InnerMinValue = 478;
            this.slrStartDim.Location = new System.Drawing.Point(4, 3);
            this.slrStartDim.Minimum = 478;
            this.slrStartDim.Name = "slrStartDim";
            this.slrStartDim.Size = new System.Drawing.Size(256, 46);
            this.slrStartDim.TabIndex = 5;
            this.slrStartDim.Unit = "°C";
            this.slrStartDim.WidgetStatus = BorderStatus.Default;
            this.slrStartDim.ValueChangedEvent += new System.EventHandler(this.StartTemperatureValueChanged);
            // 
            // slrStopDim
            // 
            this.slrStopDim.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.slrStopDim.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slrStopDim.InnerMinValue = 478;
            this.slrStopDim.Location = new System.Drawing.Point(4, 4);
            this.slrStopDim.Minimum = 478;
            this.slrStopDim.Name = "slrStopDim";
            this.slrStopDim.Size = new System.Drawing.Size(256, 46);
            this.slrStopDim.TabIndex = 12;
            this.slrStopDim.Unit = "°C";
            this.slrStopDim.WidgetStatus = BorderStatus.Default;
            this.slrStopDim.ValueChangedEvent += new System.EventHandler(this.StopTemperatureValueChanged);
            // 
            // slrShutDown
            // 
            this.slrShutDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.slrShutDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slrShutDown.InnerMinValue = 478;
            this.slrShutDown.Location = new System.Drawing.Point(4, 100);
            this.slrShutDown.Minimum = 478;
            this.slrShutDown.Name = "slrShutDown";
            this.slrShutDown.Size = new System.Drawing.Size(256, 46);
            this.slrShutDown.TabIndex = 13;
            this.slrShutDown.Unit = "°C";
            this.slrShutDown.WidgetStatus = BorderStatus.Default;
            this.slrShutDown.ValueChangedEvent += new System.EventHandler(this.ShutdownTemperatureValueChanged);
            // 
            // slrDimLevel
            // 
            this.slrDimLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.slrDimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slrDimLevel.Location = new System.Drawing.Point(4, 145);
            this.slrDimLevel.Name = "slrDimLevel";
            this.slrDimLevel.Size = new System.Drawing.Size(256, 46);
            this.slrDimLevel.TabIndex = 14;
            this.slrDimLevel.Unit = "%";
            this.slrDimLevel.WidgetStatus = BorderStatus.Default;
            this.slrDimLevel.ValueChangedEvent += new System.EventHandler(this.DImLevelValueChanged);
            // 
            // lblStartDim
            // 
            this.lblStartDim.AutoSize = true;
            this.lblStartDim.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblStartDim.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStartDim.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.57143F);
            this.lblStartDim.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblStartDim.Location = new System.Drawing.Point(3, 0);
            this.lblStartDim.Name = "lblStartDim";
            this.lblStartDim.Size = new System.Drawing.Size(156, 46);
            this.lblStartDim.TabIndex = 11;
            this.lblStartDim.Text = "Start Dim Temp";
            this.lblStartDim.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblStopDim
            // 
            this.lblStopDim.AutoSize = true;
            this.lblStopDim.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblStopDim.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStopDim.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.57143F);
            this.lblStopDim.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblStopDim.Location = new System.Drawing.Point(3, 46);
            this.lblStopDim.Name = "lblStopDim";
            this.lblStopDim.Size = new System.Drawing.Size(156, 46);
            this.lblStopDim.TabIndex = 5;
            this.lblStopDim.Text = "Stop Dim Temp";
            this.lblStopDim.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblShutDown
            // 
            this.lblShutDown.AutoSize = true;
            this.lblShutDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblShutDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblShutDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.57143F);
            this.lblShutDown.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblShutDown.Location = new System.Drawing.Point(3, 100);
            this.lblShutDown.Name = "lblShutDown";
            this.lblShutDown.Size = new System.Drawing.Size(156, 46);
            this.lblShutDown.TabIndex = 12;
            this.lblShutDown.Text = "Shut Down Temp";
            this.lblShutDown.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDimLevel
            // 
            this.lblDimLevel.AutoSize = true;
            this.lblDimLevel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.lblDimLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDimLevel.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.57143F);
            this.lblDimLevel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(28)))), ((int)(((byte)(28)))));
            this.lblDimLevel.Location = new System.Drawing.Point(3, 145);
            this.lblDimLevel.Name = "lblDimLevel";
            this.lblDimLevel.Size = new System.Drawing.Size(156, 46);
            this.lblDimLevel.TabIndex = 13;
            this.lblDimLevel.Text = "Dim Level";
            this.lblDimLevel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ZentevikDriverTemperatureProtectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlpBaseLayout);
            this.Name = "ZentevikDriverTemperatureProtectionControl";
            this.Size = new System.Drawing.Size(475, 476);
            this.tlpBaseLayout.ResumeLayout(false);
            this.tlpValues.ResumeLayout(false);
            this.tlpValues.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Container for designer-created components, released in Dispose when not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tlpBaseLayout;
        private ZentevikCheckBox chkEnable;
        private System.Windows.Forms.TableLayoutPanel tlpValues;
        private ZentevikSlider slrStartDim;
        private ZentevikSlider slrStopDim;
        private ZentevikSlider slrShutDown;
        private ZentevikSlider slrDimLevel;
        private ZentevikLabel lblStartDim;
        private ZentevikLabel lblStopDim;
        private ZentevikLabel lblShutDown;
        private ZentevikLabel lblDimLevel;
        private ZentevikCheckBox chkShutDownDisabled;

        /// <summary>
        /// The enable box follows the enabling right; the values follow the configuring right
        /// while the feature is enabled, and the shut-down slider only while shut-down is not
        /// disabled.
        /// </summary>
        private void UpdateEnabledState()
        {
            chkEnable.Enabled = _enablingAllowed;

            // Values can be changed only when configuring is allowed and the enable box is
            // checked.
            var configurable = _configuringAllowed && chkEnable.Checked;
            slrStartDim.Enabled = configurable;
            slrStopDim.Enabled = configurable;
            chkShutDownDisabled.Enabled = configurable;
            // Reads the box rather than _shutdownDisabled, so the box must be updated before this
            // runs.
            slrShutDown.Enabled = configurable && !chkShutDownDisabled.Checked;
            slrDimLevel.Enabled = configurable;
        }

        private void UpdateFromValues()
        {
            // Runs while SetValues has _updateFromView set, so ShutDownDisabledChanged ignores the
            // resulting change.
            chkShutDownDisabled.Checked = _shutdownDisabled;
        }

        /// <summary>
        /// These slider writes happen during SetValues, where the value handlers skip them because
        /// _updateFromView is set.
        /// </summary>
        private void UpdateStartTemperature()
        {
            slrStartDim.Value = _tStartDim;
        }

        private void UpdateStopTemperature()
        {
            slrStopDim.Value = _tStopDim;
        }

        private void UpdateShutdownTemperature()
        {
            slrShutDown.Value = _tShutDown;
        }

        private void UpdateDimLevel()
        {
            slrDimLevel.Value = _dimLevel;
        }

        /// <summary>
        /// Sets the stop-dim row (index 1 of tlpValues) to a height of 11; its style is Absolute
        /// from InitializeComponent.
        /// </summary>
        private void SetStopDimRowHeight()
        {
            tlpValues.RowStyles[1].Height = 11;
        }

        /// <summary>
        /// Same for the shut-down row, index 2 of tlpValues.
        /// </summary>
        private void SetShutDownRowHeight()
        {
            tlpValues.RowStyles[2].Height = 11;
        }
    }
}
