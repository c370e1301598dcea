/*
 * A WinForms user control that arranges sliders, check boxes and a combo box in one table and
 * exposes each widget's value, range, border status and status message as public properties. Every
 * public accessor first calls ThrowIfDisposed. Getters read the widget directly, while setters
 * pass their write to Threading.ExecuteAction together with this control. Status messages are held
 * by one ZentevikStatusDecorator per widget, built in the constructor once InitializeComponent has
 * created the widgets. Any widget change event ends in RaiseValuesChanged, and the
 * HasScriptV2Values and ConfiguringAllowed switches show, hide or enable parts of the layout.
 */
using LordeMex.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;
using CT = Languages.Texts;

namespace LordeMex.Features
{
	/// <summary>
	/// Represents the control which displays all the values for Occupancy and Daylight control.
	/// </summary>
	[ComVisible(false)]
	public class ZentevikOccupancyDaylightControl : UserControl
	{
		/// <summary>
		/// One decorator per widget carries that widget's status message. They are readonly and
		/// assigned only in the constructor, after the widget they wrap exists.
		/// </summary>
		private readonly ZentevikStatusDecorator _holdTimeStatusDecorator;
		private readonly ZentevikStatusDecorator _prolongTimeStatusDecorator;
		private readonly ZentevikStatusDecorator _backgroundLightLevelStatusDecorator;
		private readonly ZentevikStatusDecorator _graceFadingStatusDecorator;
		private readonly ZentevikStatusDecorator _occupancyStatusDecorator;
		private readonly ZentevikStatusDecorator _daylightBasedControlStatusDecorator;
		private readonly ZentevikStatusDecorator _ledIndicatorStatusDecorator;
		private readonly ZentevikStatusDecorator _occupancyModeStatusDecorator;
		private readonly ZentevikStatusDecorator _ecoLevelStatusDecorator;

		/// <summary>
		/// Maps occupancy mode codes 0x00, 0x01 and 0x02 to localized display text. The combo box
		/// is bound to a list copied from this dictionary, not to the dictionary itself.
		/// </summary>
		private readonly Dictionary<byte, string> _occupancyModes;

		/// <summary>
		/// Starts true, matching the table panel, which is enabled when created. The
		/// ConfiguringAllowed setter only touches the panel when this flag actually changes.
		/// </summary>
		private bool _configuringAllowed;
		/// <summary>
		/// Starts true, matching the ECO level and occupancy mode widgets, which are visible and
		/// enabled when created. The setter relies on this match to skip redundant updates.
		/// </summary>
		private bool _hasScriptV2Values;

		/// <summary>
		/// Parent of every widget in the control, so enabling or disabling it through
		/// ConfiguringAllowed locks or unlocks all inputs at once.
		/// </summary>
		private TableLayoutPanel tableLayoutPanel;
		private ZentevikCheckBox chkOccupancy;
		private ZentevikCheckBox chkDaylightBasedControl;
		private ZentevikCheckBox chkLedIndicator;
		private ZentevikSlider sliGraceFading;
		private ZentevikSlider sliBackgroundLightLevel;
		private ZentevikSlider sliProlongTime;
		private ZentevikSlider sliHoldTime;
		private ZentevikCheckBox chkProlongTimeInfinite;
		private ZentevikComboBox cboOccupancyMode;
		private ZentevikSlider sliEcoLevel;
		private ZentevikLabel lblOccupancyMode;
		private ZentevikLabel lblEcoLevel;

		/// <summary>
		/// Initializes a new instance of the <see cref="ZentevikOccupancyDaylightControl" /> class.
		/// </summary>
		public ZentevikOccupancyDaylightControl()
		{
			// The dictionary and flags are set first so that FillOccupancyModes and the property
			// setters find them ready.
			_occupancyModes = new Dictionary<byte, string>();
			_configuringAllowed = true;
			_hasScriptV2Values = true;

			// Must run before FillOccupancyModes and the decorator constructors, because both use
			// widget fields that are null until InitializeComponent assigns them.
			InitializeComponent();

			// Occupancy modes
			FillOccupancyModes();
			// Hold time
			_holdTimeStatusDecorator = new ZentevikStatusDecorator(sliHoldTime);
			// Prolong time
			_prolongTimeStatusDecorator = new ZentevikStatusDecorator(sliProlongTime);
			// Background light level
			_backgroundLightLevelStatusDecorator = new ZentevikStatusDecorator(sliBackgroundLightLevel);
			// Grace fading
			_graceFadingStatusDecorator = new ZentevikStatusDecorator(sliGraceFading);
			// Occupancy
			_occupancyStatusDecorator = new ZentevikStatusDecorator(chkOccupancy);
			// Daylight based control
			_daylightBasedControlStatusDecorator = new ZentevikStatusDecorator(chkDaylightBasedControl);
			// LED indicator
			_ledIndicatorStatusDecorator = new ZentevikStatusDecorator(chkLedIndicator);
			// Occupancy mode
			_occupancyModeStatusDecorator = new ZentevikStatusDecorator(cboOccupancyMode);
			// ECO level below current threshold
			_ecoLevelStatusDecorator = new ZentevikStatusDecorator(sliEcoLevel);
		}

		/// <summary>
		/// Raises when any values changed.
		/// </summary>
		public event EventHandler<EventArgs> ValuesChanged;

		/// <summary>
		/// Gets or sets the HoldTime slider's multiply factor decimal.
		/// </summary>
		public double HoldTimeMultiplyFactor
		{
			// Getters read the slider directly on the calling thread; only setters go through
			// Threading.ExecuteAction.
			get
			{
				ThrowIfDisposed();

				return sliHoldTime.MultiplyFactorDecimal;
			}

			set
			{
				ThrowIfDisposed();

				// The value is captured by the lambda, so the write uses the value passed in even
				// if ExecuteAction runs it later.
				Threading.ExecuteAction(() => sliHoldTime.MultiplyFactorDecimal = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the HoldTime slider's value.
		/// </summary>
		public int HoldTime
		{
			get
			{
				ThrowIfDisposed();

				return sliHoldTime.Value;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => sliHoldTime.Value = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the HoldTime slider's minimum value.
		/// </summary>
		public int HoldTimeMin
		{
			get
			{
				ThrowIfDisposed();

				return sliHoldTime.Minimum;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => sliHoldTime.Minimum = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the HoldTime slider's maximum value.
		/// </summary>
		public int HoldTimeMax
		{
			get
			{
				ThrowIfDisposed();

				return sliHoldTime.Maximum;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => sliHoldTime.Maximum = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the HoldTime slider's border status.
		/// </summary>
		public BorderStatus HoldTimeStatus
		{
			get
			{
				ThrowIfDisposed();

				return sliHoldTime.WidgetStatus;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => sliHoldTime.WidgetStatus = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the HoldTime slider's status message type.
		/// </summary>
		public string HoldTimeStatusMessage
		{
			get
			{
				ThrowIfDisposed();

				// The message is read from the decorator, not the slider; the slider itself only
				// carries the border status.
				return _holdTimeStatusDecorator.StatusMessage;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => _holdTimeStatusDecorator.StatusMessage = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the ProlongTime slider's value.
		/// </summary>
		public int ProlongTime
		{
			get
			{
				ThrowIfDisposed();

				return sliProlongTime.Value;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => sliProlongTime.Value = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the ProlongTime slider's minimum value.
		/// </summary>
		public int ProlongTimeMin
		{
			get
			{
				ThrowIfDisposed();

				return sliProlongTime.Minimum;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => sliProlongTime.Minimum = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the ProlongTime slider's maximum value.
		/// </summary>
		public int ProlongTimeMax
		{
			get
			{
				ThrowIfDisposed();

				return sliProlongTime.Maximum;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => sliProlongTime.Maximum = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the ProlongTime slider's border status.
		/// </summary>
		public BorderStatus ProlongTimeStatus
		{
			get
			{
				ThrowIfDisposed();

				return sliProlongTime.WidgetStatus;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => sliProlongTime.WidgetStatus = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the ProlongTime slider's status message type.
		/// </summary>
		public string ProlongTimeStatusMessage
		{
			get
			{
				ThrowIfDisposed();

				return _prolongTimeStatusDecorator.StatusMessage;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => _prolongTimeStatusDecorator.StatusMessage = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the ProlongTimeInfinite checkbox.
		/// </summary>
		public bool ProlongTimeInfinite
		{
			get
			{
				ThrowIfDisposed();

				// Reads the check box state. ConfigureProlongTime uses this same property to
				// decide whether the prolong time slider is enabled.
				return chkProlongTimeInfinite.Checked;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => chkProlongTimeInfinite.Checked = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the BackgroundLightLevel slider's value.
		/// </summary>
		public int BackgroundLightLevel
		{
			get
			{
				ThrowIfDisposed();

				return sliBackgroundLightLevel.Value;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => sliBackgroundLightLevel.Value = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the BackgroundLightLevel slider's minimum value.
		/// </summary>
		public int BackgroundLightLevelMin
		{
			get
			{
				ThrowIfDisposed();

				return sliBackgroundLightLevel.Minimum;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => sliBackgroundLightLevel.Minimum = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the BackgroundLightLevel slider's maximum value.
		/// </summary>
		public int BackgroundLightLevelMax
		{
			get
			{
				ThrowIfDisposed();

				return sliBackgroundLightLevel.Maximum;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => sliBackgroundLightLevel.Maximum = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the BackgroundLightLevel slider's border status.
		/// </summary>
		public BorderStatus BackgroundLightLevelStatus
		{
			get
			{
				ThrowIfDisposed();

				return sliBackgroundLightLevel.WidgetStatus;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => sliBackgroundLightLevel.WidgetStatus = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the BackgroundLightLevel slider's status message type.
		/// </summary>
		public string BackgroundLightLevelStatusMessage
		{
			get
			{
				ThrowIfDisposed();

				return _backgroundLightLevelStatusDecorator.StatusMessage;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => _backgroundLightLevelStatusDecorator.StatusMessage = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the GraceFading slider's value.
		/// </summary>
		public int GraceFading
		{
			get
			{
				ThrowIfDisposed();

				return sliGraceFading.Value;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => sliGraceFading.Value = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the GraceFading slider's minimum value.
		/// </summary>
		public int GraceFadingMin
		{
			get
			{
				ThrowIfDisposed();

				return sliGraceFading.Minimum;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => sliGraceFading.Minimum = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the GraceFading slider's maximum value.
		/// </summary>
		public int GraceFadingMax
		{
			get
			{
				ThrowIfDisposed();

				return sliGraceFading.Maximum;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => sliGraceFading.Maximum = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the GraceFading slider's border status.
		/// </summary>
		public BorderStatus GraceFadingStatus
		{
			get
			{
				ThrowIfDisposed();

				return sliGraceFading.WidgetStatus;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => sliGraceFading.WidgetStatus = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the GraceFading slider's status message type.
		/// </summary>
		public string GraceFadingStatusMessage
		{
			get
			{
				ThrowIfDisposed();

				return _graceFadingStatusDecorator.StatusMessage;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => _graceFadingStatusDecorator.StatusMessage = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the Occupancy checkbox.
		/// </summary>
		public bool Occupancy
		{
			get
			{
				ThrowIfDisposed();

				return chkOccupancy.Checked;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => chkOccupancy.Checked = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the Occupancy checkbox's border status.
		/// </summary>
		public BorderStatus OccupancyStatus
		{
			get
			{
				ThrowIfDisposed();

				return chkOccupancy.WidgetStatus;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => chkOccupancy.WidgetStatus = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the Occupancy checkbox's status message type.
		/// </summary>
		public string OccupancyStatusMessage
		{
			get
			{
				ThrowIfDisposed();

				return _occupancyStatusDecorator.StatusMessage;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => _occupancyStatusDecorator.StatusMessage = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the DaylightBasedControl checkbox.
		/// </summary>
		public bool DaylightBasedControl
		{
			get
			{
				ThrowIfDisposed();

				return chkDaylightBasedControl.Checked;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => chkDaylightBasedControl.Checked = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the DaylightBasedControl checkbox's border status.
		/// </summary>
		public BorderStatus DaylightBasedControlStatus
		{
			get
			{
				ThrowIfDisposed();

				return chkDaylightBasedControl.WidgetStatus;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => chkDaylightBasedControl.WidgetStatus = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the DaylightBasedControl checkbox's status message type.
		/// </summary>
		public string DaylightBasedControlStatusMessage
		{
			get
			{
				ThrowIfDisposed();

				return _daylightBasedControlStatusDecorator.StatusMessage;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => _daylightBasedControlStatusDecorator.StatusMessage = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the LedIndicator checkbox.
		/// </summary>
		public bool LedIndicator
		{
			get
			{
				ThrowIfDisposed();

				return chkLedIndicator.Checked;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => chkLedIndicator.Checked = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the LedIndicator checkbox's border status.
		/// </summary>
		public BorderStatus LedIndicatorStatus
		{
			get
			{
				ThrowIfDisposed();

				return chkLedIndicator.WidgetStatus;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => chkLedIndicator.WidgetStatus = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the LedIndicator checkbox's status message type.
		/// </summary>
		public string LedIndicatorStatusMessage
		{
			get
			{
				ThrowIfDisposed();

				return _ledIndicatorStatusDecorator.StatusMessage;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => _ledIndicatorStatusDecorator.StatusMessage = value, this);
			}
		}

		/// <summary>
		/// Gets or sets if the control has SCript V2 values.
		/// </summary>
		public bool HasScriptV2Values
		{
			get
			{
				ThrowIfDisposed();

				return _hasScriptV2Values;
			}

			set
			{
				ThrowIfDisposed();

				// Returning early on an unchanged value avoids the eight widget updates below.
				// Because the field starts true and the widgets start visible, flag and widgets
				// stay in step.
				if (_hasScriptV2Values == value)
				{
					return;
				}

				_hasScriptV2Values = value;
				// Enabled and Visible are both set to the same value for the ECO level slider, its
				// label, the occupancy mode combo and its label. The two SCript V2 rows therefore
				// appear and disappear together.
				Threading.ExecuteAction(() => sliEcoLevel.Enabled = value, this);
				Threading.ExecuteAction(() => sliEcoLevel.Visible = value, this);
				Threading.ExecuteAction(() => lblEcoLevel.Enabled = value, this);
				Threading.ExecuteAction(() => lblEcoLevel.Visible = value, this);
				Threading.ExecuteAction(() => cboOccupancyMode.Enabled = value, this);
				Threading.ExecuteAction(() => cboOccupancyMode.Visible = value, this);
				Threading.ExecuteAction(() => lblOccupancyMode.Enabled = value, this);
				Threading.ExecuteAction(() => lblOccupancyMode.Visible = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="byte" /> value of the ECO level.
		/// </summary>
		public byte EcoLevel
		{
			get
			{
				ThrowIfDisposed();

				// The slider stores an int, and the cast keeps only its low byte in C#'s default
				// unchecked context. For example, a slider value of 300 would be returned as 44,
				// so the slider range should stay within 0 to 255.
				return (byte)sliEcoLevel.Value;
			}

			set
			{
				ThrowIfDisposed();

				// The byte widens to int without loss, so any byte value can be written to the
				// slider.
				Threading.ExecuteAction(() => sliEcoLevel.Value = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="BorderStatus" /> of the ECO level.
		/// </summary>
		public BorderStatus EcoLevelStatus
		{
			get
			{
				ThrowIfDisposed();

				return sliEcoLevel.WidgetStatus;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => sliEcoLevel.WidgetStatus = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="string" /> message of the ECO level status.
		/// </summary>
		public string EcoLevelStatusMessage
		{
			get
			{
				ThrowIfDisposed();

				return _ecoLevelStatusDecorator.StatusMessage;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => _ecoLevelStatusDecorator.StatusMessage = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="byte" /> value of the occupancy mode.
		/// </summary>
		public byte OccupancyMode
		{
			get
			{
				ThrowIfDisposed();

				// SelectedValue is an object, and unboxing it to byte throws if it is null or
				// holds any other type. The combo box is bound to KeyValuePair<byte, string> items
				// in FillOccupancyModes.
				return (byte)cboOccupancyMode.SelectedValue;
			}

			set
			{
				ThrowIfDisposed();

				// Routing through SetComboBoxValue means an unknown mode code selects the first
				// list entry instead of leaving the selection unchanged.
				Threading.ExecuteAction(() => SetComboBoxValue(value), this);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="BorderStatus" /> of the occupancy mode.
		/// </summary>
		public BorderStatus OccupancyModeStatus
		{
			get
			{
				ThrowIfDisposed();

				return cboOccupancyMode.WidgetStatus;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => cboOccupancyMode.WidgetStatus = value, this);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="string" /> message of the occupancy mode status.
		/// </summary>
		public string OccupancyModeStatusMessage
		{
			get
			{
				ThrowIfDisposed();

				return _occupancyModeStatusDecorator.StatusMessage;
			}

			set
			{
				ThrowIfDisposed();

				Threading.ExecuteAction(() => _occupancyModeStatusDecorator.StatusMessage = value, this);
			}
		}

		/// <summary>
		/// Gets or sets <see langword="true"/> if configure the controls, otherwise <see langword="false"/>, in case of it is only reading from Zentevik device.
		/// </summary>
		public bool ConfiguringAllowed
		{
			get
			{
				ThrowIfDisposed();

				return _configuringAllowed;
			}

			set
			{
				ThrowIfDisposed();

				// Unchanged values return early, so the panel is only re-enabled or disabled on a
				// real change.
				if (_configuringAllowed == value)
				{
					return;
				}

				_configuringAllowed = value;
				// The lambda reads the field when it runs rather than capturing value. If a later
				// set changes the field before this runs, the panel gets the newer state.
				Threading.ExecuteAction(() => tableLayoutPanel.Enabled = _configuringAllowed, this);
			}
		}

		/// <summary>
		/// Sets the minimum value of the ECO level slider.
		/// </summary>
		/// <param name="value">The minimum value.</param>
		public void SetEcoLevelMin(int value)
		{
			// The ECO level range is write-only from outside; there is no matching getter for the
			// minimum or the maximum.
			ThrowIfDisposed();

			Threading.ExecuteAction(() => sliEcoLevel.Minimum = value, this);
		}

		/// <summary>
		/// Sets the maximum value of the ECO level slider.
		/// </summary>
		/// <param name="value">The maximum value.</param>
		public void SetEcoLevelMax(int value)
		{
			ThrowIfDisposed();

			Threading.ExecuteAction(() => sliEcoLevel.Maximum = value, this);
		}

		/// <summary>
		/// Selects the specified value if it is possible, otherwise select the first one.
		/// </summary>
		protected void SetComboBoxValue(byte value)
		{
			// The cast relies on FillOccupancyModes having bound a List<KeyValuePair<byte,
			// string>>. For example, value 0x05 matches no key, so the first entry of the list is
			// selected, which is the entry for key 0x00 if the list keeps insertion order.
			if (!((List<KeyValuePair<byte, string>>)cboOccupancyMode.DataSource).Any(x => x.Key == value))
			{
				// First() throws on an empty list; FillOccupancyModes always adds three entries
				// before binding.
				cboOccupancyMode.SelectedValue = ((List<KeyValuePair<byte, string>>)cboOccupancyMode.DataSource).First().Key;
				return;
			}

			// The value is known to be one of the bound keys here, so the combo box can select it.
			cboOccupancyMode.SelectedValue = value;
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="ZentevikOccupancyDaylightControl" /> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">
		/// <see langword="true" /> to release both managed and unmanaged resources; <see langword="false" /> to release only unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// Runs whether disposing is true or false. The decorators listed here are disposed
			// before base.Dispose releases the child controls they wrap.
			_holdTimeStatusDecorator.Dispose();
			_prolongTimeStatusDecorator.Dispose();
			_backgroundLightLevelStatusDecorator.Dispose();
			_graceFadingStatusDecorator.Dispose();
			_occupancyStatusDecorator.Dispose();
			_daylightBasedControlStatusDecorator.Dispose();
			_ledIndicatorStatusDecorator.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Fills the <see cref="cboOccupancyMode" /> and <see cref="_occupancyModes" />.
		/// </summary>
		private void FillOccupancyModes()
		{
			// Clearing first means that calling this again rebuilds the three modes instead of
			// throwing on duplicate keys.
			_occupancyModes.Clear();
			_occupancyModes.Add(0x00, CT.Text[787]);
			_occupancyModes.Add(0x01, CT.Text[759]);
			_occupancyModes.Add(0x02, CT.Text[763]);
			// The member names come from the localized text table. They are set before DataSource
			// so the binding reads key and text from each pair.
			cboOccupancyMode.ValueMember = CT.Text[775];
			cboOccupancyMode.DisplayMember = CT.Text[771];
			// ToList takes a snapshot, so later edits to _occupancyModes are not shown in the
			// combo box unless this method runs again. Binding may raise SelectedIndexChanged
			// while the control is still being constructed, before any ValuesChanged subscriber
			// exists.
			cboOccupancyMode.DataSource = _occupancyModes.ToList();
		}

		/// <summary>
		/// Throws <see cref="ObjectDisposedException" /> if widget disposed.
		/// </summary>
		private void ThrowIfDisposed()
		{
			// IsDisposed comes from Control. Once it is true, every public property and method of
			// this class throws before touching a widget.
			if (IsDisposed)
			{
				throw new ObjectDisposedException(GetType().Name);
			}
		}

		/// <summary>
		/// Disables the prolong time slider while the infinite box is checked and enables it
		/// otherwise, so a finite duration can only be edited when it applies.
		/// </summary>
		private void ConfigureProlongTime()
		{
			// Reading ProlongTimeInfinite runs ThrowIfDisposed, so this throws if the control is
			// already disposed.
			sliProlongTime.Enabled = ProlongTimeInfinite == false;
		}

		/// <summary>
		/// Handles the check changed event of the prolong time infinite checkbox.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
		private void ProlongTimeInfinite_CheckChanged(object sender, EventArgs e)
		{
			// The slider state is updated before ValuesChanged is raised, so subscribers already
			// see the slider enabled or disabled.
			ConfigureProlongTime();
			RaiseValuesChanged();
		}

		/// <summary>
		/// Handles all value changed events of this class.
		/// </summary>
		private void UserChanged(object sender, EventArgs e)
		{
			// Shared handler for the sliders' ValueChangedEvent, the check boxes'
			// CheckChangedEvent and the combo box's SelectedIndexChanged. It gives subscribers one
			// event no matter which widget changed.
			RaiseValuesChanged();
		}

		/// <summary>
		/// Raises the event <see cref="ValuesChanged" />.
		/// </summary>
		private void RaiseValuesChanged()
		{
			// The null-conditional call skips raising when nobody has subscribed. A new EventArgs
			// is created on each raise, and the sender is always this control.
			ValuesChanged?.Invoke(this, new EventArgs());
		}

		/// <summary>
		/// Creates every widget and places it in a four-column, ten-row table. Labels sit in column
		/// 0 for rows 0 to 3, 7 and 8; sliders sit in column 1 spanning two columns; the check
		/// boxes in rows 4 to 6 span two columns; the infinite check box sits in column 3 of row 1.
		/// Sizes, fonts, names and texts come from the ValueLookup and StringLookup tables, and
		/// change handlers are attached here, before the constructor fills the combo box.
		/// </summary>
		private void InitializeComponent()
		{
			ZentevikLabel lblHoldTime;
			ZentevikLabel lblProlongTime;
			ZentevikLabel lblBackgroundLightLevel;
			ZentevikLabel lblGraceFading;

			chkLedIndicator = new ZentevikCheckBox();
			chkDaylightBasedControl = new ZentevikCheckBox();
			chkOccupancy = new ZentevikCheckBox();
			sliGraceFading = new ZentevikSlider();
			sliBackgroundLightLevel = new ZentevikSlider();
			sliProlongTime = new ZentevikSlider();
			sliHoldTime = new ZentevikSlider();
			chkProlongTimeInfinite = new ZentevikCheckBox();
			cboOccupancyMode = new ZentevikComboBox();
			sliEcoLevel = new ZentevikSlider();
			tableLayoutPanel = new TableLayoutPanel();
			lblHoldTime = new ZentevikLabel();
			lblProlongTime = new ZentevikLabel();
			lblBackgroundLightLevel = new ZentevikLabel();
			lblGraceFading = new ZentevikLabel();
			lblOccupancyMode = new ZentevikLabel();
			lblEcoLevel = new ZentevikLabel();
			SuspendLayout();
			//
			// tableLayoutPanel
			//
			tableLayoutPanel.BackColor = Color.Transparent;
			tableLayoutPanel.ColumnCount = 4;
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, ValueLookup.mvf(113)));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, ValueLookup.mvf(35)));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, ValueLookup.mvf(5)));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, ValueLookup.mvf(40)));
			tableLayoutPanel.Controls.Add(lblHoldTime, 0, 0);
			tableLayoutPanel.Controls.Add(chkLedIndicator, 0, 6);
			tableLayoutPanel.Controls.Add(lblProlongTime, 0, 1);
			tableLayoutPanel.Controls.Add(chkDaylightBasedControl, 0, 5);
			tableLayoutPanel.Controls.Add(lblBackgroundLightLevel, 0, 2);
			tableLayoutPanel.Controls.Add(chkOccupancy, 0, 4);
			tableLayoutPanel.Controls.Add(lblGraceFading, 0, 3);
			tableLayoutPanel.Controls.Add(sliGraceFading, 1, 3);
			tableLayoutPanel.Controls.Add(sliBackgroundLightLevel, 1, 2);
			tableLayoutPanel.Controls.Add(sliProlongTime, 1, 1);
			tableLayoutPanel.Controls.Add(sliHoldTime, 1, 0);
			tableLayoutPanel.Controls.Add(chkProlongTimeInfinite, 3, 1);
			tableLayoutPanel.Controls.Add(lblOccupancyMode, 0, 7);
			tableLayoutPanel.Controls.Add(lblEcoLevel, 0, 8);
			tableLayoutPanel.Controls.Add(cboOccupancyMode, 1, 7);
			tableLayoutPanel.Controls.Add(sliEcoLevel, 1, 8);
			tableLayoutPanel.Dock = DockStyle.Fill;
			tableLayoutPanel.Font = new Font(StringLookup.ltg(11081), ValueLookup.mvf(156));
			tableLayoutPanel.Location = new Point(0, 0);
			tableLayoutPanel.Name = StringLookup.ltg(10616);
			tableLayoutPanel.RowCount = 10;
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(6)));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(6)));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(6)));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, ValueLookup.mvf(16)));
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, ValueLookup.mvf(5)));
			tableLayoutPanel.Size = new Size(ValueLookup.ltj(524), ValueLookup.ltj(207));
			tableLayoutPanel.TabIndex = ValueLookup.ltj(73);
			//
			// lblHoldTime
			//
			lblHoldTime.Anchor = AnchorStyles.Left;
			lblHoldTime.AutoSize = true;
			lblHoldTime.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			lblHoldTime.Font = new Font(StringLookup.ltg(11081), ValueLookup.mvf(2));
			lblHoldTime.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
			lblHoldTime.Location = new Point(3, ValueLookup.ltj(87));
			lblHoldTime.Name = StringLookup.ltg(10715);
			lblHoldTime.Size = new Size(ValueLookup.ltj(246), ValueLookup.ltj(87));
			lblHoldTime.TabIndex = 2;
			lblHoldTime.Text = StringLookup.ltg(10703);
			lblHoldTime.TextAlign = ContentAlignment.MiddleLeft;
			//
			// chkLedIndicator
			//
			chkLedIndicator.Checked = false;
			chkLedIndicator.ChildTag = null;
			tableLayoutPanel.SetColumnSpan(chkLedIndicator, 2);
			chkLedIndicator.Font = new Font(StringLookup.ltg(11081), ValueLookup.mvf(2));
			chkLedIndicator.LabelText = StringLookup.ltg(10929);
			chkLedIndicator.Location = new Point(3, ValueLookup.ltj(416));
			chkLedIndicator.Name = StringLookup.ltg(10919);
			chkLedIndicator.ParentTag = null;
			chkLedIndicator.Size = new Size(ValueLookup.ltj(30), ValueLookup.ltj(69));
			chkLedIndicator.TabIndex = 2;
			chkLedIndicator.WidgetStatus = BorderStatus.Normal;
			chkLedIndicator.CheckChangedEvent += UserChanged;
			//
			// lblProlongTime
			//
			lblProlongTime.Anchor = AnchorStyles.Left;
			lblProlongTime.AutoSize = true;
			lblProlongTime.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			lblProlongTime.Font = new Font(StringLookup.ltg(11081), ValueLookup.mvf(2));
			lblProlongTime.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
			lblProlongTime.Location = new Point(3, ValueLookup.ltj(304));
			lblProlongTime.Name = StringLookup.ltg(10903);
			lblProlongTime.Size = new Size(ValueLookup.ltj(210), ValueLookup.ltj(87));
			lblProlongTime.TabIndex = 4;
			lblProlongTime.Text = StringLookup.ltg(10886);
			lblProlongTime.TextAlign = ContentAlignment.MiddleLeft;
			//
			// chkDaylightBasedControl
			//
			chkDaylightBasedControl.Checked = false;
			chkDaylightBasedControl.ChildTag = null;
			tableLayoutPanel.SetColumnSpan(chkDaylightBasedControl, 2);
			chkDaylightBasedControl.Font = new Font(StringLookup.ltg(11081), ValueLookup.mvf(2));
			chkDaylightBasedControl.LabelText = StringLookup.ltg(10660);
			chkDaylightBasedControl.Location = new Point(3, ValueLookup.ltj(458));
			chkDaylightBasedControl.Name = StringLookup.ltg(10643);
			chkDaylightBasedControl.ParentTag = null;
			chkDaylightBasedControl.Size = new Size(ValueLookup.ltj(30), ValueLookup.ltj(69));
			chkDaylightBasedControl.TabIndex = 1;
			chkDaylightBasedControl.WidgetStatus = BorderStatus.Normal;
			chkDaylightBasedControl.CheckChangedEvent += UserChanged;
			//
			// lblBackgroundLightLevel
			//
			lblBackgroundLightLevel.Anchor = AnchorStyles.Left;
			lblBackgroundLightLevel.AutoSize = true;
			lblBackgroundLightLevel.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			lblBackgroundLightLevel.Font = new Font(StringLookup.ltg(11081), ValueLookup.mvf(2));
			lblBackgroundLightLevel.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
			lblBackgroundLightLevel.Location = new Point(3, ValueLookup.ltj(371));
			lblBackgroundLightLevel.Name = StringLookup.ltg(10635);
			lblBackgroundLightLevel.Size = new Size(ValueLookup.ltj(161), ValueLookup.ltj(186));
			lblBackgroundLightLevel.TabIndex = 6;
			lblBackgroundLightLevel.Text = StringLookup.ltg(10948);
			lblBackgroundLightLevel.TextAlign = ContentAlignment.MiddleLeft;
			//
			// chkOccupancy
			//
			chkOccupancy.Checked = false;
			chkOccupancy.ChildTag = null;
			tableLayoutPanel.SetColumnSpan(chkOccupancy, 2);
			chkOccupancy.Font = new Font(StringLookup.ltg(11081), ValueLookup.mvf(2));
			chkOccupancy.LabelText = StringLookup.ltg(10812);
			chkOccupancy.Location = new Point(3, ValueLookup.ltj(326));
			chkOccupancy.Name = StringLookup.ltg(10790);
			chkOccupancy.ParentTag = null;
			chkOccupancy.Size = new Size(ValueLookup.ltj(30), ValueLookup.ltj(69));
			chkOccupancy.TabIndex = 0;
			chkOccupancy.WidgetStatus = BorderStatus.Normal;
			chkOccupancy.CheckChangedEvent += UserChanged;
			//
			// lblGraceFading
			//
			lblGraceFading.Anchor = AnchorStyles.Left;
			lblGraceFading.AutoSize = true;
			lblGraceFading.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			lblGraceFading.Font = new Font(StringLookup.ltg(11081), ValueLookup.mvf(2));
			lblGraceFading.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
			lblGraceFading.Location = new Point(3, ValueLookup.ltj(80));
			lblGraceFading.Name = StringLookup.ltg(10756);
			lblGraceFading.Size = new Size(ValueLookup.ltj(257), ValueLookup.ltj(87));
			lblGraceFading.TabIndex = 6;
			lblGraceFading.Text = StringLookup.ltg(10763);
			lblGraceFading.TextAlign = ContentAlignment.MiddleLeft;
			//
			// sliGraceFading
			//
			sliGraceFading.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			tableLayoutPanel.SetColumnSpan(sliGraceFading, 2);
			sliGraceFading.Dock = DockStyle.Fill;
			sliGraceFading.Location = new Point(ValueLookup.ltj(231), ValueLookup.ltj(84));
			sliGraceFading.Name = StringLookup.ltg(10987);
			sliGraceFading.Size = new Size(ValueLookup.ltj(225), ValueLookup.ltj(184));
			sliGraceFading.TabIndex = ValueLookup.ltj(27);
			sliGraceFading.Unit = StringLookup.ltg(10970);
			sliGraceFading.WidgetStatus = BorderStatus.Normal;
			sliGraceFading.ValueChangedEvent += UserChanged;
			//
			// sliBackgroundLightLevel
			//
			sliBackgroundLightLevel.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			tableLayoutPanel.SetColumnSpan(sliBackgroundLightLevel, 2);
			sliBackgroundLightLevel.Dock = DockStyle.Fill;
			sliBackgroundLightLevel.Location = new Point(ValueLookup.ltj(231), ValueLookup.ltj(196));
			sliBackgroundLightLevel.Name = StringLookup.ltg(10723);
			sliBackgroundLightLevel.Size = new Size(ValueLookup.ltj(225), ValueLookup.ltj(184));
			sliBackgroundLightLevel.TabIndex = ValueLookup.ltj(130);
			sliBackgroundLightLevel.Unit = StringLookup.ltg(10842);
			sliBackgroundLightLevel.WidgetStatus = BorderStatus.Normal;
			sliBackgroundLightLevel.ValueChangedEvent += UserChanged;
			//
			// sliProlongTime
			//
			sliProlongTime.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			tableLayoutPanel.SetColumnSpan(sliProlongTime, 2);
			sliProlongTime.Dock = DockStyle.Fill;
			sliProlongTime.Location = new Point(ValueLookup.ltj(231), ValueLookup.ltj(197));
			sliProlongTime.Name = StringLookup.ltg(11000);
			sliProlongTime.Size = new Size(ValueLookup.ltj(225), ValueLookup.ltj(184));
			sliProlongTime.TabIndex = ValueLookup.ltj(89);
			sliProlongTime.Unit = StringLookup.ltg(10991);
			sliProlongTime.WidgetStatus = BorderStatus.Normal;
			sliProlongTime.ValueChangedEvent += UserChanged;
			//
			// sliHoldTime
			//
			sliHoldTime.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			tableLayoutPanel.SetColumnSpan(sliHoldTime, 2);
			sliHoldTime.Dock = DockStyle.Fill;
			sliHoldTime.Location = new Point(ValueLookup.ltj(231), 3);
			sliHoldTime.Name = StringLookup.ltg(10516);
			sliHoldTime.Size = new Size(ValueLookup.ltj(225), ValueLookup.ltj(184));
			sliHoldTime.TabIndex = ValueLookup.ltj(98);
			sliHoldTime.Unit = StringLookup.ltg(10991);
			sliHoldTime.WidgetStatus = BorderStatus.Normal;
			sliHoldTime.ValueChangedEvent += UserChanged;
			//
			// chkProlongTimeInfinite
			//
			chkProlongTimeInfinite.Anchor = AnchorStyles.Left;
			chkProlongTimeInfinite.Checked = false;
			chkProlongTimeInfinite.ChildTag = null;
			chkProlongTimeInfinite.Font = new Font(StringLookup.ltg(11081), ValueLookup.mvf(2));
			chkProlongTimeInfinite.LabelText = StringLookup.ltg(10520);
			chkProlongTimeInfinite.Location = new Point(ValueLookup.ltj(525), ValueLookup.ltj(20));
			chkProlongTimeInfinite.Name = StringLookup.ltg(10497);
			chkProlongTimeInfinite.ParentTag = null;
			chkProlongTimeInfinite.Size = new Size(ValueLookup.ltj(157), ValueLookup.ltj(21));
			chkProlongTimeInfinite.TabIndex = ValueLookup.ltj(69);
			chkProlongTimeInfinite.WidgetStatus = BorderStatus.Normal;
			chkProlongTimeInfinite.CheckChangedEvent += ProlongTimeInfinite_CheckChanged;
			//
			// lblOccupancyMode
			//
			lblOccupancyMode.Anchor = AnchorStyles.Left;
			lblOccupancyMode.AutoSize = true;
			lblOccupancyMode.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			lblOccupancyMode.Font = new Font(StringLookup.ltg(11081), ValueLookup.mvf(2));
			lblOccupancyMode.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
			lblOccupancyMode.Location = new Point(3, ValueLookup.ltj(430));
			lblOccupancyMode.Name = StringLookup.ltg(10873);
			lblOccupancyMode.Size = new Size(ValueLookup.ltj(103), ValueLookup.ltj(87));
			lblOccupancyMode.TabIndex = ValueLookup.ltj(83);
			lblOccupancyMode.Text = StringLookup.ltg(10858);
			lblOccupancyMode.TextAlign = ContentAlignment.MiddleLeft;
			//
			// lblEcoLevel
			//
			lblEcoLevel.Anchor = AnchorStyles.Left;
			lblEcoLevel.AutoSize = true;
			lblEcoLevel.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			lblEcoLevel.Font = new Font(StringLookup.ltg(11081), ValueLookup.mvf(2));
			lblEcoLevel.ForeColor = Color.FromArgb(ValueLookup.ltj(28), ValueLookup.ltj(28), ValueLookup.ltj(28));
			lblEcoLevel.Location = new Point(3, ValueLookup.ltj(441));
			lblEcoLevel.Name = StringLookup.ltg(10546);
			lblEcoLevel.Size = new Size(ValueLookup.ltj(157), ValueLookup.ltj(87));
			lblEcoLevel.TabIndex = ValueLookup.ltj(24);
			lblEcoLevel.Text = StringLookup.ltg(10534);
			lblEcoLevel.TextAlign = ContentAlignment.MiddleLeft;
			//
			// cboOccupancyMode
			//
			cboOccupancyMode.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			cboOccupancyMode.BackColor = Color.White;
			cboOccupancyMode.DropDownStyle = ComboBoxStyle.DropDownList;
			cboOccupancyMode.Font = new Font(StringLookup.ltg(11081), ValueLookup.mvf(2));
			cboOccupancyMode.ForeColor = Color.FromArgb(ValueLookup.ltj(27), ValueLookup.ltj(27), ValueLookup.ltj(27));
			cboOccupancyMode.FormattingEnabled = true;
			cboOccupancyMode.Location = new Point(ValueLookup.ltj(169), ValueLookup.ltj(464));
			cboOccupancyMode.Margin = new Padding(ValueLookup.ltj(17), 3, 3, 3);
			cboOccupancyMode.Name = StringLookup.ltg(10795);
			cboOccupancyMode.Size = new Size(ValueLookup.ltj(526), ValueLookup.ltj(76));
			cboOccupancyMode.TabIndex = ValueLookup.ltj(185);
			cboOccupancyMode.WidgetStatus = BorderStatus.Normal;
			cboOccupancyMode.SelectedIndexChanged += UserChanged;
			//
			// sliEcoLevel
			//
			sliEcoLevel.BackColor = Color.FromArgb(ValueLookup.ltj(33), ValueLookup.ltj(33), ValueLookup.ltj(33));
			tableLayoutPanel.SetColumnSpan(sliEcoLevel, 2);
			sliEcoLevel.Dock = DockStyle.Fill;
			sliEcoLevel.Location = new Point(ValueLookup.ltj(231), ValueLookup.ltj(435));
			sliEcoLevel.Name = StringLookup.ltg(10996);
			sliEcoLevel.Size = new Size(ValueLookup.ltj(225), ValueLookup.ltj(184));
			sliEcoLevel.TabIndex = ValueLookup.ltj(4);
			sliEcoLevel.Unit = StringLookup.ltg(10842);
			sliEcoLevel.WidgetStatus = BorderStatus.Normal;
			sliEcoLevel.ValueChangedEvent += UserChanged;
			//
			// ZentevikOccupancyDaylightControl
			//
			AutoScaleDimensions = new SizeF(ValueLookup.mvf(8), ValueLookup.mvf(9));
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.White;
			Controls.Add(tableLayoutPanel);
			Name = StringLookup.ltg(10820);
			Size = new Size(ValueLookup.ltj(524), ValueLookup.ltj(207));
			ResumeLayout(false);
		}
	}
}
