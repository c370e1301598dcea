/*
 * Copies channel parameters from the view model into one of two controls, chosen by the view
 * model's FeatureVersion: exactly 3 selects _controlMC3, and any other value selects _controlMC4.
 * Each method covers one group of settings, such as fade settings, operating mode with short
 * address, or the sixteen gear groups. Each method reads only from _viewModel, writes only to a
 * control, and returns nothing. For every setting it copies the value, then the status as
 * converted by ViewUtility, then the status message. The methods with a 4 suffix have no version
 * check and always write to _controlMC4.
 */
using FeatureDali102MC;
using LordeMex.Features;
using System.Windows.Forms;
using MultiOne.Features;

namespace MultiOne.Features.View
{
    internal partial class Dali102MCView : ViewBase
    {
        /// <summary>
        /// Pushes the channel 3 fade settings into the control for the current feature version. The
        /// four settings are fade time, fade rate, extended fade time base and extended fade time
        /// multiplier, and each one takes three property writes on the control.
        /// </summary>
        private void UpdateComboBoxes3()
        {
            // The test is equality with 3 only, so version 4 goes to the else branch, and so would
            // 2 or any other value. FeatureVersion is read again on every call, so a version
            // change takes effect on the next update without any extra step.
            if (_viewModel.FeatureVersion == 3)
            {
                // The raw value is copied as is, with no range check or conversion here.
                _controlMC3.FadeTime3 = _viewModel.FadeTime_3.Value;
                // The status is never passed raw: ParameterStatusToBorderStatus turns the view
                // model's parameter status into the border status the control shows. The message
                // on the next line goes beside it unchanged.
                _controlMC3.FadeTimeStatus3 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FadeTime_3.Status);
                _controlMC3.FadeTimeStatusMessage3 = _viewModel.FadeTime_3.StatusMessage;

                _controlMC3.FadeRate3 = _viewModel.FadeRate_3.Value;
                _controlMC3.FadeRateStatus3 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FadeRate_3.Status);
                _controlMC3.FadeRateStatusMessage3 = _viewModel.FadeRate_3.StatusMessage;

                // The extended fade time base and multiplier are sent as two separate properties
                // and are not combined here. Any fade length built from them is left to the
                // control or the view model.
                _controlMC3.ExtendedFadeTimeBase3 = _viewModel.ExtendedFadeTimeBase_3.Value;
                _controlMC3.ExtendedFadeTimeBaseStatus3 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ExtendedFadeTimeBase_3.Status);
                _controlMC3.ExtendedFadeTimeBaseStatusMessage3 = _viewModel.ExtendedFadeTimeBase_3.StatusMessage;

                _controlMC3.ExtendedFadeTimeMultiplier3 = _viewModel.ExtendedFadeTimeMultiplier_3.Value;
                _controlMC3.ExtendedFadeTimeMultiplierStatus3 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ExtendedFadeTimeMultiplier_3.Status);
                _controlMC3.ExtendedFadeTimeMultiplierStatusMessage3 = _viewModel.ExtendedFadeTimeMultiplier_3.StatusMessage;
            }

            else
            {
                // Mirrors the version 3 branch property for property. A setting added to only one
                // branch will not appear on the control for the other version.
                _controlMC4.FadeTime3 = _viewModel.FadeTime_3.Value;
                _controlMC4.FadeTimeStatus3 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FadeTime_3.Status);
                _controlMC4.FadeTimeStatusMessage3 = _viewModel.FadeTime_3.StatusMessage;

                _controlMC4.FadeRate3 = _viewModel.FadeRate_3.Value;
                _controlMC4.FadeRateStatus3 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FadeRate_3.Status);
                _controlMC4.FadeRateStatusMessage3 = _viewModel.FadeRate_3.StatusMessage;

                _controlMC4.ExtendedFadeTimeBase3 = _viewModel.ExtendedFadeTimeBase_3.Value;
                _controlMC4.ExtendedFadeTimeBaseStatus3 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ExtendedFadeTimeBase_3.Status);
                _controlMC4.ExtendedFadeTimeBaseStatusMessage3 = _viewModel.ExtendedFadeTimeBase_3.StatusMessage;

                _controlMC4.ExtendedFadeTimeMultiplier3 = _viewModel.ExtendedFadeTimeMultiplier_3.Value;
                _controlMC4.ExtendedFadeTimeMultiplierStatus3 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ExtendedFadeTimeMultiplier_3.Status);
                _controlMC4.ExtendedFadeTimeMultiplierStatusMessage3 = _viewModel.ExtendedFadeTimeMultiplier_3.StatusMessage;
            }
        }

        /// <summary>
        /// Has no FeatureVersion check, so it writes channel 4 fade settings to _controlMC4 even
        /// when FeatureVersion is 3. It is the only method here that sets the properties ending in
        /// 4 for fade time, fade rate, extended fade time base and extended fade time multiplier.
        /// </summary>
        private void UpdateComboBoxes4()
        {
            // Same value, status and message order as the other channels.
            _controlMC4.FadeTime4 = _viewModel.FadeTime_4.Value;
            _controlMC4.FadeTimeStatus4 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FadeTime_4.Status);
            _controlMC4.FadeTimeStatusMessage4 = _viewModel.FadeTime_4.StatusMessage;

            _controlMC4.FadeRate4 = _viewModel.FadeRate_4.Value;
            _controlMC4.FadeRateStatus4 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FadeRate_4.Status);
            _controlMC4.FadeRateStatusMessage4 = _viewModel.FadeRate_4.StatusMessage;

            _controlMC4.ExtendedFadeTimeBase4 = _viewModel.ExtendedFadeTimeBase_4.Value;
            _controlMC4.ExtendedFadeTimeBaseStatus4 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ExtendedFadeTimeBase_4.Status);
            _controlMC4.ExtendedFadeTimeBaseStatusMessage4 = _viewModel.ExtendedFadeTimeBase_4.StatusMessage;

            _controlMC4.ExtendedFadeTimeMultiplier4 = _viewModel.ExtendedFadeTimeMultiplier_4.Value;
            _controlMC4.ExtendedFadeTimeMultiplierStatus4 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ExtendedFadeTimeMultiplier_4.Status);
            _controlMC4.ExtendedFadeTimeMultiplierStatusMessage4 = _viewModel.ExtendedFadeTimeMultiplier_4.StatusMessage;

        }

        /// <summary>
        /// Sends the channel 1 operating mode and short address, which carry no suffix on either
        /// side. Unlike the fade settings, each of these also gets a Max, so there are four writes
        /// per setting.
        /// </summary>
        private void UpdateOthers()
        {
            if (_viewModel.FeatureVersion == 3)
            {
                // Value is passed through without a cast, because the control takes the view
                // model's own type here.
                _controlMC3.OperatingMode = _viewModel.OperatingMode.Value;
                // The maximum comes from the view model, so the control's upper limit follows
                // whatever range the view model reports instead of a fixed constant.
                _controlMC3.OperatingModeMax = _viewModel.OperatingMode.Max;
                _controlMC3.OperatingModeStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.OperatingMode.Status);
                _controlMC3.OperatingModeStatusMessage = _viewModel.OperatingMode.StatusMessage;

                // ShortAddressMax is taken from the view model's Max in the same way as
                // OperatingModeMax, so the control's upper limit for the address follows the view
                // model.
                _controlMC3.ShortAddress = _viewModel.ShortAddress.Value;
                _controlMC3.ShortAddressMax = _viewModel.ShortAddress.Max;
                _controlMC3.ShortAddressStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ShortAddress.Status);
                _controlMC3.ShortAddressStatusMessage = _viewModel.ShortAddress.StatusMessage;
            }

            else
            {
                // Same four writes per setting as the version 3 branch, aimed at _controlMC4.
                _controlMC4.OperatingMode = _viewModel.OperatingMode.Value;
                _controlMC4.OperatingModeMax = _viewModel.OperatingMode.Max;
                _controlMC4.OperatingModeStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.OperatingMode.Status);
                _controlMC4.OperatingModeStatusMessage = _viewModel.OperatingMode.StatusMessage;

                _controlMC4.ShortAddress = _viewModel.ShortAddress.Value;
                _controlMC4.ShortAddressMax = _viewModel.ShortAddress.Max;
                _controlMC4.ShortAddressStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ShortAddress.Status);
                _controlMC4.ShortAddressStatusMessage = _viewModel.ShortAddress.StatusMessage;
            }
        }

        /// <summary>
        /// Same pattern as UpdateOthers, for the second channel's operating mode and short address.
        /// </summary>
        private void UpdateOthers2()
        {
            if (_viewModel.FeatureVersion == 3)
            {
                // The view model marks the channel with an underscore suffix (OperatingMode_2),
                // but the control uses a bare suffix (OperatingMode2 and OperatingModeMax2). Keep
                // both spellings in mind when adding a property.
                _controlMC3.OperatingMode2 = _viewModel.OperatingMode_2.Value;
                _controlMC3.OperatingModeMax2 = _viewModel.OperatingMode_2.Max;
                _controlMC3.OperatingModeStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.OperatingMode_2.Status);
                _controlMC3.OperatingModeStatusMessage2 = _viewModel.OperatingMode_2.StatusMessage;

                // The Max is copied along with the value, so the control's limit for this address
                // comes from the view model and not from a fixed number.
                _controlMC3.ShortAddress2 = _viewModel.ShortAddress_2.Value;
                _controlMC3.ShortAddressMax2 = _viewModel.ShortAddress_2.Max;
                _controlMC3.ShortAddressStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ShortAddress_2.Status);
                _controlMC3.ShortAddressStatusMessage2 = _viewModel.ShortAddress_2.StatusMessage;
            }

            else
            {
                _controlMC4.OperatingMode2 = _viewModel.OperatingMode_2.Value;
                _controlMC4.OperatingModeMax2 = _viewModel.OperatingMode_2.Max;
                _controlMC4.OperatingModeStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.OperatingMode_2.Status);
                _controlMC4.OperatingModeStatusMessage2 = _viewModel.OperatingMode_2.StatusMessage;

                _controlMC4.ShortAddress2 = _viewModel.ShortAddress_2.Value;
                _controlMC4.ShortAddressMax2 = _viewModel.ShortAddress_2.Max;
                _controlMC4.ShortAddressStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ShortAddress_2.Status);
                _controlMC4.ShortAddressStatusMessage2 = _viewModel.ShortAddress_2.StatusMessage;
            }
        }

        /// <summary>
        /// Same pattern as UpdateOthers, for the third channel, using the _3 properties of the view
        /// model and the properties ending in 3 on the control.
        /// </summary>
        private void UpdateOthers3()
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _controlMC3.OperatingMode3 = _viewModel.OperatingMode_3.Value;
                _controlMC3.OperatingModeMax3 = _viewModel.OperatingMode_3.Max;
                _controlMC3.OperatingModeStatus3 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.OperatingMode_3.Status);
                _controlMC3.OperatingModeStatusMessage3 = _viewModel.OperatingMode_3.StatusMessage;

                _controlMC3.ShortAddress3 = _viewModel.ShortAddress_3.Value;
                _controlMC3.ShortAddressMax3 = _viewModel.ShortAddress_3.Max;
                _controlMC3.ShortAddressStatus3 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ShortAddress_3.Status);
                _controlMC3.ShortAddressStatusMessage3 = _viewModel.ShortAddress_3.StatusMessage;
            }

            else
            {
                // The version is not 3 here, so the channel 3 operating mode and address go to
                // _controlMC4, which also holds the properties ending in 3.
                _controlMC4.OperatingMode3 = _viewModel.OperatingMode_3.Value;
                _controlMC4.OperatingModeMax3 = _viewModel.OperatingMode_3.Max;
                _controlMC4.OperatingModeStatus3 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.OperatingMode_3.Status);
                _controlMC4.OperatingModeStatusMessage3 = _viewModel.OperatingMode_3.StatusMessage;

                _controlMC4.ShortAddress3 = _viewModel.ShortAddress_3.Value;
                _controlMC4.ShortAddressMax3 = _viewModel.ShortAddress_3.Max;
                _controlMC4.ShortAddressStatus3 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ShortAddress_3.Status);
                _controlMC4.ShortAddressStatusMessage3 = _viewModel.ShortAddress_3.StatusMessage;
            }
        }

        /// <summary>
        /// Like UpdateComboBoxes4, it has no version branch and always writes to _controlMC4. It
        /// covers the fourth channel's operating mode and short address, each with value, Max,
        /// status and message.
        /// </summary>
        private void UpdateOthers4()
        {
            _controlMC4.OperatingMode4 = _viewModel.OperatingMode_4.Value;
            // Upper bound comes from the view model.
            _controlMC4.OperatingModeMax4 = _viewModel.OperatingMode_4.Max;
            _controlMC4.OperatingModeStatus4 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.OperatingMode_4.Status);
            _controlMC4.OperatingModeStatusMessage4 = _viewModel.OperatingMode_4.StatusMessage;

            // The short address gets its Max from the view model in the same way as the operating
            // mode above it.
            _controlMC4.ShortAddress4 = _viewModel.ShortAddress_4.Value;
            _controlMC4.ShortAddressMax4 = _viewModel.ShortAddress_4.Max;
            _controlMC4.ShortAddressStatus4 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.ShortAddress_4.Status);
            _controlMC4.ShortAddressStatusMessage4 = _viewModel.ShortAddress_4.StatusMessage;
        }

        /// <summary>
        /// Sends the first set of sixteen gear group values to the control for the current version.
        /// A single status and a single message cover the whole set, so the border reflects all
        /// sixteen groups together and not each group on its own.
        /// </summary>
        private void UpdateGroups()
        {
            if (_viewModel.FeatureVersion == 3)
            {
                // GearGroupsStatus is a separate view model property, not a Status member of a
                // parameter object, but it goes through the same conversion as every other status
                // here.
                _controlMC3.GroupStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.GearGroupsStatus);
                _controlMC3.GroupStatusMessage = _viewModel.GearGroupsStatusMessage;

                // The values are copied one to one, and index n on the control always takes
                // GearGroupn from the view model. Each group is its own property, so there is no
                // loop, and renumbering one line would show a group's value under another index.
                _controlMC3.Group0 = _viewModel.GearGroup0;
                _controlMC3.Group1 = _viewModel.GearGroup1;
                _controlMC3.Group2 = _viewModel.GearGroup2;
                _controlMC3.Group3 = _viewModel.GearGroup3;
                _controlMC3.Group4 = _viewModel.GearGroup4;
                _controlMC3.Group5 = _viewModel.GearGroup5;
                _controlMC3.Group6 = _viewModel.GearGroup6;
                _controlMC3.Group7 = _viewModel.GearGroup7;
                _controlMC3.Group8 = _viewModel.GearGroup8;
                _controlMC3.Group9 = _viewModel.GearGroup9;
                _controlMC3.Group10 = _viewModel.GearGroup10;
                _controlMC3.Group11 = _viewModel.GearGroup11;
                _controlMC3.Group12 = _viewModel.GearGroup12;
                _controlMC3.Group13 = _viewModel.GearGroup13;
                _controlMC3.Group14 = _viewModel.GearGroup14;
                _controlMC3.Group15 = _viewModel.GearGroup15;
            }

            else
            {
                // The version is not 3, so the same status, message and sixteen values go to
                // _controlMC4 in the same order.
                _controlMC4.GroupStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.GearGroupsStatus);
                _controlMC4.GroupStatusMessage = _viewModel.GearGroupsStatusMessage;

                _controlMC4.Group0 = _viewModel.GearGroup0;
                _controlMC4.Group1 = _viewModel.GearGroup1;
                _controlMC4.Group2 = _viewModel.GearGroup2;
                _controlMC4.Group3 = _viewModel.GearGroup3;
                _controlMC4.Group4 = _viewModel.GearGroup4;
                _controlMC4.Group5 = _viewModel.GearGroup5;
                _controlMC4.Group6 = _viewModel.GearGroup6;
                _controlMC4.Group7 = _viewModel.GearGroup7;
                _controlMC4.Group8 = _viewModel.GearGroup8;
                _controlMC4.Group9 = _viewModel.GearGroup9;
                _controlMC4.Group10 = _viewModel.GearGroup10;
                _controlMC4.Group11 = _viewModel.GearGroup11;
                _controlMC4.Group12 = _viewModel.GearGroup12;
                _controlMC4.Group13 = _viewModel.GearGroup13;
                _controlMC4.Group14 = _viewModel.GearGroup14;
                _controlMC4.Group15 = _viewModel.GearGroup15;
            }
        }

        /// <summary>
        /// Sends the second set of sixteen gear group values, following the same pattern as
        /// UpdateGroups. The view model's status properties put the 2 without an underscore
        /// (GearGroupsStatus2), while the group values put _2 after the index (GearGroup0_2).
        /// </summary>
        private void UpdateGroups2()
        {
            if (_viewModel.FeatureVersion == 3)
            {
                // Shared status for the second set, converted like every other status. It does not
                // affect the first set's border.
                _controlMC3.GroupStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.GearGroupsStatus2);
                _controlMC3.GroupStatusMessage2 = _viewModel.GearGroupsStatusMessage2;

                // Copied index for index, so Group0_2 through Group15_2 on the control each take
                // the view model value with the same index and suffix.
                _controlMC3.Group0_2 = _viewModel.GearGroup0_2;
                _controlMC3.Group1_2 = _viewModel.GearGroup1_2;
                _controlMC3.Group2_2 = _viewModel.GearGroup2_2;
                _controlMC3.Group3_2 = _viewModel.GearGroup3_2;
                _controlMC3.Group4_2 = _viewModel.GearGroup4_2;
                _controlMC3.Group5_2 = _viewModel.GearGroup5_2;
                _controlMC3.Group6_2 = _viewModel.GearGroup6_2;
                _controlMC3.Group7_2 = _viewModel.GearGroup7_2;
                _controlMC3.Group8_2 = _viewModel.GearGroup8_2;
                _controlMC3.Group9_2 = _viewModel.GearGroup9_2;
                _controlMC3.Group10_2 = _viewModel.GearGroup10_2;
                _controlMC3.Group11_2 = _viewModel.GearGroup11_2;
                _controlMC3.Group12_2 = _viewModel.GearGroup12_2;
                _controlMC3.Group13_2 = _viewModel.GearGroup13_2;
                _controlMC3.Group14_2 = _viewModel.GearGroup14_2;
                _controlMC3.Group15_2 = _viewModel.GearGroup15_2;
            }

            else
            {
                // The version is not 3, so this is the _controlMC4 counterpart of the version 3
                // branch, with the same status, message and sixteen values.
                _controlMC4.GroupStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.GearGroupsStatus2);
                _controlMC4.GroupStatusMessage2 = _viewModel.GearGroupsStatusMessage2;

                _controlMC4.Group0_2 = _viewModel.GearGroup0_2;
                _controlMC4.Group1_2 = _viewModel.GearGroup1_2;
                _controlMC4.Group2_2 = _viewModel.GearGroup2_2;
                _controlMC4.Group3_2 = _viewModel.GearGroup3_2;
                _controlMC4.Group4_2 = _viewModel.GearGroup4_2;
                _controlMC4.Group5_2 = _viewModel.GearGroup5_2;
                _controlMC4.Group6_2 = _viewModel.GearGroup6_2;
                _controlMC4.Group7_2 = _viewModel.GearGroup7_2;
                _controlMC4.Group8_2 = _viewModel.GearGroup8_2;
                _controlMC4.Group9_2 = _viewModel.GearGroup9_2;
                _controlMC4.Group10_2 = _viewModel.GearGroup10_2;
                _controlMC4.Group11_2 = _viewModel.GearGroup11_2;
                _controlMC4.Group12_2 = _viewModel.GearGroup12_2;
                _controlMC4.Group13_2 = _viewModel.GearGroup13_2;
                _controlMC4.Group14_2 = _viewModel.GearGroup14_2;
                _controlMC4.Group15_2 = _viewModel.GearGroup15_2;
            }
        }
    }
}
