#pragma warning disable 1591

namespace LordeMex.Features
{
	public partial class ZentevikFttOsDh : global::System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Pushes a bool straight onto the occupancy check box; these setters hold no logic of
		/// their own, so any checks belong to the caller.
		/// </summary>
		private void @__SetOccupancyStatusValue(bool value)
		{
			chkOccupancy.Checked = value;
		}

		/// <summary>
		/// Border status and status message are set separately, so a caller that clears one must
		/// clear the other too.
		/// </summary>
		private void @__SetOccupancyStatusWidgetStatus(global::LordeMex.BorderStatus value)
		{
			chkOccupancy.WidgetStatus = value;
		}

		private void @__SetOccupancyStatusStatusMessage(string value)
		{
			_occupancyStatusDecorator.StatusMessage = value;
		}
		private void @__SetDaylightBasedControlValue(bool value)
		{
			chkDaylightBasedControl.Checked = value;
		}

		private void @__SetDaylightBasedControlWidgetStatus(global::LordeMex.BorderStatus value)
		{
			chkDaylightBasedControl.WidgetStatus = value;
		}

		private void @__SetDaylightBasedControlStatusMessage(string value)
		{
			_daylightBasedControlStatusDecorator.StatusMessage = value;
		}
		private void @__SetLedIndicatorValue(bool value)
		{
			chkLedIndicator.Checked = value;
		}

		private void @__SetLedIndicatorWidgetStatus(global::LordeMex.BorderStatus value)
		{
			chkLedIndicator.WidgetStatus = value;
		}

		private void @__SetLedIndicatorStatusMessage(string value)
		{
			_ledIndicatorStatusDecorator.StatusMessage = value;
		}
		/// <summary>
		/// The raw byte is handed to a helper rather than set directly, since the drop-down shows a
		/// named entry, not the number.
		/// </summary>
		private void @__SetOccupancyModeValue(byte value)
		{
			SetValue(value);
		}

		private void @__SetOccupancyModeWidgetStatus(global::LordeMex.BorderStatus value)
		{
			cboOccupancyMode.WidgetStatus = value;
		}

		private void @__SetOccupancyModeStatusMessage(string value)
		{
			_occupancyModeStatusDecorator.StatusMessage = value;
		}
		/// <summary>
		/// The field task level takes an int, while the eco-on level takes a byte, so callers must
		/// keep eco-on values within 0 to 255.
		/// </summary>
		private void @__SetFieldTaskLevelValue(int value)
		{
			slrFieldTaskLevel.Value = value;
		}

		private void @__SetFieldTaskLevelWidgetStatus(global::LordeMex.BorderStatus value)
		{
			slrFieldTaskLevel.WidgetStatus = value;
		}

		private void @__SetFieldTaskLevelStatusMessage(string value)
		{
			_fieldTaskLevelDecorator.StatusMessage = value;
		}
		/// <summary>
		/// Minimum and maximum are plain property sets; when the range moves, the order of calls
		/// decides whether the current value briefly lies outside it.
		/// </summary>
		private void @__SetFieldTaskLevelMinimum(int value)
		{
			slrFieldTaskLevel.Minimum = value;
		}

		private void @__SetFieldTaskLevelMaximum(int value)
		{
			slrFieldTaskLevel.Maximum = value;
		}

		/// <summary>
		/// The inner limit narrows the usable part of the slider inside its outer minimum and
		/// maximum.
		/// </summary>
		private void @__SetFieldTaskLevelInnerMinValue(int value)
		{
			slrFieldTaskLevel.InnerMinValue = value;
		}
		private void @__SetEcoOnLevelValue(byte value)
		{
			slrEcoOnLevel.Value = value;
		}

		private void @__SetEcoOnLevelWidgetStatus(global::LordeMex.BorderStatus value)
		{
			slrEcoOnLevel.WidgetStatus = value;
		}

		private void @__SetEcoOnLevelMinimum(int value)
		{
			slrEcoOnLevel.Minimum = value;
		}

		private void @__SetEcoOnLevelMaximum(int value)
		{
			slrEcoOnLevel.Maximum = value;
		}

		private void @__SetEcoOnLevelInnerMinValue(int value)
		{
			slrEcoOnLevel.InnerMinValue = value;
		}

		private void @__SetEcoOnLevelInnerMaxValue(int value)
		{
			slrEcoOnLevel.InnerMaxValue = value;
		}

		private void @__SetEcoOnLevelStatusMessage(string value)
		{
			_ecoOnLevelStatusDecorator.StatusMessage = value;
		}
		private void @__SetBackgroundLightLevelValue(int value)
		{
			slrBackgroundLightLevel.Value = value;
		}

		private void @__SetBackgroundLightLevelMinimum(int value)
		{
			slrBackgroundLightLevel.Minimum = value;
		}

		private void @__SetBackgroundLightLevelMaximum(int value)
		{
			slrBackgroundLightLevel.Maximum = value;
		}

		private void @__SetBackgroundLightLevelInnerMaxValue(int value)
		{
			slrBackgroundLightLevel.InnerMaxValue = value;
		}

		private void @__SetBackgroundLightLevelWidgetStatus(global::LordeMex.BorderStatus value)
		{
			slrBackgroundLightLevel.WidgetStatus = value;
		}

		private void @__SetBackgroundLightLevelStatusMessage(string value)
		{
			_backgroundLightLevelStatusDecorator.StatusMessage = value;
		}
		/// <summary>
		/// The factor scales the hold-time slider's shown value; set it before the value so the
		/// first display uses the right scale.
		/// </summary>
		private void @__SetHoldTimeMultiplyFactorDecimal(double value)
		{
			slrHoldTime.MultiplyFactorDecimal = value;
		}

		private void @__SetHoldTimeValue(int value)
		{
			slrHoldTime.Value = value;
		}

		private void @__SetHoldTimeMinimum(int value)
		{
			slrHoldTime.Minimum = value;
		}

		private void @__SetHoldTimeMaximum(int value)
		{
			slrHoldTime.Maximum = value;
		}

		private void @__SetHoldTimeWidgetStatus(global::LordeMex.BorderStatus value)
		{
			slrHoldTime.WidgetStatus = value;
		}

		private void @__SetHoldTimeStatusMessage(string value)
		{
			_holdTimeStatusDecorator.StatusMessage = value;
		}
		private void @__SetProlongTimeValue(int value)
		{
			slrProlongTime.Value = value;
		}

		private void @__SetProlongTimeMinimum(int value)
		{
			slrProlongTime.Minimum = value;
		}

		private void @__SetProlongTimeMaximum(int value)
		{
			slrProlongTime.Maximum = value;
		}

		private void @__SetProlongTimeWidgetStatus(global::LordeMex.BorderStatus value)
		{
			slrProlongTime.WidgetStatus = value;
		}

		private void @__SetProlongTimeStatusMessage(string value)
		{
			_prolongTimeStatusDecorator.StatusMessage = value;
		}
		private void @__SetGraceFadingValue(int value)
		{
			slrGraceFading.Value = value;
		}

		private void @__SetGraceFadingMinimum(int value)
		{
			slrGraceFading.Minimum = value;
		}

		private void @__SetGraceFadingMaximum(int value)
		{
			slrGraceFading.Maximum = value;
		}

		private void @__SetGraceFadingWidgetStatus(global::LordeMex.BorderStatus value)
		{
			slrGraceFading.WidgetStatus = value;
		}

		private void @__SetGraceFadingStatusMessage(string value)
		{
			_graceFadingStatusDecorator.StatusMessage = value;
		}
		/// <summary>
		/// Ticking "infinite" disables the prolong slider, so its value is kept but cannot be
		/// edited while infinite is on.
		/// </summary>
		private void @__SetProlongTimeInfinite(bool isChecked)
		{
			chkProlongTimeInfinite.Checked = isChecked;
			slrProlongTime.Enabled = !isChecked;
		}
	}
}
#pragma warning restore 1591
