using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

namespace LordeMex.Features
{
	/// <summary>
	///     Class <c>ZentevikFenraraControl</c> models the FENRARA widget.
	/// </summary>
	[ComVisible(false)]
	public partial class ZentevikFenraraControl : UserControl
	{
		/// <summary>
		///     Status decorator for the dim level slider.
		/// </summary>
		private readonly ZentevikStatusDecorator _sliderDimLevelStatusDecorator;


		/// <summary>
		///     <c>true</c> if firing events of events between multiple method invocations shall be suspended until the method of
		///     invocation finishes; otherwise <c>false</c>.
		/// </summary>
		private bool _suspendEvents;

		/// <summary>
		/// Minimum temperature setting of the start and stop temperature sliders [°C].
		/// </summary>
		private int _minTemp = ValueLookup.ltj(20);

		/// <summary>
		/// Maximum temperature setting of the start and stop temperature sliders [°C].
		/// </summary>
		private int _maxTemp = ValueLookup.ltj(103);

		/// <summary>
		/// Minimum value of the output level slider [%].
		/// </summary>
		private int _minDimLevel = ValueLookup.ltj(16);

		/// <summary>
		/// Minimum delta between all values [%].
		/// </summary>
		private int _minValuesDelta = 5;

		/// <summary>
		/// Actual values of this widget.
		/// </summary>
		private FenraraValues _fenraraValues = new FenraraValues(0, 0, 0, 0);

		/// <summary>
		/// Is the feature enabled?
		/// </summary>
		private bool _featureEnabled = true;

		/// <summary>
		/// Is the LED light engines checkbox checked?
		/// </summary>
		private bool _ledLightEnginesEnabled;

		/// <summary>
		/// Available NTCs.
		/// </summary>
		private IEnumerable<Resistance> _availableResistances;

		/// <summary>
		/// Currently selected NTC.
		/// </summary>
		private Resistance _selectedResistance;

		/// <summary>
		/// Shall the checkbox control the device?
		/// </summary>
		private bool _hasEnabled = true;

		/// <summary>
		/// Has the FENRARA a 0% dim point, i.e is multiple switched on/off by the FENRARA?
		/// </summary>
		private bool _hasTurnOffValue = true;

		/// <summary>
		/// Has the FENRARA a checkbox to enable/disable LED light engines?
		/// </summary>
		private bool _hasLedLightEngines = true;

		/// <summary>
		/// Measuring unit of the dim values.
		/// </summary>
		private FenraraValuesUnit _dimValuesUnit = FenraraValuesUnit.Ohm;

		/// <summary>
		/// Is the configuring of the device allowed?
		/// </summary>
		private bool _configuringAllowed = true;

		/// <summary>
		/// Is enabling/disabling device allowed? Only used if HasEnabled = true.
		/// </summary>
		private bool _enablingAllowed = true;

		private TableLayoutPanel tlpBaseLayout;
		private ZentevikCheckBox chkEnable;
		private ZentevikCheckBox chkLedLightEngines;
		private TableLayoutPanel tlpValues;
		private ZentevikLabel lblStartDim;
		private ZentevikLabel lblStopDim;
		private ZentevikLabel lblTurnOff;
		private ZentevikLabel lblDimLevel;
		private ZentevikFENRARAGraphControl graphFenrara;
		private ZentevikSlider slrStartDim;
		private ZentevikSlider slrStopDim;
		private ZentevikSlider slrTurnOff;
		private ZentevikSlider slrDimLevel;
		private ZentevikLabel lblNtc;
		private ZentevikComboBox cboNtc;
		private ZentevikLabel lblBeta;
		private ZentevikLabel lblResistance;
		private ZentevikTextBox tbBeta;
		private ZentevikTextBox tbResistance;
		private FlowLayoutPanel flpNtc;
		private Panel pnlCustomNtc;
		private ZentevikLabel lblOhm;
		private ZentevikLabel lblKelvin;

		/// <summary>
		///     Raised when the user clicks on the check box.
		/// </summary>
		public event EventHandler FeatureEnabledChanged;

		/// <summary>
		///     Raised when the user changed a value.
		/// </summary>
		public event EventHandler ValuesChanged;

		/// <summary>
		///     Raised when the NTC selection changes.
		/// </summary>
		public event EventHandler ResistanceChanged;

		/// <summary>
		///     Raised when the user checks or unchecks the checkBox.
		/// </summary>
		public event EventHandler LedLightEnginesChanged;

		/// <summary>
		///     Initializes a new instance of the <code>ZentevikFenraraControl</code> class.
		/// </summary>
		public ZentevikFenraraControl()
		{
			InitializeComponent();
			// Double buffering together with user and WM_PAINT painting keeps the control from
			// flickering while the sliders and the graph repaint.
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint,
				true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			// The list starts with one editable "Custom" entry, so that _selectedResistance is
			// assigned before the first conversion.
			_availableResistances = new List<Resistance>()
				{new Resistance("Custom", ValueLookup.ltj(593), ValueLookup.ltj(594), false, 0)};
			_selectedResistance = _availableResistances.First();
			// _selectedResistance must be assigned before this point. With the default Ohm unit,
			// UpdateSliderRanges converts the temperature limits through its beta, resistance and
			// series resistor.
			UpdateNtcComboBox();
			UpdateSliderRanges();
			ShowHideLedLightEnginesEnabled();
			DisableTurnOffSlider();
			AdaptLedLightEnginesEnabled();
			UpdateSliderValues();
			SetSliderTemperatureValues();
			// The decorator is created last, so DimLevelValueStatusMessage cannot be used by
			// anything that runs earlier in this constructor.
			_sliderDimLevelStatusDecorator = new ZentevikStatusDecorator(slrDimLevel);
		}


		#region Public and protected properties

		/// <summary>
		/// Shall the checkbox control the device?
		/// </summary>
		[DefaultValue(typeof(Boolean), "true")]
		public Boolean HasEnabled
		{
			get
			{
				CheckIfDisposed();
				return _hasEnabled;
			}

			set
			{
				CheckIfDisposed();
				_hasEnabled = value;
				Threading.ExecuteAction(ShowHideHasEnabled, this);
			}
		}


		/// <summary>
		/// Reflects the state of the control button.
		/// ‚true‘ if the corresponding feature block was enabled for this control.
		/// ‚false‘ if it was disabled.
		/// </summary>
		[DefaultValue(typeof(Boolean), "true")]
		public Boolean FeatureEnabled
		{
			get
			{
				CheckIfDisposed();
				return _featureEnabled;
			}
			set
			{
				CheckIfDisposed();
				_featureEnabled = value;
				Threading.ExecuteAction(SetFeatureEnabledStatus, this);
				Threading.ExecuteAction(AdaptLedLightEnginesEnabled, this);
			}
		}

		/// <summary>
		/// Is the LED light engines checkbox checked?
		/// </summary>
		[DefaultValue(typeof(Boolean), "false")]
		public Boolean LedLightEnginesEnabled
		{
			get
			{
				CheckIfDisposed();
				return _ledLightEnginesEnabled;
			}
			set
			{
				CheckIfDisposed();
				_ledLightEnginesEnabled = value;
				Threading.ExecuteAction(SetLedLightEnginesEnabledStatus, this);
				Threading.ExecuteAction(UpdateOutputLevelsReadOnly, this);
				Threading.ExecuteAction(AdaptLedLightEnginesEnabled, this);
				Threading.ExecuteAction(AdaptNtcVisibility, this);
			}
		}

		/// <summary>
		/// Values of the FENRARA.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public FenraraValues Values
		{
			get
			{
				CheckIfDisposed();
				return _fenraraValues;
			}
			set
			{
				CheckIfDisposed();
				// Equal values skip the refresh. A real change updates the ranges first, then the
				// slider values, then the graph.
				if (!_fenraraValues.Equals(value))
				{
					_fenraraValues = value;
					Threading.ExecuteAction(UpdateSliderRanges, this);
					Threading.ExecuteAction(UpdateSliderValues, this);
					Threading.ExecuteAction(SetSliderTemperatureValues, this);
				}
			}
		}

		/// <summary>
		/// Available resistance/beta combinations.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IEnumerable<Resistance> AvailableResistances
		{
			get
			{
				CheckIfDisposed();
				return _availableResistances;
			}
			set
			{
				CheckIfDisposed();
				// SequenceEqual throws ArgumentNullException for a null value, so a null list is
				// rejected here.
				if (!_availableResistances.SequenceEqual(value))
				{
					_availableResistances = value;
					// The combo box is refilled and set to index 0. Setting it in code does not
					// change _selectedResistance.
					Threading.ExecuteAction(UpdateNtcComboBox, this);
				}
			}
		}

		/// <summary>
		/// Currently selected resistance.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Resistance SelectedResistance
		{
			get
			{
				CheckIfDisposed();
				return _selectedResistance;
			}
			set
			{
				CheckIfDisposed();
				//Closure to access value inside Func<>-Statement
				Resistance value1 = value;
				if (!_selectedResistance.Equals(value1))
				{
					try
					{
						// Single throws when no entry, or more than one entry, has this name. The
						// catch turns both cases into one localized InvalidOperationException.
						_selectedResistance = (_availableResistances.Single(r => r.Name == value1.Name));
						// Read-only presets keep their stored values. Only an editable entry takes
						// the caller's resistance and beta, and it is changed in place inside
						// _availableResistances.
						if (!_selectedResistance.ReadOnly)
						{
							_selectedResistance.ResistanceValue = value1.ResistanceValue;
							_selectedResistance.BetaValue = value1.BetaValue;
						}
						// Setting SelectedItem in code does not raise SelectionChangeCommitted.
						// OnNtcChanged therefore does not run, and no ResistanceChanged or
						// ValuesChanged event is raised.
						Threading.ExecuteAction(() => cboNtc.SelectedItem = _selectedResistance, this);
						Threading.ExecuteAction(SetNtcValues, this);
					}
					catch (InvalidOperationException)
					{
						throw new InvalidOperationException(StringLookup.ltg(52571));
					}
				}
			}
		}

		/// <summary>
		/// Has the FENRARA a 0% dim point, i.e is multiple switched on/off by the FENRARA?
		/// </summary>
		[DefaultValue(typeof(Boolean), "true")]
		public Boolean HasTurnOffValue
		{
			get
			{
				CheckIfDisposed();
				return _hasTurnOffValue;
			}
			set
			{
				CheckIfDisposed();
				if (_hasTurnOffValue != value)
				{
					_hasTurnOffValue = value;
					Threading.ExecuteAction(DisableTurnOffSlider, this);
				}
			}
		}

		/// <summary>
		/// Has the FENRARA a checkbox to enable/disable LED light engines?
		/// </summary>
		[DefaultValue(typeof(Boolean), "true")]
		public Boolean HasLedLightEngines
		{
			get
			{
				CheckIfDisposed();
				return _hasLedLightEngines;
			}
			set
			{
				CheckIfDisposed();
				if (_hasLedLightEngines != value)
				{
					_hasLedLightEngines = value;
					Threading.ExecuteAction(ShowHideLedLightEnginesEnabled, this);
				}
			}
		}

		/// <summary>
		/// Measuring unit of the dim values.
		/// </summary>
		[DefaultValue(typeof(FenraraValuesUnit), "Ohm")]
		public FenraraValuesUnit DimValuesUnit
		{
			get
			{
				CheckIfDisposed();
				return _dimValuesUnit;
			}
			set
			{
				CheckIfDisposed();
				if (_dimValuesUnit != value)
				{
					_dimValuesUnit = value;
					Threading.ExecuteAction(UpdateSliderRanges, this);
					Threading.ExecuteAction(UpdateLabelsUnit, this);
				}
			}
		}

		/// <summary>
		/// Minimum temperature setting of the start and stop temperature sliders [°C].
		/// </summary>
		[DefaultValue(typeof(int), "50")]
		public int MinTemp
		{
			get
			{
				CheckIfDisposed();
				return _minTemp;
			}
			set
			{
				CheckIfDisposed();
				if (_minTemp != value)
				{
					_minTemp = value;
					Threading.ExecuteAction(() => graphFenrara.MinTemp = _minTemp, this);
					Threading.ExecuteAction(UpdateSliderRanges, this);
				}
			}
		}

		/// <summary>
		/// Maximum temperature setting of the start and stop temperature sliders [°C].
		/// </summary>
		[DefaultValue(typeof(int), "110")]
		public int MaxTemp
		{
			get
			{
				CheckIfDisposed();
				return _maxTemp;
			}
			set
			{
				CheckIfDisposed();
				if (_maxTemp != value)
				{
					_maxTemp = value;
					// The graph gets the new maximum before the slider ranges are recalculated.
					Threading.ExecuteAction(UpdateFenraraGraphMaxTemp, this);
					Threading.ExecuteAction(UpdateSliderRanges, this);
				}
			}
		}

		/// <summary>
		/// Minimum value of the output level slider [%].
		/// </summary>
		[DefaultValue(typeof(int), "10")]
		public int MinDimLevel
		{
			get
			{
				CheckIfDisposed();
				return _minDimLevel;
			}
			set
			{
				CheckIfDisposed();
				if (_minDimLevel != value)
				{
					_minDimLevel = value;
					Threading.ExecuteAction(UpdateFenraraGraphMinDimLevel, this);
					Threading.ExecuteAction(UpdateSliderRanges, this);
				}
			}
		}

		/// <summary>
		/// Minimum delta between all values [%].
		/// </summary>
		[DefaultValue(typeof(int), "5")]
		public int MinValuesDelta
		{
			get
			{
				CheckIfDisposed();
				return _minValuesDelta;
			}
			set
			{
				CheckIfDisposed();
				if (_minValuesDelta != value)
				{
					_minValuesDelta = value;
					Threading.ExecuteAction(UpdateFenraraGraphValuesDistance, this);
				}
			}
		}


		/// <summary>
		/// Is enabling/disabling device allowed?
		/// </summary>
		/// <remarks>
		/// Only used if HasEnabled = true.
		/// </remarks>
		public Boolean EnablingAllowed
		{
			get
			{
				CheckIfDisposed();
				return _enablingAllowed;
			}
			set
			{
				CheckIfDisposed();
				_enablingAllowed = value;
				Threading.ExecuteAction(AdaptLedLightEnginesEnabled, this);
			}
		}


		/// <summary>
		/// Is the configuring of the device allowed?
		/// </summary>
		public Boolean ConfiguringAllowed
		{
			get
			{
				CheckIfDisposed();
				return _configuringAllowed;
			}
			set
			{
				CheckIfDisposed();
				_configuringAllowed = value;
				Threading.ExecuteAction(AdaptLedLightEnginesEnabled, this);
			}
		}


		/// <summary>
		///     Status message for the dim level slider.
		/// </summary>
		public String DimLevelValueStatusMessage
		{
			get
			{
				CheckIfDisposed();
				return _sliderDimLevelStatusDecorator.StatusMessage;
			}
			set
			{
				CheckIfDisposed();
				Threading.ExecuteAction(() => _sliderDimLevelStatusDecorator.StatusMessage = value, this);
			}
		}

		#endregion


		#region Public methods

		/// <summary>
		///     Suspends all events to allow method invocation on this widget.
		/// </summary>
		public void SuspendEvents()
		{
			CheckIfDisposed();
			// While suspended, events are dropped rather than queued. ResumeEvents does not raise
			// the ones that were skipped.
			_suspendEvents = true;
		}

		/// <summary>
		///     Resumes all events after method invocation on this widget.
		/// </summary>
		public void ResumeEvents()
		{
			CheckIfDisposed();
			_suspendEvents = false;
		}

		/// <summary>
		///     Sets the widgets status for all values.
		/// </summary>
		/// <param name="status">Specifies the status of the values.</param>
		public void SetValuesStatus(ValuesStatus status)
		{
			CheckIfDisposed();
			Threading.ExecuteAction(() =>
			{
				graphFenrara.FenraraValuesStatus = status.Status;
				graphFenrara.FenraraValuesStatusMessage = status.StatusMessage;
				slrStartDim.WidgetStatus = status.Status;
				slrStopDim.WidgetStatus = status.Status;
				slrTurnOff.WidgetStatus = status.Status;
				slrDimLevel.WidgetStatus = status.Status;
			}, this);
		}


		/// <summary>
		///     Sets the widgets status for the resistance/beta values.
		/// </summary>
		/// <param name="status">Specifies the status of the values.</param>
		public void SetResistanceStatus(ValuesStatus status)
		{
			CheckIfDisposed();
			Threading.ExecuteAction(() =>
			{
				tbBeta.WidgetStatus = status.Status;
				tbResistance.WidgetStatus = status.Status;
			}, this);
		}

		#endregion


		#region Private methods

		/// <summary>
		/// Throws an <see cref="ObjectDisposedException"/> if <see cref="Control.IsDisposed"/> equals true.
		/// </summary>
		private void CheckIfDisposed()
		{
			// Every public member calls this first, so any access after disposal fails with
			// ObjectDisposedException.
			if (IsDisposed)
			{
				throw new ObjectDisposedException(GetType().Name);
			}
		}

		/// <summary>
		/// Updates the values of the sliders based on the values of the FENRARA.
		/// </summary>
		private void UpdateSliderValues()
		{
			// Inner limits are set before the values. The slider handlers compare against
			// _fenraraValues, which already holds these values, so they normally return early and
			// raise no ValuesChanged from here.
			UpdateSliderInnerRanges();
			slrStartDim.Value = _fenraraValues.StartDim;
			slrStopDim.Value = _fenraraValues.StopDim;
			slrTurnOff.Value = _fenraraValues.TurnOff;
			slrDimLevel.Value = _fenraraValues.DimLevel;
			UpdateLabelsUnit();
		}

		/// <summary>
		/// Limits the sliders so that start dim, stop dim and turn off keep the minimum delta between each other.
		/// </summary>
		private void UpdateSliderInnerRanges()
		{
			// In Ohm the resistance falls as the temperature rises, so the limits are mirrored and
			// the delta is applied in °C. Example: stop dim at 80 °C with a delta of 5 gives start
			// dim a lower bound of the resistance at 75 °C, and turn off an upper bound of the
			// resistance at 85 °C.
			if (_dimValuesUnit == FenraraValuesUnit.Ohm)
			{
				// The double conversion is used so that the delta is added to the unrounded
				// temperature.
				slrStartDim.InnerMinValue =
					TemperatureToResistance(ResistanceToTemperatureDouble(_fenraraValues.StopDim) - _minValuesDelta);
				slrStopDim.InnerMaxValue =
					TemperatureToResistance(ResistanceToTemperatureDouble(_fenraraValues.StartDim) + _minValuesDelta);
				// Without a turn-off point, stop dim is limited only by the slider minimum, taken
				// through a temperature round trip.
				slrStopDim.InnerMinValue = _hasTurnOffValue
					? TemperatureToResistance(ResistanceToTemperatureDouble(_fenraraValues.TurnOff) - _minValuesDelta)
					: TemperatureToResistance(ResistanceToTemperatureDouble(slrStopDim.Minimum));
				slrTurnOff.InnerMaxValue =
					TemperatureToResistance(ResistanceToTemperatureDouble(_fenraraValues.StopDim) + _minValuesDelta);
				return;
			}

			// In other units the values rise from start to turn off. Example: with stop dim at 60
			// and a delta of 5, start dim may go up to 55 and turn off down to 65.
			slrStartDim.InnerMaxValue = _fenraraValues.StopDim - _minValuesDelta;
			slrStopDim.InnerMinValue = _fenraraValues.StartDim + _minValuesDelta;
			slrStopDim.InnerMaxValue = _hasTurnOffValue ? _fenraraValues.TurnOff - _minValuesDelta : slrStopDim.Maximum;
			slrTurnOff.InnerMinValue = _fenraraValues.StopDim + _minValuesDelta;
		}

		/// <summary>
		/// Updates the temperatures of the FENRARA graph with the current dim values.
		/// </summary>
		private void SetSliderTemperatureValues()
		{
			var startDim = _fenraraValues.StartDim;
			var stopDim = _fenraraValues.StopDim;
			var turnOff = _fenraraValues.TurnOff;

			if (_dimValuesUnit == FenraraValuesUnit.Ohm)
			{
				// The initial _fenraraValues is (0, 0, 0, 0). In that state the graph is left
				// untouched and is not fed converted zeros. If any one value is positive, all
				// three are converted.
				if (startDim <= 0 && stopDim <= 0 && turnOff <= 0)
				{
					return;
				}

				// The graph works in °C, so resistances are converted with the selected NTC.
				startDim = ResistanceToTemperature(startDim);
				stopDim = ResistanceToTemperature(stopDim);
				turnOff = ResistanceToTemperature(turnOff);
			}

			graphFenrara.DimStart = startDim;
			graphFenrara.DimStop = stopDim;
			graphFenrara.SwitchOff = turnOff;
			graphFenrara.DimLevel = _fenraraValues.DimLevel;
		}

		/// <summary>
		/// Updates the units of the start/stop dim & turn off sliders based on other options such as <see cref="DimValuesUnit"/> or <see cref="LedLightEnginesEnabled"/>.
		/// </summary>
		private void UpdateLabelsUnit()
		{
			//Create copies of shared fields 
			var turnOffUnit = _dimValuesUnit;
			var ledLightEnginesEnabled = _ledLightEnginesEnabled;

			// A checked LED light engines box overrides the unit, whatever DimValuesUnit says.
			if (ledLightEnginesEnabled)
			{
				slrStartDim.Unit = StringLookup.ltg(52456);
				slrStopDim.Unit = StringLookup.ltg(52456);
				slrTurnOff.Unit = StringLookup.ltg(52456);
				return;
			}

			if (turnOffUnit == FenraraValuesUnit.Ohm)
			{
				var startDim = _fenraraValues.StartDim;
				var stopDim = _fenraraValues.StopDim;
				var turnOff = _fenraraValues.TurnOff;

				// In Ohm the unit text also shows the temperature of the current resistance, so it
				// has to be refreshed after every value change.
				slrStartDim.Unit = string.Format(StringLookup.ltg(52459), ResistanceToTemperature(startDim));
				slrStopDim.Unit = string.Format(StringLookup.ltg(52459), ResistanceToTemperature(stopDim));
				slrTurnOff.Unit = string.Format(StringLookup.ltg(52459), ResistanceToTemperature(turnOff));
			}
			else
			{
				slrStartDim.Unit = StringLookup.ltg(52442);
				slrStopDim.Unit = StringLookup.ltg(52442);
				slrTurnOff.Unit = StringLookup.ltg(52442);
			}
		}

		/// <summary>
		/// Updates the ranges of the sliders based on the temperature limits and the measuring unit.
		/// </summary>
		private void UpdateSliderRanges()
		{
			var minimum = _minTemp;
			var maximum = _maxTemp;
			// Mirrored in Ohm: the hottest allowed temperature gives the smallest resistance and
			// becomes the slider minimum.
			if (_dimValuesUnit == FenraraValuesUnit.Ohm)
			{
				minimum = TemperatureToResistance(_maxTemp);
				maximum = TemperatureToResistance(_minTemp);
			}

			slrStartDim.Maximum = maximum;
			slrStartDim.Minimum = minimum;
			slrStopDim.Maximum = maximum;
			slrStopDim.Minimum = minimum;
			slrTurnOff.Maximum = maximum;
			slrTurnOff.Minimum = minimum;
			// The dim level always runs from _minDimLevel to 100, independent of the unit.
			slrDimLevel.Minimum = _minDimLevel;
			slrDimLevel.Maximum = 100;

			UpdateSliderInnerRanges();
		}

		/// <summary>
		/// Allows/Prevents the setting of the 0% dim value based on <see cref="_hasTurnOffValue"/>.
		/// </summary>
		private void DisableTurnOffSlider()
		{
			var turnOffValue = _hasTurnOffValue;

			slrTurnOff.Visible = turnOffValue;
			// Row 3 holds the turn-off label and slider. It copies the height of the stop dim row
			// when shown and collapses to 0 when hidden.
			tlpValues.RowStyles[3].Height =
				turnOffValue ? tlpValues.RowStyles[2].Height : 0;
			graphFenrara.HasSwitchOff = turnOffValue;
		}

		/// <summary>
		/// Enables the widgets as the allowed operations require: the enable checkbox follows
		/// <see cref="EnablingAllowed"/>, the settings follow <see cref="ConfiguringAllowed"/> and
		/// <see cref="FeatureEnabled"/>, and the NTC choice stays fixed while the LED light engines
		/// are enabled.
		/// </summary>
		private void AdaptLedLightEnginesEnabled()
		{
			var configurable = _configuringAllowed && _featureEnabled;
			chkEnable.Enabled = _enablingAllowed;
			chkLedLightEngines.Enabled = configurable;
			slrStartDim.Enabled = configurable;
			slrStopDim.Enabled = configurable;
			slrTurnOff.Enabled = configurable;
			slrDimLevel.Enabled = configurable;
			graphFenrara.Enabled = configurable;
			flpNtc.Enabled = configurable && !_ledLightEnginesEnabled;
		}

		/// <summary>
		/// Shows/Hides the LED light engines checkbox based on <see cref="HasLedLightEngines"/>.
		/// </summary>
		private void ShowHideLedLightEnginesEnabled()
		{
			var hasLedLightEngines = _hasLedLightEngines;
			chkLedLightEngines.Visible = hasLedLightEngines;
			// Row 1 of the base layout holds the LED light engines checkbox. A height of 0
			// collapses it.
			tlpBaseLayout.RowStyles[1].Height =
				hasLedLightEngines ? ValueLookup.ltj(119) : 0;
		}

		/// <summary>
		/// Shows/Hides the checkbox which controls the device.
		/// </summary>
		private void ShowHideHasEnabled()
		{
			var hasEnabled = _hasEnabled;
			chkEnable.Visible = hasEnabled;
			// Row 0 of the base layout holds the enable checkbox. A height of 0 collapses it.
			tlpBaseLayout.RowStyles[0].Height =
				hasEnabled ? ValueLookup.ltj(119) : 0;
		}

		/// <summary>
		/// Populates the NTC combobox with the data of the resistance array.
		/// </summary>
		private void UpdateNtcComboBox()
		{
			cboNtc.Items.Clear();
			foreach (var resistance in _availableResistances)
			{
				cboNtc.Items.Add(resistance);
			}

			// With an empty list the combo box keeps no selection.
			if (cboNtc.Items.Count > 0)
			{
				cboNtc.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Update the values of Beta and NTC-Impedance and refreshes the dependent sliders, units and the graph.
		/// </summary>
		private void SetNtcValues()
		{
			// The layout is hidden while the text boxes, ranges and labels change together, and
			// shown again before the graph is updated.
			tlpBaseLayout.Visible = false;
			tbBeta.Text = _selectedResistance.BetaValue.ToString(CultureInfo.InvariantCulture);
			tbResistance.Text = _selectedResistance.ResistanceValue.ToString(CultureInfo.InvariantCulture);
			AdaptNtcVisibility();
			UpdateSliderRanges();
			UpdateLabelsUnit();
			tlpBaseLayout.Visible = true;
			SetSliderTemperatureValues();
		}


		/// <summary>
		/// Converts resistances to temperatures based on the parameters specified by <see cref="_selectedResistance"/>.
		/// </summary>
		/// <param name="resistanceValue">NTC impedance [Ω].</param>
		/// <returns>Temperature.</returns>
		private int ResistanceToTemperature(double resistanceValue)
		{
			return (Calculation.ResistanceToTemperature(resistanceValue, _selectedResistance.BetaValue,
				_selectedResistance.ResistanceValue, _selectedResistance.SeriesResistor));
		}


		/// <summary>
		/// Converts temperatures to resistances based on the parameters specified by <see cref="_selectedResistance"/>.
		/// </summary>
		/// <param name="temperatureValue">Temperature [°C].</param>
		/// <returns>Resistance [Ohm].</returns>
		private int TemperatureToResistance(double temperatureValue)
		{
			return (Calculation.TemperatureToResistance(temperatureValue, _selectedResistance.BetaValue,
				_selectedResistance.ResistanceValue, _selectedResistance.SeriesResistor));
		}


		/// <summary>
		/// Converts resistances to temperatures based on the parameters specified by <see cref="_selectedResistance"/>.
		/// </summary>
		/// <param name="resistanceValue">NTC impedance [Ω].</param>
		/// <returns>Temperature.</returns>
		private double ResistanceToTemperatureDouble(double resistanceValue)
		{
			return (Calculation.ResistanceToTemperatureDouble(resistanceValue, _selectedResistance.BetaValue,
				_selectedResistance.ResistanceValue, _selectedResistance.SeriesResistor));
		}

		/// <summary>
		/// Adapts the visibility of the NTC settings.
		/// </summary>
		private void AdaptNtcVisibility()
		{
			var ledLightEnginesChecked = _ledLightEnginesEnabled;
			flpNtc.Visible = !ledLightEnginesChecked;
			lblNtc.Visible = !ledLightEnginesChecked;
			if (!ledLightEnginesChecked)
			{
				// The custom beta/resistance panel is shown only for editable entries. While LED
				// light engines are checked, its parent flpNtc is hidden and the panel keeps its
				// state.
				pnlCustomNtc.Visible = !_selectedResistance.ReadOnly;
			}
		}

		/// <summary>
		/// Sets the enable checkbox to the state of <see cref="FeatureEnabled"/>.
		/// </summary>
		private void SetFeatureEnabledStatus()
		{
			chkEnable.Checked = _featureEnabled;
		}

		/// <summary>
		/// Sets the LED light engines checkbox to the state of <see cref="LedLightEnginesEnabled"/>.
		/// </summary>
		private void SetLedLightEnginesEnabledStatus()
		{
			chkLedLightEngines.Checked = _ledLightEnginesEnabled;
		}

		/// <summary>
		/// Enables/Disables the ability to change the step of the FENRARA graph.
		/// </summary>
		private void UpdateOutputLevelsReadOnly()
		{
			graphFenrara.DimPointsReadOnly = _ledLightEnginesEnabled;
		}

		/// <summary>
		/// Raise Values Changed Event.
		/// </summary>
		private void RaiseValueChangedEvent()
		{
			Boolean suspendEvents = _suspendEvents;
			if (suspendEvents)
			{
				return;
			}

			// The delegate is copied to a local first, so a handler removed between the check and
			// the call does not cause a NullReferenceException.
			var valuesChangedEvent = ValuesChanged;
			if (valuesChangedEvent != null)
			{
				valuesChangedEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Raise Feature Changed Event.
		/// </summary>
		private void RaiseFeatureEnabledChanged()
		{
			bool suspendEvents = _suspendEvents;
			if (suspendEvents)
			{
				return;
			}

			var featureEnabledChangedEvent = FeatureEnabledChanged;
			if (featureEnabledChangedEvent != null)
			{
				featureEnabledChangedEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Raise Resistance Changed Event.
		/// </summary>
		private void RaiseResistanceChanged()
		{
			bool suspendEvents = _suspendEvents;
			if (suspendEvents)
			{
				return;
			}

			var resistanceChangedEvent = ResistanceChanged;
			if (resistanceChangedEvent != null)
			{
				resistanceChangedEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Raise LED light engines Changed Event.
		/// </summary>
		private void RaiseLedLightEnginesChanged()
		{
			bool suspendEvents = _suspendEvents;
			if (suspendEvents)
			{
				return;
			}

			var ledLightEnginesChangedEvent = LedLightEnginesChanged;
			if (ledLightEnginesChangedEvent != null)
			{
				ledLightEnginesChangedEvent(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Update the length of the FENRARA graph.
		/// </summary>
		private void UpdateFenraraGraphMaxTemp()
		{
			graphFenrara.MaxTemp = _maxTemp;
		}

		/// <summary>
		/// Update the minimum output level of the FENRARA graph.
		/// </summary>
		private void UpdateFenraraGraphMinDimLevel()
		{
			graphFenrara.MinDimLevel = _minDimLevel;
		}

		/// <summary>
		/// Update the minimum delta between all values of the FENRARA graph.
		/// </summary>
		private void UpdateFenraraGraphValuesDistance()
		{
			graphFenrara.MinValuesDistance = _minValuesDelta;
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Enables/Disables the feature.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e"><c>EventArgs</c></param>
		private void OnChkEnableChanged(object sender, EventArgs e)
		{
			// Graph layout is suspended so that the property change and any handler of
			// FeatureEnabledChanged cause one layout pass.
			graphFenrara.SuspendLayout();
			FeatureEnabled = chkEnable.Checked;
			RaiseFeatureEnabledChanged();
			graphFenrara.ResumeLayout();
		}

		/// <summary>
		/// Enables/Disables LED light engines.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e"><c>EventArgs</c></param>
		private void OnChkLedLightEnginesEnabledChanged(object sender, EventArgs e)
		{
			// The field is written instead of LedLightEnginesEnabled. The slider values, unit
			// labels, NTC visibility and the graph's read-only state are refreshed here.
			_ledLightEnginesEnabled = chkLedLightEngines.Checked;
			UpdateSliderValues();
			UpdateOutputLevelsReadOnly();
			AdaptNtcVisibility();
			RaiseLedLightEnginesChanged();
		}

		/// <summary>
		/// Raises the value changed event and temperature values.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e"><c>EventArgs</c></param>
		private void OnSlrStartDimValueChanged(object sender, EventArgs e)
		{
			// This guard stops the loop when the value was written by code from _fenraraValues, for
			// example by UpdateSliderValues.
			if (_fenraraValues.StartDim == slrStartDim.Value)
			{
				return;
			}

			_fenraraValues.StartDim = slrStartDim.Value;
			// The neighbouring sliders' inner limits depend on this value, so the ranges are
			// recalculated before the graph and labels.
			UpdateSliderRanges();
			SetSliderTemperatureValues();
			UpdateLabelsUnit();
			RaiseValueChangedEvent();
		}

		/// <summary>
		/// Raises the value changed event and temperature values.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e"><c>EventArgs</c></param>
		private void OnSlrStopDimValueChanged(object sender, EventArgs e)
		{
			if (_fenraraValues.StopDim == slrStopDim.Value)
			{
				return;
			}

			_fenraraValues.StopDim = slrStopDim.Value;
			UpdateSliderRanges();
			SetSliderTemperatureValues();
			UpdateLabelsUnit();
			RaiseValueChangedEvent();
		}

		/// <summary>
		/// Raises the value changed event and defines new values.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e"><c>EventArgs</c></param>
		private void OnSlrTurnOffValueChanged(object sender, EventArgs e)
		{
			if (_fenraraValues.TurnOff == slrTurnOff.Value)
			{
				return;
			}

			_fenraraValues.TurnOff = slrTurnOff.Value;
			UpdateSliderRanges();
			SetSliderTemperatureValues();
			UpdateLabelsUnit();
			RaiseValueChangedEvent();
		}

		/// <summary>
		/// Raises the value changed event and temperature values.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e"><c>EventArgs</c></param>
		private void OnSlrDimLevelValueChanged(object sender, EventArgs e)
		{
			if (_fenraraValues.DimLevel == slrDimLevel.Value)
			{
				return;
			}

			_fenraraValues.DimLevel = slrDimLevel.Value;
			// The dim level takes no part in the inner limits, so the ranges are not recalculated
			// here.
			SetSliderTemperatureValues();
			RaiseValueChangedEvent();
		}

		/// <summary>
		/// On NTC preset value changed, read the new NTC and recalculate the dependent values.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e"><c>EventArgs</c></param>
		private void OnNtcChanged(object sender, EventArgs e)
		{
			var ntc = cboNtc.SelectedItem as Resistance;

			// Events are suspended while SetNtcValues changes ranges and values, so that only the
			// two events below are raised for the whole change.
			_suspendEvents = true;
			_selectedResistance = ntc;
			// Null when the selected item is not a Resistance.
			if (_selectedResistance == null)
			{
				throw new InvalidCastException(StringLookup.ltg(52422));
			}

			SetNtcValues();
			_suspendEvents = false;
			RaiseResistanceChanged();
			// ValuesChanged is raised too, because the same values now map to other temperatures.
			RaiseValueChangedEvent();
		}

		/// <summary>
		/// Validated Event for Beta-Textbox. Sets a new beta value.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e"><c>EventArgs</c></param>
		private void OnTbBetaTxtChanged(object sender, EventArgs e)
		{
			_suspendEvents = true;
			// This runs on Validated, after OnTbValidatingNumeric has handled text that is not an
			// integer.
			var newValue = Int32.Parse(tbBeta.Text);
			_selectedResistance.BetaValue = newValue;
			SetNtcValues();
			_suspendEvents = false;
			// Only ResistanceChanged is raised here, not ValuesChanged, even though SetNtcValues
			// recalculates the temperatures.
			RaiseResistanceChanged();
		}

		/// <summary>
		/// Validated Event for Resistance-Textbox. Sets a new resistance value.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e"><c>EventArgs</c></param>
		private void OnTbResistanceTxtChanged(object sender, EventArgs e)
		{
			_suspendEvents = true;
			var newValue = Int32.Parse(tbResistance.Text);
			_selectedResistance.ResistanceValue = newValue;
			SetNtcValues();
			_suspendEvents = false;
			RaiseResistanceChanged();
		}

		/// <summary>
		/// Validates the data of a texbox control to contain only numeric values.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e"><c>CancelEventArgs</c></param>
		private void OnTbValidatingNumeric(object sender, CancelEventArgs e)
		{
			var t = sender as TextBox;

			// Only TextBox senders are supported. Any other sender throws ArgumentException.
			if (t == null) throw new ArgumentException("Cancel args only work for Invokes from type TextBox.");
			int i;
			// Validation is never cancelled. Text that is not an integer is replaced instead, so
			// focus can always leave the box.
			if (!Int32.TryParse(t.Text, out i))
				t.Text = StringLookup.ltg(52235);
		}

		/// <summary>
		/// Lets only digits and backspace through; the enter key validates the text box.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event args.</param>
		private void OnTbKeyPressed(object sender, KeyPressEventArgs e)
		{
			var keyChar = e.KeyChar;
			// Enter validates right away, so a value takes effect without leaving the text box.
			if (keyChar == '\r')
			{
				((TextBox) sender).CausesValidation = true;
				Validate();
			}

			// Only digits and Backspace pass. A minus sign, Enter and every other key are
			// discarded, so only non-negative whole numbers can be typed.
			e.Handled = !(Char.IsDigit(e.KeyChar) || e.KeyChar == System.Convert.ToChar(Keys.Back));
		}

		/// <summary>
		/// Takes over the values changed in the graph, updates the sliders and raises the values changed event.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e"><c>EventArgs</c></param>
		private void OnFenraraGraphErProcessChanged(object sender, EventArgs e)
		{
			var startDim = graphFenrara.DimStart;
			var stopDim = graphFenrara.DimStop;
			var turnOff = graphFenrara.SwitchOff;
			// The graph reports °C. In Ohm mode the values are converted back to resistances
			// before they are stored.
			if (_dimValuesUnit == FenraraValuesUnit.Ohm)
			{
				startDim = TemperatureToResistance(startDim);
				stopDim = TemperatureToResistance(stopDim);
				turnOff = TemperatureToResistance(turnOff);
			}

			// _fenraraValues is written before the sliders. Their handlers then see equal values and
			// return, so this change raises exactly one ValuesChanged.
			_fenraraValues.StartDim = startDim;
			_fenraraValues.StopDim = stopDim;
			_fenraraValues.TurnOff = turnOff;
			_fenraraValues.DimLevel = graphFenrara.DimLevel;
			UpdateSliderRanges();
			UpdateSliderValues();
			RaiseValueChangedEvent();
		}


		#endregion

		#region Designer

		private void InitializeComponent()
		{
			tlpBaseLayout = new TableLayoutPanel();
			tlpValues = new TableLayoutPanel();
			flpNtc = new FlowLayoutPanel();
			pnlCustomNtc = new Panel();
			chkEnable = new ZentevikCheckBox();
			chkLedLightEngines = new ZentevikCheckBox();
			slrStartDim = new ZentevikSlider();
			slrStopDim = new ZentevikSlider();
			slrTurnOff = new ZentevikSlider();
			slrDimLevel = new ZentevikSlider();
			lblStartDim = new ZentevikLabel();
			lblStopDim = new ZentevikLabel();
			lblTurnOff = new ZentevikLabel();
			lblDimLevel = new ZentevikLabel();
			lblNtc = new ZentevikLabel();
			cboNtc = new ZentevikComboBox();
			lblKelvin = new ZentevikLabel();
			lblOhm = new ZentevikLabel();
			lblBeta = new ZentevikLabel();
			tbResistance = new ZentevikTextBox();
			lblResistance = new ZentevikLabel();
			tbBeta = new ZentevikTextBox();
			graphFenrara = new ZentevikFENRARAGraphControl();
			tlpBaseLayout.SuspendLayout();
			tlpValues.SuspendLayout();
			flpNtc.SuspendLayout();
			pnlCustomNtc.SuspendLayout();
			SuspendLayout();
			// 
			// tlpBaseLayout
			// 
			tlpBaseLayout.ColumnCount = 2;
			tlpBaseLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, ValueLookup.mvf(148)));
			tlpBaseLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, ValueLookup.mvf(5)));
			tlpBaseLayout.Controls.Add(chkEnable, 0, 0);
			tlpBaseLayout.Controls.Add(chkLedLightEngines, 0, 1);
			tlpBaseLayout.Controls.Add(tlpValues, 0, 3);
			tlpBaseLayout.Controls.Add(graphFenrara, 0, 2);
			tlpBaseLayout.Dock = DockStyle.Fill;
			tlpBaseLayout.Location = new Point(0, 0);
			tlpBaseLayout.Name = StringLookup.ltg(62309);
			tlpBaseLayout.RowCount = 4;
			tlpBaseLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(23)));
			tlpBaseLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(23)));
			tlpBaseLayout.RowStyles.Add(new RowStyle(SizeType.Percent, ValueLookup.mvf(31)));
			tlpBaseLayout.RowStyles.Add(new RowStyle(SizeType.Percent, ValueLookup.mvf(31)));
			tlpBaseLayout.Size = new Size(ValueLookup.ltj(595), ValueLookup.ltj(596));
			tlpBaseLayout.TabIndex = 0;
			// 
			// tlpValues
			// 
			tlpValues.ColumnCount = 2;
			tlpBaseLayout.SetColumnSpan(tlpValues, 2);
			tlpValues.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, ValueLookup.mvf(151)));
			tlpValues.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, ValueLookup.mvf(5)));
			tlpValues.Controls.Add(slrStartDim, 1, 1);
			tlpValues.Controls.Add(slrStopDim, 1, 2);
			tlpValues.Controls.Add(slrTurnOff, 1, 3);
			tlpValues.Controls.Add(slrDimLevel, 1, 4);
			tlpValues.Controls.Add(lblStartDim, 0, 1);
			tlpValues.Controls.Add(lblStopDim, 0, 2);
			tlpValues.Controls.Add(lblTurnOff, 0, 3);
			tlpValues.Controls.Add(lblDimLevel, 0, 4);
			tlpValues.Controls.Add(lblNtc, 0, 0);
			tlpValues.Controls.Add(flpNtc, 1, 0);
			tlpValues.Dock = DockStyle.Fill;
			tlpValues.Location = new Point(3, ValueLookup.ltj(529));
			tlpValues.Name = StringLookup.ltg(52318);
			tlpValues.RowCount = 6;
			tlpValues.RowStyles.Add(new RowStyle());
			tlpValues.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
			tlpValues.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
			tlpValues.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
			tlpValues.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
			tlpValues.RowStyles.Add(new RowStyle(SizeType.Percent, ValueLookup.mvf(5)));
			tlpValues.Size = new Size(ValueLookup.ltj(597), ValueLookup.ltj(179));
			tlpValues.TabIndex = 2;
			// 
			// flpNtc
			// 
			flpNtc.AutoSize = true;
			flpNtc.Controls.Add(cboNtc);
			flpNtc.Controls.Add(pnlCustomNtc);
			flpNtc.Dock = DockStyle.Fill;
			flpNtc.Location = new Point(ValueLookup.ltj(232), 3);
			flpNtc.Name = StringLookup.ltg(62334);
			flpNtc.Size = new Size(ValueLookup.ltj(598), ValueLookup.ltj(73));
			flpNtc.TabIndex = ValueLookup.ltj(18);
			// 
			// pnlCustomNtc
			// 
			pnlCustomNtc.Controls.Add(lblKelvin);
			pnlCustomNtc.Controls.Add(lblOhm);
			pnlCustomNtc.Controls.Add(lblBeta);
			pnlCustomNtc.Controls.Add(tbResistance);
			pnlCustomNtc.Controls.Add(lblResistance);
			pnlCustomNtc.Controls.Add(tbBeta);
			pnlCustomNtc.Location = new Point(ValueLookup.ltj(29), 0);
			pnlCustomNtc.Margin = new Padding(0);
			pnlCustomNtc.Name = StringLookup.ltg(62455);
			pnlCustomNtc.Size = new Size(ValueLookup.ltj(447), ValueLookup.ltj(186));
			pnlCustomNtc.TabIndex = 13;
			// 
			// chkEnable
			// 
			chkEnable.Checked = true;
			chkEnable.ChildTag = null;
			chkEnable.Dock = DockStyle.Fill;
			chkEnable.Font = new Font(StringLookup.ltg(52325), ValueLookup.mvf(2));
			chkEnable.LabelText = StringLookup.ltg(52333);
			chkEnable.Location = new Point(3, 3);
			chkEnable.Name = StringLookup.ltg(52308);
			chkEnable.ParentTag = null;
			chkEnable.Size = new Size(ValueLookup.ltj(129), ValueLookup.ltj(83));
			chkEnable.TabIndex = 0;
			chkEnable.WidgetStatus = BorderStatus.Normal;
			chkEnable.CheckChangedEvent += OnChkEnableChanged;
			// 
			// chkLedLightEngines
			// 
			chkLedLightEngines.Checked = false;
			chkLedLightEngines.ChildTag = null;
			chkLedLightEngines.Dock = DockStyle.Fill;
			chkLedLightEngines.Font = new Font(StringLookup.ltg(52325), ValueLookup.mvf(2));
			chkLedLightEngines.LabelText = StringLookup.ltg(62436);
			chkLedLightEngines.Location = new Point(3, ValueLookup.ltj(125));
			chkLedLightEngines.Name = StringLookup.ltg(62430);
			chkLedLightEngines.ParentTag = null;
			chkLedLightEngines.Size = new Size(ValueLookup.ltj(129), ValueLookup.ltj(83));
			chkLedLightEngines.TabIndex = 1;
			chkLedLightEngines.WidgetStatus = BorderStatus.Normal;
			chkLedLightEngines.CheckChangedEvent += OnChkLedLightEnginesEnabledChanged;
			// 
			// slrStartDim
			// 
			slrStartDim.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			slrStartDim.Dock = DockStyle.Fill;
			slrStartDim.Location = new Point(ValueLookup.ltj(232), ValueLookup.ltj(91));
			slrStartDim.Name = StringLookup.ltg(62409);
			slrStartDim.Size = new Size(ValueLookup.ltj(598), ValueLookup.ltj(184));
			slrStartDim.TabIndex = 5;
			slrStartDim.Unit = StringLookup.ltg(62236);
			slrStartDim.WidgetStatus = BorderStatus.Normal;
			slrStartDim.ValueChangedEvent += OnSlrStartDimValueChanged;
			// 
			// slrStopDim
			// 
			slrStopDim.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			slrStopDim.Dock = DockStyle.Fill;
			slrStopDim.Location = new Point(ValueLookup.ltj(232), ValueLookup.ltj(379));
			slrStopDim.Name = StringLookup.ltg(62208);
			slrStopDim.Size = new Size(ValueLookup.ltj(598), ValueLookup.ltj(184));
			slrStopDim.TabIndex = 6;
			slrStopDim.Unit = StringLookup.ltg(62236);
			slrStopDim.WidgetStatus = BorderStatus.Normal;
			slrStopDim.ValueChangedEvent += OnSlrStopDimValueChanged;
			// 
			// slrTurnOff
			// 
			slrTurnOff.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			slrTurnOff.Dock = DockStyle.Fill;
			slrTurnOff.Location = new Point(ValueLookup.ltj(232), ValueLookup.ltj(190));
			slrTurnOff.Name = StringLookup.ltg(62084);
			slrTurnOff.Size = new Size(ValueLookup.ltj(598), ValueLookup.ltj(184));
			slrTurnOff.TabIndex = 7;
			slrTurnOff.Unit = StringLookup.ltg(62236);
			slrTurnOff.WidgetStatus = BorderStatus.Normal;
			slrTurnOff.ValueChangedEvent += OnSlrTurnOffValueChanged;
			// 
			// slrDimLevel
			// 
			slrDimLevel.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			slrDimLevel.Dock = DockStyle.Fill;
			slrDimLevel.Location = new Point(ValueLookup.ltj(232), ValueLookup.ltj(251));
			slrDimLevel.Name = StringLookup.ltg(62274);
			slrDimLevel.Size = new Size(ValueLookup.ltj(598), ValueLookup.ltj(184));
			slrDimLevel.TabIndex = 8;
			slrDimLevel.Unit = StringLookup.ltg(62134);
			slrDimLevel.WidgetStatus = BorderStatus.Normal;
			slrDimLevel.ValueChangedEvent += OnSlrDimLevelValueChanged;
			// 
			// lblStartDim
			// 
			lblStartDim.AutoSize = true;
			lblStartDim.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			lblStartDim.Dock = DockStyle.Fill;
			lblStartDim.Font = new Font(StringLookup.ltg(52325), ValueLookup.mvf(2));
			lblStartDim.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
			lblStartDim.Location = new Point(3, ValueLookup.ltj(154));
			lblStartDim.Name = StringLookup.ltg(62128);
			lblStartDim.Size = new Size(ValueLookup.ltj(43), ValueLookup.ltj(23));
			lblStartDim.TabIndex = 4;
			lblStartDim.Text = StringLookup.ltg(52288);
			lblStartDim.TextAlign = (ContentAlignment) ValueLookup.ltj(5);
			// 
			// lblStopDim
			// 
			lblStopDim.AutoSize = true;
			lblStopDim.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			lblStopDim.Dock = DockStyle.Fill;
			lblStopDim.Font = new Font(StringLookup.ltg(52325), ValueLookup.mvf(2));
			lblStopDim.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
			lblStopDim.Location = new Point(3, ValueLookup.ltj(269));
			lblStopDim.Name = StringLookup.ltg(52299);
			lblStopDim.Size = new Size(ValueLookup.ltj(43), ValueLookup.ltj(23));
			lblStopDim.TabIndex = 5;
			lblStopDim.Text = StringLookup.ltg(62269);
			lblStopDim.TextAlign = (ContentAlignment) ValueLookup.ltj(5);
			// 
			// lblTurnOff
			// 
			lblTurnOff.AutoSize = true;
			lblTurnOff.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			lblTurnOff.Dock = DockStyle.Fill;
			lblTurnOff.Font = new Font(StringLookup.ltg(52325), ValueLookup.mvf(2));
			lblTurnOff.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
			lblTurnOff.Location = new Point(3, ValueLookup.ltj(181));
			lblTurnOff.Name = StringLookup.ltg(62247);
			lblTurnOff.Size = new Size(ValueLookup.ltj(43), ValueLookup.ltj(23));
			lblTurnOff.TabIndex = 6;
			lblTurnOff.Text = StringLookup.ltg(62250);
			lblTurnOff.TextAlign = (ContentAlignment) ValueLookup.ltj(5);
			// 
			// lblDimLevel
			// 
			lblDimLevel.AutoSize = true;
			lblDimLevel.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			lblDimLevel.Dock = DockStyle.Fill;
			lblDimLevel.Font = new Font(StringLookup.ltg(52325), ValueLookup.mvf(2));
			lblDimLevel.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
			lblDimLevel.Location = new Point(3, ValueLookup.ltj(35));
			lblDimLevel.Name = StringLookup.ltg(62315);
			lblDimLevel.Size = new Size(ValueLookup.ltj(43), ValueLookup.ltj(23));
			lblDimLevel.TabIndex = 7;
			lblDimLevel.Text = StringLookup.ltg(62303);
			lblDimLevel.TextAlign = (ContentAlignment) ValueLookup.ltj(5);
			// 
			// lblNtc
			// 
			lblNtc.AutoSize = true;
			lblNtc.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			lblNtc.Dock = DockStyle.Fill;
			lblNtc.Font = new Font(StringLookup.ltg(52325), ValueLookup.mvf(2));
			lblNtc.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
			lblNtc.Location = new Point(3, 0);
			lblNtc.Name = StringLookup.ltg(62219);
			lblNtc.Size = new Size(ValueLookup.ltj(43), ValueLookup.ltj(154));
			lblNtc.TabIndex = 8;
			lblNtc.Text = StringLookup.ltg(62322);
			lblNtc.TextAlign = (ContentAlignment) ValueLookup.ltj(5);
			// 
			// cboNtc
			// 
			cboNtc.Anchor = (AnchorStyles) ValueLookup.ltj(18);
			cboNtc.BackColor = Color.White;
			cboNtc.DropDownStyle = ComboBoxStyle.DropDownList;
			cboNtc.Font = new Font(StringLookup.ltg(52325), ValueLookup.mvf(2));
			cboNtc.ForeColor = Color.FromArgb(ValueLookup.ltj(27), ValueLookup.ltj(27), ValueLookup.ltj(27));
			cboNtc.FormattingEnabled = true;
			cboNtc.Location = new Point(3, 3);
			cboNtc.Name = StringLookup.ltg(52350);
			cboNtc.Size = new Size(ValueLookup.ltj(231), ValueLookup.ltj(76));
			cboNtc.TabIndex = 2;
			cboNtc.WidgetStatus = BorderStatus.Normal;
			cboNtc.SelectionChangeCommitted += OnNtcChanged;
			// 
			// lblKelvin
			// 
			lblKelvin.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			lblKelvin.AutoSize = true;
			lblKelvin.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			lblKelvin.Font = new Font(StringLookup.ltg(52325), ValueLookup.mvf(2));
			lblKelvin.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
			lblKelvin.Location = new Point(ValueLookup.ltj(445), 7);
			lblKelvin.Name = StringLookup.ltg(62353);
			lblKelvin.Size = new Size(ValueLookup.ltj(66), 13);
			lblKelvin.TabIndex = 13;
			lblKelvin.Text = StringLookup.ltg(62363);
			lblKelvin.TextAlign = (ContentAlignment) ValueLookup.ltj(7);
			// 
			// lblOhm
			// 
			lblOhm.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			lblOhm.AutoSize = true;
			lblOhm.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			lblOhm.Font = new Font(StringLookup.ltg(52325), ValueLookup.mvf(2));
			lblOhm.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
			lblOhm.Location = new Point(ValueLookup.ltj(342), 7);
			lblOhm.Name = StringLookup.ltg(62341);
			lblOhm.Size = new Size(ValueLookup.ltj(5), 13);
			lblOhm.TabIndex = ValueLookup.ltj(18);
			lblOhm.Text = StringLookup.ltg(62348);
			lblOhm.TextAlign = (ContentAlignment) ValueLookup.ltj(7);
			// 
			// lblBeta
			// 
			lblBeta.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			lblBeta.AutoSize = true;
			lblBeta.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			lblBeta.Font = new Font(StringLookup.ltg(52325), ValueLookup.mvf(2));
			lblBeta.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
			lblBeta.Location = new Point(3, 7);
			lblBeta.Name = StringLookup.ltg(62351);
			lblBeta.Size = new Size(ValueLookup.ltj(97), 13);
			lblBeta.TabIndex = ValueLookup.ltj(16);
			lblBeta.Text = StringLookup.ltg(62398);
			lblBeta.TextAlign = (ContentAlignment) ValueLookup.ltj(7);
			// 
			// tbResistance
			// 
			tbResistance.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tbResistance.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			tbResistance.BorderStyle = BorderStyle.FixedSingle;
			tbResistance.Font = new Font(StringLookup.ltg(52325), ValueLookup.mvf(2));
			tbResistance.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
			tbResistance.Location = new Point(ValueLookup.ltj(493), 3);
			tbResistance.Name = StringLookup.ltg(62380);
			tbResistance.Size = new Size(100, ValueLookup.ltj(21));
			tbResistance.TabIndex = 4;
			tbResistance.WidgetStatus = BorderStatus.Normal;
			tbResistance.KeyPress += OnTbKeyPressed;
			tbResistance.Validating += OnTbValidatingNumeric;
			tbResistance.Validated += OnTbResistanceTxtChanged;
			// 
			// lblResistance
			// 
			lblResistance.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			lblResistance.AutoSize = true;
			lblResistance.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			lblResistance.Font = new Font(StringLookup.ltg(52325), ValueLookup.mvf(2));
			lblResistance.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
			lblResistance.Location = new Point(ValueLookup.ltj(457), 7);
			lblResistance.Name = StringLookup.ltg(62115);
			lblResistance.Size = new Size(ValueLookup.ltj(157), 13);
			lblResistance.TabIndex = ValueLookup.ltj(17);
			lblResistance.Text = StringLookup.ltg(62097);
			lblResistance.TextAlign = (ContentAlignment) ValueLookup.ltj(7);
			// 
			// tbBeta
			// 
			tbBeta.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			tbBeta.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			tbBeta.BorderStyle = BorderStyle.FixedSingle;
			tbBeta.Font = new Font(StringLookup.ltg(52325), ValueLookup.mvf(2));
			tbBeta.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
			tbBeta.Location = new Point(ValueLookup.ltj(249), 3);
			tbBeta.Name = StringLookup.ltg(62116);
			tbBeta.Size = new Size(100, ValueLookup.ltj(21));
			tbBeta.TabIndex = 3;
			tbBeta.WidgetStatus = BorderStatus.Normal;
			tbBeta.KeyPress += OnTbKeyPressed;
			tbBeta.Validating += OnTbValidatingNumeric;
			tbBeta.Validated += OnTbBetaTxtChanged;
			// 
			// graphFenrara
			// 
			tlpBaseLayout.SetColumnSpan(graphFenrara, 2);
			graphFenrara.ConfiguringAllowed = true;
			graphFenrara.DimLevel = 0;
			graphFenrara.DimLevelsReadOnly = false;
			graphFenrara.DimPointsReadOnly = false;
			graphFenrara.DimStart = 0;
			graphFenrara.DimStop = 0;
			graphFenrara.Dock = DockStyle.Fill;
			graphFenrara.HasSwitchOff = false;
			graphFenrara.Location = new Point(3, ValueLookup.ltj(269));
			graphFenrara.MaxTemp = ValueLookup.ltj(135);
			graphFenrara.MinDimLevel = ValueLookup.ltj(16);
			graphFenrara.MinTemp = ValueLookup.ltj(20);
			graphFenrara.MinValuesDistance = 5;
			graphFenrara.FenraraValuesStatus = BorderStatus.Normal;
			graphFenrara.FenraraValuesStatusMessage = null;
			graphFenrara.Name = StringLookup.ltg(52341);
			graphFenrara.Size = new Size(ValueLookup.ltj(597), ValueLookup.ltj(599));
			graphFenrara.SwitchOff = 0;
			graphFenrara.SwitchOffReadOnly = false;
			graphFenrara.TabIndex = 3;
			graphFenrara.ValuesChanged += OnFenraraGraphErProcessChanged;
			// 
			// ZentevikFenraraControl
			// 
			AutoScaleDimensions = new SizeF(ValueLookup.mvf(8), ValueLookup.mvf(9));
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.White;
			Controls.Add(tlpBaseLayout);
			Name = StringLookup.ltg(62095);
			Size = new Size(ValueLookup.ltj(595), ValueLookup.ltj(596));
			tlpBaseLayout.ResumeLayout(false);
			tlpValues.ResumeLayout(false);
			tlpValues.PerformLayout();
			flpNtc.ResumeLayout(false);
			pnlCustomNtc.ResumeLayout(false);
			pnlCustomNtc.PerformLayout();
			ResumeLayout(false);
		}

		#endregion
	}
}
