/*
 * Shows four parallel sets of level settings (power-on, system-failure, maximum and minimum) as
 * integer fields, each set paired with a ZentevikDali102Slider. RefreshSliderUnit converts each
 * stored integer with Dali.ArcPowerToLightLevel and Dali.ArcPowerToLinearPercentage and writes the
 * result into its slider's Unit text. The integer fields are the shared state: they must hold the
 * current levels before RefreshSliderUnit runs, because the label numbers come from them and not
 * from the sliders.
 */
namespace LordeMex.Features
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Utility;

    /// <summary>
    /// ComVisible(false) keeps this control hidden from COM clients even if the assembly itself is
    /// exposed to COM.
    /// </summary>
    [ComVisible(false)]
    public class ZentevikDali102MC4Control : UserControl
    {
        /// <summary>
        /// Stored levels for the first set, with suffixes 2 to 4 for the other sets.
        /// RefreshSliderUnit formats these values, so whatever changes a level must update both the
        /// field and the matching slider.
        /// </summary>
        private int _powerOnLevel;
        private int _powerOnLevel2;
        private int _powerOnLevel3;
        private int _powerOnLevel4;
        private int _systemFailureLevel;
        private int _systemFailureLevel2;
        private int _systemFailureLevel3;
        private int _systemFailureLevel4;
        private int _maxLevel;
        private int _maxLevel2;
        private int _maxLevel3;
        private int _maxLevel4;
        private int _minLevel;
        private int _minLevel2;
        private int _minLevel3;
        private int _minLevel4;
        /// <summary>
        /// The first power-on slider is slPowerOnLevel, but the other three are slPowerOnSlider2 to
        /// slPowerOnSlider4, so searching by the slPowerOnLevel pattern misses them.
        /// </summary>
        private ZentevikDali102Slider slMaxLevel;
        private ZentevikDali102Slider slMinLevel;
        private ZentevikDali102Slider slSystemFailureLevel;
        private ZentevikDali102Slider slPowerOnLevel;
        private ZentevikDali102Slider slMaxLevel2;
        private ZentevikDali102Slider slMinLevel2;
        private ZentevikDali102Slider slSystemFailureLevel2;
        private ZentevikDali102Slider slPowerOnSlider2;
        private ZentevikDali102Slider slMaxLevel3;
        private ZentevikDali102Slider slMinLevel3;
        private ZentevikDali102Slider slSystemFailureLevel3;
        private ZentevikDali102Slider slPowerOnSlider3;
        private ZentevikDali102Slider slMaxLevel4;
        private ZentevikDali102Slider slMinLevel4;
        private ZentevikDali102Slider slSystemFailureLevel4;
        private ZentevikDali102Slider slPowerOnSlider4;

        /// <summary>
        /// Refresh slider unit again in case Language is changed by user.
        /// </summary>
        private void RefreshSliderUnit()
        {
            // The test reads the slider's Value, while the figures come from _systemFailureLevel,
            // so a field that lags the slider shows figures for another level. A Value of 33 shows
            // the DALI_TapeSwitchLC_MuteAction resource text instead, looked up on each call so
            // the current language is used. Any other value gives two spaces, then "(", the light
            // level, " lm,", the percentage and "%)", with no space after the comma.
            slSystemFailureLevel.Unit = slSystemFailureLevel.Value != 33 ? "  (" + Dali.ArcPowerToLightLevel(_systemFailureLevel) + " lm" + "," + Dali.ArcPowerToLinearPercentage(_systemFailureLevel) + "%)" : "  (" + Resources.DALI_TapeSwitchLC_MuteAction + ")";
            slSystemFailureLevel2.Unit = slSystemFailureLevel2.Value != 33 ? "  (" + Dali.ArcPowerToLightLevel(_systemFailureLevel2) + " lm" + "," + Dali.ArcPowerToLinearPercentage(_systemFailureLevel2) + "%)" : "  (" + Resources.DALI_TapeSwitchLC_MuteAction + ")";
            slSystemFailureLevel3.Unit = slSystemFailureLevel3.Value != 33 ? "  (" + Dali.ArcPowerToLightLevel(_systemFailureLevel3) + " lm" + "," + Dali.ArcPowerToLinearPercentage(_systemFailureLevel3) + "%)" : "  (" + Resources.DALI_TapeSwitchLC_MuteAction + ")";
            slSystemFailureLevel4.Unit = slSystemFailureLevel4.Value != 33 ? "  (" + Dali.ArcPowerToLightLevel(_systemFailureLevel4) + " lm" + "," + Dali.ArcPowerToLinearPercentage(_systemFailureLevel4) + "%)" : "  (" + Resources.DALI_TapeSwitchLC_MuteAction + ")";

            // Power-on labels follow the same rule as the system-failure labels above: slider
            // Value 33 selects the resource text, and any other value shows figures taken from the
            // _powerOnLevel fields.
            slPowerOnLevel.Unit = slPowerOnLevel.Value != 33 ? "  (" + Dali.ArcPowerToLightLevel(_powerOnLevel) + " lm" + "," + Dali.ArcPowerToLinearPercentage(_powerOnLevel) + "%)" : "  (" + Resources.DALI_TapeSwitchLC_MuteAction + ")";
            slPowerOnSlider2.Unit = slPowerOnSlider2.Value != 33 ? "  (" + Dali.ArcPowerToLightLevel(_powerOnLevel2) + " lm" + "," + Dali.ArcPowerToLinearPercentage(_powerOnLevel2) + "%)" : "  (" + Resources.DALI_TapeSwitchLC_MuteAction + ")";
            slPowerOnSlider3.Unit = slPowerOnSlider3.Value != 33 ? "  (" + Dali.ArcPowerToLightLevel(_powerOnLevel3) + " lm" + "," + Dali.ArcPowerToLinearPercentage(_powerOnLevel3) + "%)" : "  (" + Resources.DALI_TapeSwitchLC_MuteAction + ")";
            slPowerOnSlider4.Unit = slPowerOnSlider4.Value != 33 ? "  (" + Dali.ArcPowerToLightLevel(_powerOnLevel4) + " lm" + "," + Dali.ArcPowerToLinearPercentage(_powerOnLevel4) + "%)" : "  (" + Resources.DALI_TapeSwitchLC_MuteAction + ")";

            // Minimum labels have no special case, so a slider at 33 still shows the lm and
            // percentage figures, computed from the _minLevel fields.
            slMinLevel.Unit = "  (" + Dali.ArcPowerToLightLevel(_minLevel) + " lm" + "," + Dali.ArcPowerToLinearPercentage(_minLevel) + "%)";
            slMinLevel2.Unit = "  (" + Dali.ArcPowerToLightLevel(_minLevel2) + " lm" + "," + Dali.ArcPowerToLinearPercentage(_minLevel2) + "%)";
            slMinLevel3.Unit = "  (" + Dali.ArcPowerToLightLevel(_minLevel3) + " lm" + "," + Dali.ArcPowerToLinearPercentage(_minLevel3) + "%)";
            slMinLevel4.Unit = "  (" + Dali.ArcPowerToLightLevel(_minLevel4) + " lm" + "," + Dali.ArcPowerToLinearPercentage(_minLevel4) + "%)";

            // Maximum labels use the same fixed numeric form as the minimum labels, with values
            // taken from the _maxLevel fields.
            slMaxLevel.Unit = "  (" + Dali.ArcPowerToLightLevel(_maxLevel) + " lm" + "," + Dali.ArcPowerToLinearPercentage(_maxLevel) + "%)";
            slMaxLevel2.Unit = "  (" + Dali.ArcPowerToLightLevel(_maxLevel2) + " lm" + "," + Dali.ArcPowerToLinearPercentage(_maxLevel2) + "%)";
            slMaxLevel3.Unit = "  (" + Dali.ArcPowerToLightLevel(_maxLevel3) + " lm" + "," + Dali.ArcPowerToLinearPercentage(_maxLevel3) + "%)";
            slMaxLevel4.Unit = "  (" + Dali.ArcPowerToLightLevel(_maxLevel4) + " lm" + "," + Dali.ArcPowerToLinearPercentage(_maxLevel4) + "%)";
        }

        private void slReflectorLoading_Scroll(object sender, EventArgs e)
        {
        }

        private void btnReflectorLoadingExit_Click(object sender, EventArgs e)
        {
        }

        private void slReflectorCooling_Scroll(object sender, EventArgs e)
        {
        }

        private void btnReflectorCoolingExit_Click(object sender, EventArgs e)
        {
        }

        private void slBallastCenterExit_Scroll(object sender, EventArgs e)
        {
        }

        private void btnBallastCenterExit_Click(object sender, EventArgs e)
        {
        }

        private void slBallastMaxExit_Scroll(object sender, EventArgs e)
        {
        }

        private void btnBallastMaxExit_Click(object sender, EventArgs e)
        {
        }

        private void slElectronicControllerMain_BallastFansLevel_Scroll(object sender, EventArgs e)
        {
        }

        private void slMaxLevel4_Scroll(object sender, EventArgs e)
        {
        }

        private void Dali102Mc4BallastFanSlider_Scroll(object sender, EventArgs e)
        {
        }

        private void slSystemFailureLevel_Scroll(object sender, EventArgs e)
        {
        }

        private void slSystemFailureLevel2_Scroll(object sender, EventArgs e)
        {
        }

        private void slSystemFailureLevel3_Scroll(object sender, EventArgs e)
        {
        }

        private void slSystemFailureLevel4_Scroll(object sender, EventArgs e)
        {
        }

        private void slMinLevel_Scroll(object sender, EventArgs e)
        {
        }
    }
}
