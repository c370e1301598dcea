/*
 * Handles the control's checkbox, numeric-field and slider-caption behaviour. Generic checkbox
 * handlers forward each change as an event carrying the checkbox's Name. Six level checkboxes each
 * drive a paired slider: checking pins it to its maximum and locks it, and unchecking drops it one
 * step below and unlocks it. Each of these then raises a change event for that level.
 * UpdateProperties rebuilds every slider's caption from the stored level fields and shows MUTE
 * where a failure or power-on slider sits at 1.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace LordeMex.Features
{
    public partial class ZentevikDali102MCControl : UserControl
    {
        #region Event Handlers 

        /// <summary>
        /// Shared by several checkboxes: the sender's Name tells listeners which item changed, and
        /// senders that are not ZentevikCheckBox are ignored silently.
        /// </summary>
        private void checkBoxCheckedChanged(object sender, EventArgs e)
        {
            var cb = sender as ZentevikCheckBox; if (cb == null) return;
            FireOnItemCheckChanged(new PropertyEventArgs(cb.Name));
        }

        /// <summary>
        /// Same as checkBoxCheckedChanged, but raised for CheckState changes, so three-state
        /// transitions are reported too.
        /// </summary>
        private void checkBoxCheckStateChanged(object sender, EventArgs e)
        {
            var cb = sender as ZentevikCheckBox; if (cb == null) return;
            FireOnItemCheckStateChanged(new PropertyEventArgs(cb.Name));
        }

        /// <summary>
        /// Checked means the level is fixed at its maximum. For example, if the maximum were 10,
        /// checking sets the slider to 10 and disables it, and unchecking sets it to 9 and
        /// re-enables it.
        /// </summary>
        private void chkSystemFailureLevel_Changed(object sender, EventArgs e)
        {
            slSystemFailureLevel.Value = (chkSystemFailureLevel.Checked) ? SystemFailureLevelMax : SystemFailureLevelMax - 1;

            // The slider is editable only while the box is unchecked, so the user cannot move the
            // pinned maximum away.
            this.slSystemFailureLevel.Enabled = (chkSystemFailureLevel.Checked) == false ? true : false;

            // Raised after both the value and the enabled state are updated, so listeners see the
            // final slider state.
            FireOnSystemFailureLevelChanged();
        }

        /// <summary>
        /// Second-channel counterpart of chkSystemFailureLevel_Changed, using
        /// SystemFailureLevelMax2 and slSystemFailureLevel2.
        /// </summary>
        private void chkSystemFailureLevel_Changed2(object sender, EventArgs e)
        {
            this.slSystemFailureLevel2.Enabled = (chkSystemFailureLevel2.Checked) == false ? true : false;
            slSystemFailureLevel2.Value = (chkSystemFailureLevel2.Checked) ? SystemFailureLevelMax2 : SystemFailureLevelMax2 - 1;
            FireOnSystemFailureLevel2Changed();
        }

        private void chkSystemFailureLevel_Changed3(object sender, EventArgs e)
        {
            this.slSystemFailureLevel3.Enabled = (chkSystemFailureLevel3.Checked) == false ? true : false;
            slSystemFailureLevel3.Value = (chkSystemFailureLevel3.Checked) ? SystemFailureLevelMax3 : SystemFailureLevelMax3 - 1;
            FireOnSystemFailureLevel3Changed();
        }

        /// <summary>
        /// The power-on handlers repeat the same pin-to-maximum pattern for each power-on slider
        /// and its own maximum constant.
        /// </summary>
        private void chkPowerOnLevel_Changed(object sender, EventArgs e)
        {
            this.slPowerOnLevel.Enabled = (chkPowerOnLevel.Checked) == false ? true : false;
            slPowerOnLevel.Value = (chkPowerOnLevel.Checked) ? PowerOnLevelMax : PowerOnLevelMax - 1;
            FireOnPowerOnLevelChanged();
        }

        private void chkPowerOnLevel_Changed2(object sender, EventArgs e)
        {
            this.slPowerOnSlider2.Enabled = (chkPowerOnLevel2.Checked) == false ? true : false;
            slPowerOnSlider2.Value = (chkPowerOnLevel2.Checked) ? PowerOnLevelMax2 : PowerOnLevelMax2 - 1;
            FireOnPowerOnLevel2Changed();
        }

        private void chkPowerOnLevel_Changed3(object sender, EventArgs e)
        {
            this.slPowerOnSlider3.Enabled = (chkPowerOnLevel3.Checked) == false ? true : false;
            slPowerOnSlider3.Value = (chkPowerOnLevel3.Checked) ? PowerOnLevelMax3 : PowerOnLevelMax3 - 1;
            FireOnPowerOnLevel3Changed();
        }

        private void numericDali102Slider_Validating(object sender, CancelEventArgs e)
        {
            // This handler assumes it is only attached to ZentevikNumericUpDown controls; any
            // other sender throws an InvalidCastException here.
            var numericUpDown = (ZentevikNumericUpDown)sender;
            // An empty box is refilled with the current Value in invariant culture, so clearing
            // the text does not leave a blank field.
            if (string.IsNullOrEmpty(numericUpDown.Text))
                numericUpDown.Text = numericUpDown.Value.ToString(CultureInfo.InvariantCulture);
        }

        #endregion

        #region Methodes 

        /// <summary>
        /// Refreshes captions only; it reads the backing fields, not the sliders' values, so those
        /// fields must be current before it is called.
        /// </summary>
        public void UpdateProperties()
        {
            // The mute test uses the slider's Value, but the caption numbers come from
            // _systemFailureLevel, converted by Utility.Dali into a light level and a linear
            // percentage.
            slSystemFailureLevel.Unit = (slSystemFailureLevel.Value != 1 /*mute*/ )
                ? "Level " + Utility.Dali.ArcPowerToLightLevel(_systemFailureLevel) + " Arc " + Utility.Dali.ArcPowerToLinearPercentage(_systemFailureLevel) + "%" : "MUTE";

            slSystemFailureLevel2.Unit = (slSystemFailureLevel2.Value != 1 /*mute*/ )
                ? "Level " + Utility.Dali.ArcPowerToLightLevel(_systemFailureLevel2) + " Arc " + Utility.Dali.ArcPowerToLinearPercentage(_systemFailureLevel2) + "%" : "MUTE";

            slSystemFailureLevel3.Unit = (slSystemFailureLevel3.Value != 1 /*mute*/ )
                ? "Level " + Utility.Dali.ArcPowerToLightLevel(_systemFailureLevel3) + " Arc " + Utility.Dali.ArcPowerToLinearPercentage(_systemFailureLevel3) + "%" : "MUTE";

            slPowerOnLevel.Unit = (slPowerOnLevel.Value != 1 /*mute*/ )
                ? "Level " + Utility.Dali.ArcPowerToLightLevel(_powerOnLevel) + " Arc " + Utility.Dali.ArcPowerToLinearPercentage(_powerOnLevel) + "%" : "MUTE";

            slPowerOnSlider2.Unit = (slPowerOnSlider2.Value != 1 /*mute*/ )
                ? "Level " + Utility.Dali.ArcPowerToLightLevel(_powerOnLevel2) + " Arc " + Utility.Dali.ArcPowerToLinearPercentage(_powerOnLevel2) + "%" : "MUTE";

            slPowerOnSlider3.Unit = (slPowerOnSlider3.Value != 1 /*mute*/ )
                ? "Level " + Utility.Dali.ArcPowerToLightLevel(_powerOnLevel3) + " Arc " + Utility.Dali.ArcPowerToLinearPercentage(_powerOnLevel3) + "%" : "MUTE";

            // Min and max sliders have no mute case and always show the converted level and
            // percentage.
            slMinLevel.Unit = "Level " + Utility.Dali.ArcPowerToLightLevel(_minLevel) + " Arc " + Utility.Dali.ArcPowerToLinearPercentage(_minLevel) + "%";
            slMinLevel2.Unit = "Level " + Utility.Dali.ArcPowerToLightLevel(_minLevel2) + " Arc " + Utility.Dali.ArcPowerToLinearPercentage(_minLevel2) + "%";
            slMinLevel3.Unit = "Level " + Utility.Dali.ArcPowerToLightLevel(_minLevel3) + " Arc " + Utility.Dali.ArcPowerToLinearPercentage(_minLevel3) + "%";
            slMaxLevel.Unit = "Level " + Utility.Dali.ArcPowerToLightLevel(_maxLevel) + " Arc " + Utility.Dali.ArcPowerToLinearPercentage(_maxLevel) + "%";
            slMaxLevel2.Unit = "Level " + Utility.Dali.ArcPowerToLightLevel(_maxLevel2) + " Arc " + Utility.Dali.ArcPowerToLinearPercentage(_maxLevel2) + "%";
            slMaxLevel3.Unit = "Level " + Utility.Dali.ArcPowerToLightLevel(_maxLevel3) + " Arc " + Utility.Dali.ArcPowerToLinearPercentage(_maxLevel3) + "%";
        }
        #endregion
    }
}
