/*
 * Forwards values into this control's widgets. Each setting has a small group of setters that
 * write a checkbox's Checked, a slider's Value or range bounds, a widget's WidgetStatus border, or
 * a status decorator's StatusMessage. Every setter is a single assignment except two:
 * SetOccupancyModeValue hands its byte to SetValue, and SetProlongTimeInfinite ties the infinite
 * checkbox to whether the prolong-time slider is enabled. The methods keep no state of their own
 * and need no call order among themselves. Whatever they are given goes to the widget unchecked.
 */
#pragma warning disable 1591

namespace LordeMex.Features
{
	public partial class ZentevikFttOsDh : global::System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Occupancy setters: the value and the border status both go to the checkbox, while the
		/// message goes to a separate decorator rather than to the checkbox.
		/// </summary>
		private void SetOccupancyStatusValue(bool value)
		{
			chkOccupancy.Checked = value;
		}

		private void SetOccupancyStatusWidgetStatus(global::LordeMex.BorderStatus value)
		{
			chkOccupancy.WidgetStatus = value;
		}

		private void SetOccupancyStatusStatusMessage(string value)
		{
			_occupancyStatusDecorator.StatusMessage = value;
		}
		/// <summary>
		/// Daylight-based control follows the same three-setter pattern, with the checkbox for
		/// value and border and a decorator for the message.
		/// </summary>
		private void SetDaylightBasedControlValue(bool value)
		{
			chkDaylightBasedControl.Checked = value;
		}

		private void SetDaylightBasedControlWidgetStatus(global::LordeMex.BorderStatus value)
		{
			chkDaylightBasedControl.WidgetStatus = value;
		}

		private void SetDaylightBasedControlStatusMessage(string value)
		{
			_daylightBasedControlStatusDecorator.StatusMessage = value;
		}
		/// <summary>
		/// The LED indicator setters use the same checkbox-and-decorator split.
		/// </summary>
		private void SetLedIndicatorValue(bool value)
		{
			chkLedIndicator.Checked = value;
		}

		private void SetLedIndicatorWidgetStatus(global::LordeMex.BorderStatus value)
		{
			chkLedIndicator.WidgetStatus = value;
		}

		private void SetLedIndicatorStatusMessage(string value)
		{
			_ledIndicatorStatusDecorator.StatusMessage = value;
		}
		/// <summary>
		/// Unlike the other value setters, this one does not write to cboOccupancyMode. The byte
		/// goes through SetValue, while the status and message setters below still target the combo
		/// box and its decorator.
		/// </summary>
		private void SetOccupancyModeValue(byte value)
		{
			SetValue(value);
		}

		private void SetOccupancyModeWidgetStatus(global::LordeMex.BorderStatus value)
		{
			cboOccupancyMode.WidgetStatus = value;
		}

		private void SetOccupancyModeStatusMessage(string value)
		{
			_occupancyModeStatusDecorator.StatusMessage = value;
		}
		/// <summary>
		/// Besides value, status and message, this slider receives Minimum, Maximum and an
		/// InnerMinValue. Each is written straight through without checks here, so keeping them
		/// consistent is left to the slider.
		/// </summary>
		private void SetFieldTaskLevelValue(int value)
		{
			slrFieldTaskLevel.Value = value;
		}

		private void SetFieldTaskLevelWidgetStatus(global::LordeMex.BorderStatus value)
		{
			slrFieldTaskLevel.WidgetStatus = value;
		}

		private void SetFieldTaskLevelStatusMessage(string value)
		{
			_fieldTaskLevelDecorator.StatusMessage = value;
		}
		private void SetFieldTaskLevelMinimum(int value)
		{
			slrFieldTaskLevel.Minimum = value;
		}

		private void SetFieldTaskLevelMaximum(int value)
		{
			slrFieldTaskLevel.Maximum = value;
		}

		private void SetFieldTaskLevelInnerMinValue(int value)
		{
			slrFieldTaskLevel.InnerMinValue = value;
		}
		/// <summary>
		/// Eco-on level has setters for both InnerMinValue and InnerMaxValue. Background light
		/// level has only InnerMaxValue, and field task level only InnerMinValue.
		/// </summary>
		private void SetEcoOnLevelValue(byte value)
		{
			slrEcoOnLevel.Value = value;
		}

		private void SetEcoOnLevelWidgetStatus(global::LordeMex.BorderStatus value)
		{
			slrEcoOnLevel.WidgetStatus = value;
		}

		private void SetEcoOnLevelMinimum(int value)
		{
			slrEcoOnLevel.Minimum = value;
		}

		private void SetEcoOnLevelMaximum(int value)
		{
			slrEcoOnLevel.Maximum = value;
		}

		private void SetEcoOnLevelInnerMinValue(int value)
		{
			slrEcoOnLevel.InnerMinValue = value;
		}

		private void SetEcoOnLevelInnerMaxValue(int value)
		{
			slrEcoOnLevel.InnerMaxValue = value;
		}

		private void SetEcoOnLevelStatusMessage(string value)
		{
			_ecoOnLevelStatusDecorator.StatusMessage = value;
		}
		private void SetBackgroundLightLevelValue(int value)
		{
			slrBackgroundLightLevel.Value = value;
		}

		private void SetBackgroundLightLevelMinimum(int value)
		{
			slrBackgroundLightLevel.Minimum = value;
		}

		private void SetBackgroundLightLevelMaximum(int value)
		{
			slrBackgroundLightLevel.Maximum = value;
		}

		private void SetBackgroundLightLevelInnerMaxValue(int value)
		{
			slrBackgroundLightLevel.InnerMaxValue = value;
		}

		private void SetBackgroundLightLevelWidgetStatus(global::LordeMex.BorderStatus value)
		{
			slrBackgroundLightLevel.WidgetStatus = value;
		}

		private void SetBackgroundLightLevelStatusMessage(string value)
		{
			_backgroundLightLevelStatusDecorator.StatusMessage = value;
		}
		/// <summary>
		/// The hold-time slider also takes a MultiplyFactorDecimal, passed on as a double without
		/// change.
		/// </summary>
		private void SetHoldTimeMultiplyFactorDecimal(double value)
		{
			slrHoldTime.MultiplyFactorDecimal = value;
		}

		private void SetHoldTimeValue(int value)
		{
			slrHoldTime.Value = value;
		}

		private void SetHoldTimeMinimum(int value)
		{
			slrHoldTime.Minimum = value;
		}

		private void SetHoldTimeMaximum(int value)
		{
			slrHoldTime.Maximum = value;
		}

		private void SetHoldTimeWidgetStatus(global::LordeMex.BorderStatus value)
		{
			slrHoldTime.WidgetStatus = value;
		}

		private void SetHoldTimeStatusMessage(string value)
		{
			_holdTimeStatusDecorator.StatusMessage = value;
		}
		/// <summary>
		/// Prolong time and grace fading each have value, range, status and message setters but no
		/// inner limits.
		/// </summary>
		private void SetProlongTimeValue(int value)
		{
			slrProlongTime.Value = value;
		}

		private void SetProlongTimeMinimum(int value)
		{
			slrProlongTime.Minimum = value;
		}

		private void SetProlongTimeMaximum(int value)
		{
			slrProlongTime.Maximum = value;
		}

		private void SetProlongTimeWidgetStatus(global::LordeMex.BorderStatus value)
		{
			slrProlongTime.WidgetStatus = value;
		}

		private void SetProlongTimeStatusMessage(string value)
		{
			_prolongTimeStatusDecorator.StatusMessage = value;
		}
		private void SetGraceFadingValue(int value)
		{
			slrGraceFading.Value = value;
		}

		private void SetGraceFadingMinimum(int value)
		{
			slrGraceFading.Minimum = value;
		}

		private void SetGraceFadingMaximum(int value)
		{
			slrGraceFading.Maximum = value;
		}

		private void SetGraceFadingWidgetStatus(global::LordeMex.BorderStatus value)
		{
			slrGraceFading.WidgetStatus = value;
		}

		private void SetGraceFadingStatusMessage(string value)
		{
			_graceFadingStatusDecorator.StatusMessage = value;
		}
		/// <summary>
		/// Checking infinite prolong time disables the prolong-time slider, and unchecking enables
		/// it again, so the two widgets agree after each call. The slider's value is left
		/// untouched: a prolong time of 30 stays 30 while the slider is disabled.
		/// </summary>
		private void SetProlongTimeInfinite(bool isChecked)
		{
			chkProlongTimeInfinite.Checked = isChecked;
			slrProlongTime.Enabled = !isChecked;
		}
	}
}
#pragma warning restore 1591
