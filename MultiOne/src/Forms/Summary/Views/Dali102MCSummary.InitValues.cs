/*
 * Copies settings from the summary view model into the text of the form's value labels, one label
 * per setting. The settings come in three parallel blocks: the first reads unsuffixed view-model
 * members, the second members ending in _2, and the third members ending in _3. Each block fills
 * its own labels in the same order: power-on and system-failure levels, min and max levels, fade
 * rate and time, extended fade time base and multiplier, operating mode, short address, sixteen
 * scenes and sixteen gear groups. Nothing is written back to the view model, so the labels show
 * only the values present when the method runs.
 */
using MultiOne.Forms.Summary;
using FeatureDali102MC;

namespace MultiOne.Forms.Summary.Views
{
    internal partial class Dali102MCSummary : SummaryBase
    {
        /// <summary>
        /// Sealed override of the base summary's InitValues hook, so any subclass inherits this
        /// exact label filling. It is a single pass of plain assignments with no checks. If
        /// _viewModel is null, the first line throws before any label changes. If a later read
        /// throws, the labels already set keep their new text and the rest keep their old text.
        /// Adding a setting means adding a label and one more assignment in each of the three
        /// blocks.
        /// </summary>
        protected sealed override void InitValues()
        {
            // Both level rows compare the value to MASK first. When they match, the text is built
            // from MASK itself, and otherwise from the value's own ToString. For example, a value
            // of 200 that differs from MASK shows "200". The other rows have no such branch, so
            // keep this comparison on both level rows in all three blocks when editing.
            lblPowerOnLevelValue.Text = _viewModel.PowerOnLevel.Value == MASK ? MASK.ToString() : _viewModel.PowerOnLevel.Value.ToString();
            lblSystemFailureLevelValue.Text = _viewModel.SystemFailureLevel.Value == MASK ? MASK.ToString() : _viewModel.SystemFailureLevel.Value.ToString();
            // The remaining rows of each block show the Value of the view-model property through
            // its default ToString, with no range check or formatting.
            lblMinLevelValue.Text = _viewModel.MinLevel.Value.ToString();
            lblMaxLevelValue.Text = _viewModel.MaxLevel.Value.ToString();
            lblFadeRateValue.Text = _viewModel.FadeRate.Value.ToString();
            lblFadeTimeValue.Text = _viewModel.FadeTime.Value.ToString();
            // Base and multiplier are shown as two separate raw values, and no combined fade time
            // is worked out here. The first block's multiplier label is named
            // lblExtendedFadeTimeMutiplierValue, spelled as it stands, so search for that exact
            // name.
            lblExtendedFadeTimeBaseValue.Text = _viewModel.ExtendedFadeTimeBase.Value.ToString();
            lblExtendedFadeTimeMutiplierValue.Text = _viewModel.ExtendedFadeTimeMultiplier.Value.ToString();
            lblOperatingModeValue.Text = _viewModel.OperatingMode.Value.ToString();
            lblShortAddressValue.Text = _viewModel.ShortAddress.Value.ToString();
            // Scenes 0 to 15 fill sixteen labels, one per scene index, in ascending order.
            lblScene0Value.Text = _viewModel.Scene0.Value.ToString();
            lblScene1Value.Text = _viewModel.Scene1.Value.ToString();
            lblScene2Value.Text = _viewModel.Scene2.Value.ToString();
            lblScene3Value.Text = _viewModel.Scene3.Value.ToString();
            lblScene4Value.Text = _viewModel.Scene4.Value.ToString();
            lblScene5Value.Text = _viewModel.Scene5.Value.ToString();
            lblScene6Value.Text = _viewModel.Scene6.Value.ToString();
            lblScene7Value.Text = _viewModel.Scene7.Value.ToString();
            lblScene8Value.Text = _viewModel.Scene8.Value.ToString();
            lblScene9Value.Text = _viewModel.Scene9.Value.ToString();
            lblScene10Value.Text = _viewModel.Scene10.Value.ToString();
            lblScene11Value.Text = _viewModel.Scene11.Value.ToString();
            lblScene12Value.Text = _viewModel.Scene12.Value.ToString();
            lblScene13Value.Text = _viewModel.Scene13.Value.ToString();
            lblScene14Value.Text = _viewModel.Scene14.Value.ToString();
            lblScene15Value.Text = _viewModel.Scene15.Value.ToString();
            // Unlike the other rows, gear groups are formatted from the property itself, not from
            // a Value member. The text shown is whatever ToString of that property's type returns.
            lblGroup0Value.Text = _viewModel.GearGroup0.ToString();
            lblGroup1Value.Text = _viewModel.GearGroup1.ToString();
            lblGroup2Value.Text = _viewModel.GearGroup2.ToString();
            lblGroup3Value.Text = _viewModel.GearGroup3.ToString();
            lblGroup4Value.Text = _viewModel.GearGroup4.ToString();
            lblGroup5Value.Text = _viewModel.GearGroup5.ToString();
            lblGroup6Value.Text = _viewModel.GearGroup6.ToString();
            lblGroup7Value.Text = _viewModel.GearGroup7.ToString();
            lblGroup8Value.Text = _viewModel.GearGroup8.ToString();
            lblGroup9Value.Text = _viewModel.GearGroup9.ToString();
            lblGroup10Value.Text = _viewModel.GearGroup10.ToString();
            lblGroup11Value.Text = _viewModel.GearGroup11.ToString();
            lblGroup12Value.Text = _viewModel.GearGroup12.ToString();
            lblGroup13Value.Text = _viewModel.GearGroup13.ToString();
            lblGroup14Value.Text = _viewModel.GearGroup14.ToString();
            lblGroup15Value.Text = _viewModel.GearGroup15.ToString();

            // The second block reads the _2 members and sets labels with a trailing 2. Its
            // power-on level comes from PowerOnLevel_MC_2, not PowerOnLevel_2.
            lblPowerOnLevelValue2.Text = _viewModel.PowerOnLevel_MC_2.Value == MASK ? MASK.ToString() : _viewModel.PowerOnLevel_MC_2.Value.ToString();
            lblSystemFailureLevelValue2.Text = _viewModel.SystemFailureLevel_2.Value == MASK ? MASK.ToString() : _viewModel.SystemFailureLevel_2.Value.ToString();
            lblMinLevelValue2.Text = _viewModel.MinLevel_2.Value.ToString();
            lblMaxLevelValue2.Text = _viewModel.MaxLevel_2.Value.ToString();
            lblFadeRateValue2.Text = _viewModel.FadeRate_2.Value.ToString();
            lblFadeTimeValue2.Text = _viewModel.FadeTime_2.Value.ToString();
            lblExtendedFadeTimeBaseValue2.Text = _viewModel.ExtendedFadeTimeBase_2.Value.ToString();
            // In this block the label is spelled lblExtendedFadeTimeMultiplierValue2, which
            // differs from the first block's label name.
            lblExtendedFadeTimeMultiplierValue2.Text = _viewModel.ExtendedFadeTimeMultiplier_2.Value.ToString();
            lblOperatingModeValue2.Text = _viewModel.OperatingMode_2.Value.ToString();
            lblShortAddressValue2.Text = _viewModel.ShortAddress_2.Value.ToString();
            // Scene labels here follow the lblSceneN_Value2 pattern rather than lblSceneNValue2.
            lblScene0_Value2.Text = _viewModel.Scene0_2.Value.ToString();
            lblScene1_Value2.Text = _viewModel.Scene1_2.Value.ToString();
            lblScene2_Value2.Text = _viewModel.Scene2_2.Value.ToString();
            lblScene3_Value2.Text = _viewModel.Scene3_2.Value.ToString();
            lblScene4_Value2.Text = _viewModel.Scene4_2.Value.ToString();
            lblScene5_Value2.Text = _viewModel.Scene5_2.Value.ToString();
            lblScene6_Value2.Text = _viewModel.Scene6_2.Value.ToString();
            lblScene7_Value2.Text = _viewModel.Scene7_2.Value.ToString();
            lblScene8_Value2.Text = _viewModel.Scene8_2.Value.ToString();
            lblScene9_Value2.Text = _viewModel.Scene9_2.Value.ToString();
            lblScene10_Value2.Text = _viewModel.Scene10_2.Value.ToString();
            lblScene11_Value2.Text = _viewModel.Scene11_2.Value.ToString();
            lblScene12_Value2.Text = _viewModel.Scene12_2.Value.ToString();
            lblScene13_Value2.Text = _viewModel.Scene13_2.Value.ToString();
            lblScene14_Value2.Text = _viewModel.Scene14_2.Value.ToString();
            lblScene15_Value2.Text = _viewModel.Scene15_2.Value.ToString();
            // Group labels follow lblGroupN_Value2. As in the first block, they take the text of
            // the whole GearGroupN_2 property.
            lblGroup0_Value2.Text = _viewModel.GearGroup0_2.ToString();
            lblGroup1_Value2.Text = _viewModel.GearGroup1_2.ToString();
            lblGroup2_Value2.Text = _viewModel.GearGroup2_2.ToString();
            lblGroup3_Value2.Text = _viewModel.GearGroup3_2.ToString();
            lblGroup4_Value2.Text = _viewModel.GearGroup4_2.ToString();
            lblGroup5_Value2.Text = _viewModel.GearGroup5_2.ToString();
            lblGroup6_Value2.Text = _viewModel.GearGroup6_2.ToString();
            lblGroup7_Value2.Text = _viewModel.GearGroup7_2.ToString();
            lblGroup8_Value2.Text = _viewModel.GearGroup8_2.ToString();
            lblGroup9_Value2.Text = _viewModel.GearGroup9_2.ToString();
            lblGroup10_Value2.Text = _viewModel.GearGroup10_2.ToString();
            lblGroup11_Value2.Text = _viewModel.GearGroup11_2.ToString();
            lblGroup12_Value2.Text = _viewModel.GearGroup12_2.ToString();
            lblGroup13_Value2.Text = _viewModel.GearGroup13_2.ToString();
            lblGroup14_Value2.Text = _viewModel.GearGroup14_2.ToString();
            lblGroup15_Value2.Text = _viewModel.GearGroup15_2.ToString();

            // The third block reads the _3 members, using PowerOnLevel_MC_3 for the power-on row
            // and the same MASK check on both level rows.
            lblPowerOnLevelValue3.Text = _viewModel.PowerOnLevel_MC_3.Value == MASK ? MASK.ToString() : _viewModel.PowerOnLevel_MC_3.Value.ToString();
            lblSystemFailureLevelValue3.Text = _viewModel.SystemFailureLevel_3.Value == MASK ? MASK.ToString() : _viewModel.SystemFailureLevel_3.Value.ToString();
            lblMinLevelValue3.Text = _viewModel.MinLevel_3.Value.ToString();
            lblMaxLevelValue3.Text = _viewModel.MaxLevel_3.Value.ToString();
            lblFadeRateValue3.Text = _viewModel.FadeRate_3.Value.ToString();
            lblFadeTimeValue3.Text = _viewModel.FadeTime_3.Value.ToString();
            lblExtendedFadeTimeBaseValue3.Text = _viewModel.ExtendedFadeTimeBase_3.Value.ToString();
            lblExtendedFadeTimeMultiplierValue3.Text = _viewModel.ExtendedFadeTimeMultiplier_3.Value.ToString();
            lblOperatingModeValue3.Text = _viewModel.OperatingMode_3.Value.ToString();
            lblShortAddressValue3.Text = _viewModel.ShortAddress_3.Value.ToString();
            lblScene0_Value3.Text = _viewModel.Scene0_3.Value.ToString();
            lblScene1_Value3.Text = _viewModel.Scene1_3.Value.ToString();
            lblScene2_Value3.Text = _viewModel.Scene2_3.Value.ToString();
            lblScene3_Value3.Text = _viewModel.Scene3_3.Value.ToString();
            lblScene4_Value3.Text = _viewModel.Scene4_3.Value.ToString();
            lblScene5_Value3.Text = _viewModel.Scene5_3.Value.ToString();
            lblScene6_Value3.Text = _viewModel.Scene6_3.Value.ToString();
            lblScene7_Value3.Text = _viewModel.Scene7_3.Value.ToString();
            lblScene8_Value3.Text = _viewModel.Scene8_3.Value.ToString();
            lblScene9_Value3.Text = _viewModel.Scene9_3.Value.ToString();
            lblScene10_Value3.Text = _viewModel.Scene10_3.Value.ToString();
            lblScene11_Value3.Text = _viewModel.Scene11_3.Value.ToString();
            lblScene12_Value3.Text = _viewModel.Scene12_3.Value.ToString();
            lblScene13_Value3.Text = _viewModel.Scene13_3.Value.ToString();
            lblScene14_Value3.Text = _viewModel.Scene14_3.Value.ToString();
            lblScene15_Value3.Text = _viewModel.Scene15_3.Value.ToString();
            // Group labels in the third block are named lblGroupN_3, without Value, so a search
            // for the Value naming pattern misses them.
            lblGroup0_3.Text = _viewModel.GearGroup0_3.ToString();
            lblGroup1_3.Text = _viewModel.GearGroup1_3.ToString();
            lblGroup2_3.Text = _viewModel.GearGroup2_3.ToString();
            lblGroup3_3.Text = _viewModel.GearGroup3_3.ToString();
            lblGroup4_3.Text = _viewModel.GearGroup4_3.ToString();
            lblGroup5_3.Text = _viewModel.GearGroup5_3.ToString();
            lblGroup6_3.Text = _viewModel.GearGroup6_3.ToString();
            lblGroup7_3.Text = _viewModel.GearGroup7_3.ToString();
            lblGroup8_3.Text = _viewModel.GearGroup8_3.ToString();
            lblGroup9_3.Text = _viewModel.GearGroup9_3.ToString();
            lblGroup10_3.Text = _viewModel.GearGroup10_3.ToString();
            lblGroup11_3.Text = _viewModel.GearGroup11_3.ToString();
            lblGroup12_3.Text = _viewModel.GearGroup12_3.ToString();
            lblGroup13_3.Text = _viewModel.GearGroup13_3.ToString();
            lblGroup14_3.Text = _viewModel.GearGroup14_3.ToString();
            lblGroup15_3.Text = _viewModel.GearGroup15_3.ToString();
        }
    }
}
