/*
 * Keeps the DALI configuration editors consistent and reports user edits to listeners. The numeric
 * handlers keep operating mode and short address within their allowed ranges, and the checkbox
 * handlers tie each preset checkbox to its slider. Edits then go through the Set* and Raise*
 * methods defined elsewhere in the class. UpdateToolTip rebuilds the unit caption of each level
 * slider from the stored level fields.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Languages;
using LordeMex.Properties;
using Utility;

namespace LordeMex.Features
{
    /// <summary>
    /// Represents a control designed to configure DALI-1 and DALI-2 device controllers.
    /// </summary>
    public partial class ZentevikDali102DCControl : UserControl
    {
        /// <summary>
        /// Skips the gap between 0 and 128. Stepping up from 0 lands on 1, which jumps to 128.
        /// Stepping down from 128 lands on 127, which drops to 0. Any other typed value from 1 to
        /// 127 becomes 0. 128 passes the last check unchanged, so the first rule sticks.
        /// </summary>
        private void nudOperatingMode2_ValueChanged(object sender, EventArgs e)
        {
            if (nudOperatingMode2.Value == 1)
            {
                nudOperatingMode2.Value = 128;
            }
            if (nudOperatingMode2.Value == 127)
            {
                nudOperatingMode2.Value = Decimal.Zero;
            }
            if (nudOperatingMode2.Value > Decimal.Zero && nudOperatingMode2.Value < 128)
            {
                nudOperatingMode2.Value = Decimal.Zero;
            }
            SetOperatingMode();
        }

        /// <summary>
        /// Allows only 0 to 63 or 255. Stepping up from 63 gives 64, which jumps to 255. Stepping
        /// down from 255 gives 254, which returns to 63. Any other value from 65 to 253 is clamped
        /// to 63.
        /// </summary>
        private void nudShortAddress_ValueChanged(object sender, EventArgs e)
        {
            if (nudShortAddress.Value == 64)
            {
                nudShortAddress.Value = 255;
            }
            if (nudShortAddress.Value == 254)
            {
                nudShortAddress.Value = 63;
            }
            // Also catches the values the two checks above leave alone. Their results, 255 and 63,
            // fall outside this range, so they are not changed again.
            if (nudShortAddress.Value > 63 && nudShortAddress.Value < 255)
            {
                nudShortAddress.Value = 63;
            }
            SetShortAddress();
        }

        /// <summary>
        /// Applies the same 0 to 63 or 255 rule as nudShortAddress, but for the second short
        /// address box.
        /// </summary>
        private void nudShortAddress2_ValueChanged(object sender, EventArgs e)
        {
            if (nudShortAddress2.Value == 64)
            {
                nudShortAddress2.Value = 255;
            }
            if (nudShortAddress2.Value == 254)
            {
                nudShortAddress2.Value = 63;
            }
            if (nudShortAddress2.Value > 63 && nudShortAddress2.Value < 255)
            {
                nudShortAddress2.Value = 63;
            }
            SetShortAddress2();
        }

        /// <summary>
        /// Reports which operating mode box changed, by its control name. Senders that are not
        /// ZentevikNumericUpDown are ignored.
        /// </summary>
        private void OperatingModeValueChanged(object sender, EventArgs e)
        {
            ZentevikNumericUpDown _numUpDwn = sender as ZentevikNumericUpDown;

            #region Implementation

            if (_numUpDwn != null)
            {
                RaiseOperatingModeValueChanged(new PropertyEventArgs(_numUpDwn.Name));
            }
            #endregion
        }

        /// <summary>
        /// Reports which short address box changed, by its control name. Other sender types are
        /// ignored.
        /// </summary>
        private void ShortAddressValueChanged(object sender, EventArgs e)
        {
            ZentevikNumericUpDown _numUpDwn = sender as ZentevikNumericUpDown;

            #region Implementation

            if (_numUpDwn != null)
            {
                RaiseShortAddressValueChanged(new PropertyEventArgs(_numUpDwn.Name));
            }
            #endregion
        }

        private void PowerOnLevelPresetToggled(object sender, EventArgs e)
        {
            ZentevikCheckBox _chkBox = sender as ZentevikCheckBox;

            #region Implementation

            if (_chkBox != null)
            {
                RaisePowerOnLevelPresetToggledEvent(new PropertyEventArgs(_chkBox.Name));
            }
            #endregion
        }

        /// <summary>
        /// Forwards the toggled checkbox's name through the same raise method that
        /// chkSystemFailureLevel2_CheckedChanged calls with no arguments.
        /// </summary>
        private void SystemFailureLevelPresetToggled(object sender, EventArgs e)
        {
            ZentevikCheckBox _chkBox = sender as ZentevikCheckBox;

            #region Implementation

            if (_chkBox != null)
            {
                RaiseSystemFailureLevel2PresetToggledEvent(new PropertyEventArgs(_chkBox.Name));
            }
            #endregion
        }

        /// <summary>
        /// A checked box locks the slider at SystemFailureLevelMax. Unchecking enables the slider
        /// and moves it one step below the maximum. The slider value is set before the event is
        /// raised, so listeners see the new value.
        /// </summary>
        private void chkSystemFailureLevel_CheckedChanged(object sender, EventArgs e)
        {
            slSystemFailureLevel.Enabled = chkSystemFailureLevel.Checked == false;

            if (chkSystemFailureLevel.Checked)
            {
                slSystemFailureLevel.Value = SystemFailureLevelMax;
            }
            else
            {
                slSystemFailureLevel.Value = SystemFailureLevelMax - 1;
            }
            RaiseSystemFailureLevelPresetToggledEvent();
        }

        /// <summary>
        /// Behaves like chkSystemFailureLevel_CheckedChanged, for the second system failure slider.
        /// </summary>
        private void chkSystemFailureLevel2_CheckedChanged(object sender, EventArgs e)
        {
            slSystemFailureLevel2.Enabled = chkSystemFailureLevel2.Checked == false;

            if (chkSystemFailureLevel2.Checked)
            {
                slSystemFailureLevel2.Value = SystemFailureLevelMax;
            }
            else
            {
                slSystemFailureLevel2.Value = SystemFailureLevelMax - 1;
            }
            RaiseSystemFailureLevel2PresetToggledEvent();
        }

        /// <summary>
        /// A checked box disables the power-on slider and pins it at PowerOnLevelMax. Unchecking
        /// enables it again at PowerOnLevelMax - 1.
        /// </summary>
        private void chkPowerOnLevel_CheckedChanged(object sender, EventArgs e)
        {
            slPowerOnLevel.Enabled = chkPowerOnLevel.Checked == false;

            if (chkPowerOnLevel.Checked)
            {
                slPowerOnLevel.Value = PowerOnLevelMax;
            }
            else
            {
                slPowerOnLevel.Value = PowerOnLevelMax - 1;
            }

            RaisePowerOnLevelPresetToggledEvent();
        }

        /// <summary>
        /// Behaves like chkPowerOnLevel_CheckedChanged, for the second power-on slider.
        /// </summary>
        private void chkPowerOnLevel2_CheckedChanged(object sender, EventArgs e)
        {
            slPowerOnSlider2.Enabled = chkPowerOnLevel2.Checked == false;

            if (chkPowerOnLevel2.Checked)
            {
                slPowerOnSlider2.Value = PowerOnLevelMax;
            }
            else
            {
                slPowerOnSlider2.Value = PowerOnLevelMax - 1;
            }

            RaisePowerOnLevel2PresetToggledEvent();
        }

        /// <summary>
        /// If the text box was cleared, the current Value is written back as text using invariant
        /// culture. Validation is never cancelled. The hard cast throws if the sender is not a
        /// ZentevikNumericUpDown.
        /// </summary>
        private void nud_Validating(object sender, CancelEventArgs e)
        {
            ZentevikNumericUpDown _numUpDwn = (ZentevikNumericUpDown)sender;

            if (string.IsNullOrEmpty(_numUpDwn.Text))
            {
                _numUpDwn.Text = _numUpDwn.Value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Each caption shows two percentages computed from the stored arc power fields: the light
        /// level and the linear percentage.
        /// </summary>
        private void UpdateToolTip()
        {
            // A slider value of 255 shows Strings.Off. The test reads the slider's Value, but the
            // numbers shown come from the backing field.
            slSystemFailureLevel.Unit = slSystemFailureLevel.Value != 255
                ? " (" + Dali.ArcPowerToLightLevel(_systemFailureLevel) + "% - " + Dali.ArcPowerToLinearPercentage(_systemFailureLevel) + "%)" : Strings.Off;

            slSystemFailureLevel2.Unit = slSystemFailureLevel2.Value != 255
                ? " (" + Dali.ArcPowerToLightLevel(_systemFailureLevel2) + "% - " + Dali.ArcPowerToLinearPercentage(_systemFailureLevel2) + "%)" : Strings.Off;

            slPowerOnLevel.Unit = slPowerOnLevel.Value != 255
                ? " (" + Dali.ArcPowerToLightLevel(_powerOnLevel) + "% - " + Dali.ArcPowerToLinearPercentage(_powerOnLevel) + "%)" : Strings.Off;

            slPowerOnSlider2.Unit = slPowerOnSlider2.Value != 255
                ? " (" + Dali.ArcPowerToLightLevel(_powerOnLevel2) + "% - " + Dali.ArcPowerToLinearPercentage(_powerOnLevel2) + "%)" : Strings.Off;

            // Minimum and maximum sliders have no Off case, so they always show both percentages.
            slMinLevel2.Unit = " (" + Dali.ArcPowerToLightLevel(_minLevel2) + "% - " + Dali.ArcPowerToLinearPercentage(_minLevel2) + "%)";

            slMinLevel.Unit = " (" + Dali.ArcPowerToLightLevel(_minLevel) + "% - " + Dali.ArcPowerToLinearPercentage(_minLevel) + "%)";

            slMaxLevel2.Unit = " (" + Dali.ArcPowerToLightLevel(_maxLevel2) + "% - " + Dali.ArcPowerToLinearPercentage(_maxLevel2) + "%)";

            slMaxLevel.Unit = " (" + Dali.ArcPowerToLightLevel(_maxLevel) + "% - " + Dali.ArcPowerToLinearPercentage(_maxLevel) + "%)";
        }
    }
}
