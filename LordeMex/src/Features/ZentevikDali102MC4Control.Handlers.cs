/*
 * Connects four numbered sets of input controls to the rest of the class. Changed handlers refresh
 * enabled state and then run the matching Update method, and Committed handlers forward to the
 * matching Apply method. Value and checked handlers wrap the sending control's Name in a
 * PropertyEventArgs and pass it through guard methods that raise nothing while _holdEvents is set.
 * Checkbox handlers set a slider to its maximum or one below it. The operating-mode and
 * short-address ValueChanged handlers move certain values to ConstantTable-defined replacements
 * before notifying further.
 */
using System;
using System.Globalization;
using FeatureGenerics;
using LordeMex.Properties;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MC4Control
    {
        #region Handling Events

        /// <summary>
        /// Raises the third scene-change delegate only when _holdEvents is false. The null test
        /// skips the call when nothing is subscribed. Every guard method in this region follows
        /// this pattern for its own delegate.
        /// </summary>
        private void OnNumericValueChanged3(PropertyEventArgs e)
        {
            if (!_holdEvents)
            {
                if (_changedScenes3 != null)
                {
                    _changedScenes3(this, e);
                }
            }
        }

        /// <summary>
        /// Same guard as the third variant, for the fourth scene-change delegate.
        /// </summary>
        private void OnNumericValueChanged4(PropertyEventArgs e)
        {
            if (!_holdEvents)
            {
                if (_changedScenes4 != null)
                {
                    _changedScenes4(this, e);
                }
            }
        }

        /// <summary>
        /// Unlike the numbered variants, this one invokes the ChangedGearGroups member directly
        /// rather than a private field. The _holdEvents guard is the same.
        /// </summary>
        private void OnCheckedChanged(PropertyEventArgs e)
        {
            if (!_holdEvents)
            {
                if (ChangedGearGroups != null)
                {
                    ChangedGearGroups(this, e);
                }
            }
        }

        /// <summary>
        /// The numbered checked-change guards each raise their own _changedGearGroups field, so the
        /// number chosen by the calling handler decides which subscribers hear about the change.
        /// </summary>
        private void OnCheckedChanged2(PropertyEventArgs e)
        {
            if (!_holdEvents)
            {
                if (_changedGearGroups2 != null)
                {
                    _changedGearGroups2(this, e);
                }
            }
        }

        private void OnCheckedChanged3(PropertyEventArgs e)
        {
            if (!_holdEvents)
            {
                if (_changedGearGroups3 != null)
                {
                    _changedGearGroups3(this, e);
                }
            }
        }

        private void OnCheckedChanged4(PropertyEventArgs e)
        {
            if (!_holdEvents)
            {
                if (_changedGearGroups4 != null)
                {
                    _changedGearGroups4(this, e);
                }
            }
        }

        #endregion

        /// <summary>
        /// Each Changed handler here first calls ChangeControlsEnabledState and then its numbered
        /// Update method. This means enabled states are recomputed before the setting is updated.
        /// </summary>
        private void PowerOnLevelChanged(object sender, EventArgs e)
        {
            ChangeControlsEnabledState();
            UpdatePowerOnLevel();
        }

        private void PowerOnLevelChanged2(object sender, EventArgs e)
        {
            ChangeControlsEnabledState();
            UpdatePowerOnLevel2();
        }

        private void PowerOnLevelChanged3(object sender, EventArgs e)
        {
            ChangeControlsEnabledState();
            UpdatePowerOnLevel3();
        }

        private void PowerOnLevelChanged4(object sender, EventArgs e)
        {
            ChangeControlsEnabledState();
            UpdatePowerOnLevel4();
        }

        /// <summary>
        /// System-failure-level changes keep the same refresh-then-update order as power-on level.
        /// </summary>
        private void SystemFailureLevelChanged(object sender, EventArgs e)
        {
            ChangeControlsEnabledState();
            UpdateSystemFailureLevel();
        }

        private void SystemFailureLevelChanged2(object sender, EventArgs e)
        {
            ChangeControlsEnabledState();
            UpdateSystemFailureLevel2();
        }

        private void SystemFailureLevelChanged3(object sender, EventArgs e)
        {
            ChangeControlsEnabledState();
            UpdateSystemFailureLevel3();
        }

        private void SystemFailureLevelChanged4(object sender, EventArgs e)
        {
            ChangeControlsEnabledState();
            UpdateSystemFailureLevel4();
        }

        /// <summary>
        /// Operating-mode changes also refresh enabled state before updating.
        /// </summary>
        private void OperatingModeChanged(object sender, EventArgs e)
        {
            ChangeControlsEnabledState();
            UpdateOperatingMode();
        }

        private void OperatingModeChanged2(object sender, EventArgs e)
        {
            ChangeControlsEnabledState();
            UpdateOperatingMode2();
        }

        private void OperatingModeChanged3(object sender, EventArgs e)
        {
            ChangeControlsEnabledState();
            UpdateOperatingMode3();
        }

        private void OperatingModeChanged4(object sender, EventArgs e)
        {
            ChangeControlsEnabledState();
            UpdateOperatingMode4();
        }

        /// <summary>
        /// Short-address changes follow the same order, using the numbered UpdateShortAddress
        /// methods.
        /// </summary>
        private void ShortAddressChanged(object sender, EventArgs e)
        {
            ChangeControlsEnabledState();
            UpdateShortAddress();
        }

        private void ShortAddressChanged2(object sender, EventArgs e)
        {
            ChangeControlsEnabledState();
            UpdateShortAddress2();
        }

        private void ShortAddressChanged3(object sender, EventArgs e)
        {
            ChangeControlsEnabledState();
            UpdateShortAddress3();
        }

        private void ShortAddressChanged4(object sender, EventArgs e)
        {
            ChangeControlsEnabledState();
            UpdateShortAddress4();
        }

        /// <summary>
        /// Commit handlers skip the enabled-state refresh and only forward to the Apply method with
        /// the same number. Update therefore runs on every change, while Apply runs only when a
        /// commit event fires.
        /// </summary>
        private void PowerOnLevelCommitted(object sender, EventArgs e)
        {
            ApplyPowerOnLevel();
        }

        private void PowerOnLevelCommitted2(object sender, EventArgs e)
        {
            ApplyPowerOnLevel2();
        }

        private void PowerOnLevelCommitted3(object sender, EventArgs e)
        {
            ApplyPowerOnLevel3();
        }

        private void PowerOnLevelCommitted4(object sender, EventArgs e)
        {
            ApplyPowerOnLevel4();
        }

        /// <summary>
        /// Operating-mode commits go to the ApplyOperatingMode method with the matching number.
        /// </summary>
        private void OperatingModeCommitted(object sender, EventArgs e)
        {
            ApplyOperatingMode();
        }

        private void OperatingModeCommitted2(object sender, EventArgs e)
        {
            ApplyOperatingMode2();
        }

        private void OperatingModeCommitted3(object sender, EventArgs e)
        {
            ApplyOperatingMode3();
        }

        private void OperatingModeCommitted4(object sender, EventArgs e)
        {
            ApplyOperatingMode4();
        }

        /// <summary>
        /// System-failure-level commits follow the same one-call forwarding.
        /// </summary>
        private void SystemFailureLevelCommitted(object sender, EventArgs e)
        {
            ApplySystemFailureLevel();
        }

        private void SystemFailureLevelCommitted2(object sender, EventArgs e)
        {
            ApplySystemFailureLevel2();
        }

        private void SystemFailureLevelCommitted3(object sender, EventArgs e)
        {
            ApplySystemFailureLevel3();
        }

        private void SystemFailureLevelCommitted4(object sender, EventArgs e)
        {
            ApplySystemFailureLevel4();
        }

        /// <summary>
        /// Short-address commits forward to the numbered ApplyShortAddress methods.
        /// </summary>
        private void ShortAddressCommitted(object sender, EventArgs e)
        {
            ApplyShortAddress();
        }

        private void ShortAddressCommitted2(object sender, EventArgs e)
        {
            ApplyShortAddress2();
        }

        private void ShortAddressCommitted3(object sender, EventArgs e)
        {
            ApplyShortAddress3();
        }

        private void ShortAddressCommitted4(object sender, EventArgs e)
        {
            ApplyShortAddress4();
        }

        /// <summary>
        /// The as-cast turns any sender that is not a ZentevikNumericUpDown into a silent no-op.
        /// Otherwise the raised event carries the control's Name, so listeners can tell which input
        /// changed.
        /// </summary>
        private void NumericUpDownValueChanged(object sender, EventArgs e)
        {
            var control = sender as ZentevikNumericUpDown;

            if (control != null)
            {
                OnNumericValueChanged(new PropertyEventArgs(control.Name));
            }
        }

        private void NumericUpDownValueChanged2(object sender, EventArgs e)
        {
            var control = sender as ZentevikNumericUpDown;

            if (control != null)
            {
                OnNumericValueChanged2(new PropertyEventArgs(control.Name));
            }
        }

        private void NumericUpDownValueChanged3(object sender, EventArgs e)
        {
            var control = sender as ZentevikNumericUpDown;

            if (control != null)
            {
                OnNumericValueChanged3(new PropertyEventArgs(control.Name));
            }
        }

        /// <summary>
        /// The fourth numeric handler routes through OnNumericValueChanged4 and is therefore also
        /// held back by _holdEvents.
        /// </summary>
        private void NumericUpDownValueChanged4(object sender, EventArgs e)
        {
            var control = sender as ZentevikNumericUpDown;

            if (control != null)
            {
                OnNumericValueChanged4(new PropertyEventArgs(control.Name));
            }
        }

        /// <summary>
        /// Same as-cast pattern as the numeric handlers, keyed by the checkbox's Name. The number
        /// selects which OnCheckedChanged guard, and so which event, is raised.
        /// </summary>
        private void CheckBoxCheckedChanged(object sender, EventArgs e)
        {
            var control = sender as ZentevikCheckBox;

            if (control != null)
            {
                OnCheckedChanged(new PropertyEventArgs(control.Name));
            }
        }

        private void CheckBoxCheckedChanged2(object sender, EventArgs e)
        {
            var control = sender as ZentevikCheckBox;

            if (control != null)
            {
                OnCheckedChanged2(new PropertyEventArgs(control.Name));
            }
        }

        private void CheckBoxCheckedChanged3(object sender, EventArgs e)
        {
            var control = sender as ZentevikCheckBox;

            if (control != null)
            {
                OnCheckedChanged3(new PropertyEventArgs(control.Name));
            }
        }

        private void CheckBoxCheckedChanged4(object sender, EventArgs e)
        {
            var control = sender as ZentevikCheckBox;

            if (control != null)
            {
                OnCheckedChanged4(new PropertyEventArgs(control.Name));
            }
        }

        /// <summary>
        /// The slider is enabled only when the checkbox state, read as 1 for checked and 0 for
        /// unchecked, equals ConstantTable.Get(2). Its value is then set to SystemFailureLevelMax
        /// when checked, or one below it when not. UpdateSystemFailureLevel is called directly,
        /// without ChangeControlsEnabledState.
        /// </summary>
        private void SystemFailureLevelCheckedChanged_CheckedChanged(object sender, EventArgs e)
        {
            slSystemFailureLevel.Enabled = (chkSystemFailureLevel.Checked ? 1 : 0) == ConstantTable.Get(2);
            slSystemFailureLevel.Value = chkSystemFailureLevel.Checked ? SystemFailureLevelMax : SystemFailureLevelMax - 1;
            UpdateSystemFailureLevel();
        }

        private void SystemFailureLevelCheckedChanged2_CheckedChanged(object sender, EventArgs e)
        {
            // This second variant takes its bounds from the unnumbered SystemFailureLevelMax,
            // while variants 3 and 4 use SystemFailureLevelMax3 and SystemFailureLevelMax4.
            slSystemFailureLevel2.Enabled = (chkSystemFailureLevel2.Checked ? 1 : 0) == ConstantTable.Get(2);
            slSystemFailureLevel2.Value = chkSystemFailureLevel2.Checked ? SystemFailureLevelMax : SystemFailureLevelMax - 1;
            UpdateSystemFailureLevel2();
        }

        private void SystemFailureLevelCheckedChanged3_CheckedChanged(object sender, EventArgs e)
        {
            slSystemFailureLevel3.Enabled = (chkSystemFailureLevel3.Checked ? 1 : 0) == ConstantTable.Get(2);
            slSystemFailureLevel3.Value = chkSystemFailureLevel3.Checked ? SystemFailureLevelMax3 : SystemFailureLevelMax3 - 1;
            UpdateSystemFailureLevel3();
        }

        private void SystemFailureLevelCheckedChanged4_CheckedChanged(object sender, EventArgs e)
        {
            slSystemFailureLevel4.Enabled = (chkSystemFailureLevel4.Checked ? 1 : 0) == ConstantTable.Get(2);
            slSystemFailureLevel4.Value = chkSystemFailureLevel4.Checked ? SystemFailureLevelMax4 : SystemFailureLevelMax4 - 1;
            UpdateSystemFailureLevel4();
        }

        /// <summary>
        /// Same enable-and-set rule for the first power-on slider, followed by a direct
        /// UpdatePowerOnLevel call.
        /// </summary>
        private void PowerOnLevelLevelCheckedChanged_CheckedChanged(object sender, EventArgs e)
        {
            slPowerOnLevel.Enabled = (chkPowerOnLevel.Checked ? 1 : 0) == ConstantTable.Get(2);
            slPowerOnLevel.Value = chkPowerOnLevel.Checked ? PowerOnLevelMax : PowerOnLevelMax - 1;
            UpdatePowerOnLevel();
        }

        private void PowerOnLevelLevelCheckedChanged2_CheckedChanged(object sender, EventArgs e)
        {
            // Variant 2 drives slPowerOnSlider2 and, like its system-failure counterpart, uses the
            // unnumbered PowerOnLevelMax.
            slPowerOnSlider2.Enabled = (chkPowerOnLevel2.Checked ? 1 : 0) == ConstantTable.Get(2);
            slPowerOnSlider2.Value = chkPowerOnLevel2.Checked ? PowerOnLevelMax : PowerOnLevelMax - 1;
            UpdatePowerOnLevel2();
        }

        private void PowerOnLevelLevelCheckedChanged3_CheckedChanged(object sender, EventArgs e)
        {
            slPowerOnSlider3.Enabled = (chkPowerOnLevel3.Checked ? 1 : 0) == ConstantTable.Get(2);
            slPowerOnSlider3.Value = chkPowerOnLevel3.Checked ? PowerOnLevelMax3 : PowerOnLevelMax3 - 1;
            UpdatePowerOnLevel3();
        }

        /// <summary>
        /// Variant 4 uses its own PowerOnLevelMax4 for both the checked value and the one-below
        /// value.
        /// </summary>
        private void PowerOnLevelLevelCheckedChanged4_CheckedChanged(object sender, EventArgs e)
        {
            slPowerOnSlider4.Enabled = (chkPowerOnLevel4.Checked ? 1 : 0) == ConstantTable.Get(2);
            slPowerOnSlider4.Value = chkPowerOnLevel4.Checked ? PowerOnLevelMax4 : PowerOnLevelMax4 - 1;
            UpdatePowerOnLevel4();
        }

        private void NumericUpDownValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // A direct cast: this handler must only be wired to ZentevikNumericUpDown controls, or
            // it throws.
            var temp = (ZentevikNumericUpDown)sender;

            // Only non-empty text is rewritten, replacing it with Value formatted in the invariant
            // culture, so the displayed number does not depend on the current culture. An empty
            // box stays empty.
            if (!String.IsNullOrEmpty(temp.Text))
            {
                temp.Text = temp.Value.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Adjusts the operating-mode value in three ordered steps before OperatingModeValueChange
        /// runs. First, 1 is replaced by ConstantTable.Get(137). Second, a value equal to
        /// ConstantTable.Get(208) becomes 0. Third, any value strictly between 0 and Get(137)
        /// becomes 0.
        /// </summary>
        private void OperatingModeControl1_ValueChanged(object sender, EventArgs e)
        {
            // For example, entering 1 yields Get(137) here, and the two later tests then compare
            // that new value, not the 1 that was entered.
            if (nudOperatingMode.Value == 1)
            {
                nudOperatingMode.Value = ConstantTable.Get(137);
            }

            if (nudOperatingMode.Value == ConstantTable.Get(208))
            {
                nudOperatingMode.Value = 0;
            }

            // Zero and negative values skip this check. Because the upper test is strict, a value
            // equal to Get(137) is never changed here, so only the open range above 0 and below
            // Get(137) collapses to 0.
            if (nudOperatingMode.Value > 0)
            {
                if (nudOperatingMode.Value < ConstantTable.Get(137))
                {
                    nudOperatingMode.Value = 0;
                }
            }

            OperatingModeValueChange();
        }

        /// <summary>
        /// The second operating-mode input has identical rules and ends in
        /// OperatingModeValueChange2.
        /// </summary>
        private void OperatingModeControl2_ValueChanged(object sender, EventArgs e)
        {
            if (nudOperatingMode2.Value == 1)
            {
                nudOperatingMode2.Value = ConstantTable.Get(137);
            }

            if (nudOperatingMode2.Value == ConstantTable.Get(208))
            {
                nudOperatingMode2.Value = 0;
            }

            if (nudOperatingMode2.Value > 0)
            {
                if (nudOperatingMode2.Value < ConstantTable.Get(137))
                {
                    nudOperatingMode2.Value = 0;
                }
            }

            OperatingModeValueChange2();
        }

        /// <summary>
        /// The third operating-mode input repeats the same three steps and ends in
        /// OperatingModeValueChange3.
        /// </summary>
        private void OperatingModeControl3_ValueChanged(object sender, EventArgs e)
        {
            if (nudOperatingMode3.Value == 1)
            {
                nudOperatingMode3.Value = ConstantTable.Get(137);
            }

            if (nudOperatingMode3.Value == ConstantTable.Get(208))
            {
                nudOperatingMode3.Value = 0;
            }

            if (nudOperatingMode3.Value > 0)
            {
                if (nudOperatingMode3.Value < ConstantTable.Get(137))
                {
                    nudOperatingMode3.Value = 0;
                }
            }

            OperatingModeValueChange3();
        }

        /// <summary>
        /// The fourth operating-mode input repeats them again and finishes with
        /// OperatingModeValueChange4.
        /// </summary>
        private void OperatingModeControl4_ValueChanged(object sender, EventArgs e)
        {
            if (nudOperatingMode4.Value == 1)
            {
                nudOperatingMode4.Value = ConstantTable.Get(137);
            }

            if (nudOperatingMode4.Value == ConstantTable.Get(208))
            {
                nudOperatingMode4.Value = 0;
            }

            if (nudOperatingMode4.Value > 0)
            {
                if (nudOperatingMode4.Value < ConstantTable.Get(137))
                {
                    nudOperatingMode4.Value = 0;
                }
            }

            OperatingModeValueChange4();
        }

        /// <summary>
        /// Same three-step shape for the short address, with every bound taken from ConstantTable.
        /// Get(7) becomes Get(33), Get(44) becomes Get(197), and any value strictly between
        /// Get(197) and Get(33) becomes Get(197). ShortAddressValueChange then runs.
        /// </summary>
        private void ShortAddressControl_ValueChanged(object sender, EventArgs e)
        {
            // Each step reads the value left by the step before it, so the order of these three
            // tests decides the final value.
            if (nudShortAddress.Value == ConstantTable.Get(7))
            {
                nudShortAddress.Value = ConstantTable.Get(33);
            }

            if (nudShortAddress.Value == ConstantTable.Get(44))
            {
                nudShortAddress.Value = ConstantTable.Get(197);
            }

            // Both comparisons are strict, so Get(197) and Get(33) themselves, the two values the
            // earlier steps write, pass through this check unchanged.
            if (nudShortAddress.Value > ConstantTable.Get(197))
            {
                if (nudShortAddress.Value < ConstantTable.Get(33))
                {
                    nudShortAddress.Value = ConstantTable.Get(197);
                }
            }

            ShortAddressValueChange();
        }

        /// <summary>
        /// The second short-address input uses the same rules, finishing with
        /// ShortAddressValueChange2.
        /// </summary>
        private void ShortAddressControl2_ValueChanged(object sender, EventArgs e)
        {
            if (nudShortAddress2.Value == ConstantTable.Get(7))
            {
                nudShortAddress2.Value = ConstantTable.Get(33);
            }

            if (nudShortAddress2.Value == ConstantTable.Get(44))
            {
                nudShortAddress2.Value = ConstantTable.Get(197);
            }

            if (nudShortAddress2.Value > ConstantTable.Get(197))
            {
                if (nudShortAddress2.Value < ConstantTable.Get(33))
                {
                    nudShortAddress2.Value = ConstantTable.Get(197);
                }
            }

            ShortAddressValueChange2();
        }

        /// <summary>
        /// The third short-address input uses the same rules, finishing with
        /// ShortAddressValueChange3.
        /// </summary>
        private void ShortAddressControl3_ValueChanged(object sender, EventArgs e)
        {
            if (nudShortAddress3.Value == ConstantTable.Get(7))
            {
                nudShortAddress3.Value = ConstantTable.Get(33);
            }

            if (nudShortAddress3.Value == ConstantTable.Get(44))
            {
                nudShortAddress3.Value = ConstantTable.Get(197);
            }

            if (nudShortAddress3.Value > ConstantTable.Get(197))
            {
                if (nudShortAddress3.Value < ConstantTable.Get(33))
                {
                    nudShortAddress3.Value = ConstantTable.Get(197);
                }
            }

            ShortAddressValueChange3();
        }

        /// <summary>
        /// The fourth short-address input uses the same rules, finishing with
        /// ShortAddressValueChange4.
        /// </summary>
        private void ShortAddressControl4_ValueChanged(object sender, EventArgs e)
        {
            if (nudShortAddress4.Value == ConstantTable.Get(7))
            {
                nudShortAddress4.Value = ConstantTable.Get(33);
            }

            if (nudShortAddress4.Value == ConstantTable.Get(44))
            {
                nudShortAddress4.Value = ConstantTable.Get(197);
            }

            if (nudShortAddress4.Value > ConstantTable.Get(197))
            {
                if (nudShortAddress4.Value < ConstantTable.Get(33))
                {
                    nudShortAddress4.Value = ConstantTable.Get(197);
                }
            }

            ShortAddressValueChange4();
        }

    }
}
