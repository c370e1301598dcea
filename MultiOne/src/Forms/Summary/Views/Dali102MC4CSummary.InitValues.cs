/*
 * Fills a summary view's read-only labels from a view model that holds settings for four parallel
 * channels, turning each setting into text for a Windows Forms Label. Each channel gets the same
 * fixed set of fields: power-on level, system failure level, min and max level, fade rate and
 * time, extended fade time base and multiplier, operating mode, short address, sixteen scenes and
 * sixteen groups. Data only flows from the view model to the controls; nothing here writes back.
 * The shared state is the inherited _viewModel field, which is read and cast again on every line,
 * and the MASK value inherited from the class hierarchy.
 */
using System.Windows.Forms;
using FeatureDali102MC;

namespace MultiOne.Forms.Summary.Views
{
    internal partial class Dali102MC4CSummary : SummaryBase
    {
        /// <summary>
        /// Overrides the base class hook and seals it, so classes derived from this summary cannot
        /// replace how the labels are filled. It runs as one straight sequence of assignments with
        /// no branching between channels. Every line casts _viewModel to Dali102MCViewModelData, so
        /// the view model must be that type (or derive from it) before this runs. Otherwise the
        /// first cast throws InvalidCastException and no label changes. If _viewModel is null, the
        /// cast yields null and the first member access throws NullReferenceException instead.
        /// </summary>
        protected override sealed void InitValues()
        {

            // Power-on level is one of the two settings per channel compared against MASK. When
            // the stored value equals MASK, the label text comes from MASK's own ToString instead
            // of the property's, so the formatting follows MASK's type. Any other value is printed
            // as is. For example, a stored value that differs from MASK, such as 100, is shown as
            // "100".
            lblPowerOnLevelValue.Text = ((Dali102MCViewModelData)_viewModel).PowerOnLevel.Value == MASK ? MASK.ToString() : ((Dali102MCViewModelData)_viewModel).PowerOnLevel.Value.ToString();
            // Uses the same MASK comparison as the power-on level. These two fields are the only
            // ones in each channel with this check; every other field is printed straight from its
            // Value.
            lblSystemFailureLevelValue.Text = ((Dali102MCViewModelData)_viewModel).SystemFailureLevel.Value == MASK ? MASK.ToString() : ((Dali102MCViewModelData)_viewModel).SystemFailureLevel.Value.ToString();
            // Min and max level are shown without any range check or comparison with each other.
            // If the view model holds a min above the max, both numbers are shown as stored.
            lblMinLevelValue.Text = ((Dali102MCViewModelData)_viewModel).MinLevel.Value.ToString();
            lblMaxLevelValue.Text = ((Dali102MCViewModelData)_viewModel).MaxLevel.Value.ToString();
            // Fade rate and fade time are separate fields with their own labels and are not
            // combined here. Each label shows the raw stored value, not a converted duration.
            lblFadeRateValue.Text = ((Dali102MCViewModelData)_viewModel).FadeRate.Value.ToString();
            lblFadeTimeValue.Text = ((Dali102MCViewModelData)_viewModel).FadeTime.Value.ToString();
            // The extended fade time base and multiplier are also shown as two raw values, and no
            // product is computed. The multiplier label's name is spelled
            // lblExtendedFadeTimeMutiplierValue in this first channel, unlike the later channels,
            // so search for that exact spelling when changing it.
            lblExtendedFadeTimeBaseValue.Text = ((Dali102MCViewModelData)_viewModel).ExtendedFadeTimeBase.Value.ToString();
            lblExtendedFadeTimeMutiplierValue.Text = ((Dali102MCViewModelData)_viewModel).ExtendedFadeTimeMultiplier.Value.ToString();
            // Operating mode and short address are printed through Value.ToString, so whatever the
            // Value type's ToString returns is what the user sees. No lookup table or name mapping
            // is applied.
            lblOperatingModeValue.Text = ((Dali102MCViewModelData)_viewModel).OperatingMode.Value.ToString();
            lblShortAddressValue.Text = ((Dali102MCViewModelData)_viewModel).ShortAddress.Value.ToString();
            // Scenes 0 to 15 map one to one onto lblScene0Value to lblScene15Value. Each scene
            // property is unwrapped through .Value like the level fields, so adding or renaming a
            // scene means editing both the designer label and this line.
            lblScene0Value.Text = ((Dali102MCViewModelData)_viewModel).Scene0.Value.ToString();
            lblScene1Value.Text = ((Dali102MCViewModelData)_viewModel).Scene1.Value.ToString();
            lblScene2Value.Text = ((Dali102MCViewModelData)_viewModel).Scene2.Value.ToString();
            lblScene3Value.Text = ((Dali102MCViewModelData)_viewModel).Scene3.Value.ToString();
            lblScene4Value.Text = ((Dali102MCViewModelData)_viewModel).Scene4.Value.ToString();
            lblScene5Value.Text = ((Dali102MCViewModelData)_viewModel).Scene5.Value.ToString();
            lblScene6Value.Text = ((Dali102MCViewModelData)_viewModel).Scene6.Value.ToString();
            lblScene7Value.Text = ((Dali102MCViewModelData)_viewModel).Scene7.Value.ToString();
            lblScene8Value.Text = ((Dali102MCViewModelData)_viewModel).Scene8.Value.ToString();
            lblScene9Value.Text = ((Dali102MCViewModelData)_viewModel).Scene9.Value.ToString();
            lblScene10Value.Text = ((Dali102MCViewModelData)_viewModel).Scene10.Value.ToString();
            lblScene11Value.Text = ((Dali102MCViewModelData)_viewModel).Scene11.Value.ToString();
            lblScene12Value.Text = ((Dali102MCViewModelData)_viewModel).Scene12.Value.ToString();
            lblScene13Value.Text = ((Dali102MCViewModelData)_viewModel).Scene13.Value.ToString();
            lblScene14Value.Text = ((Dali102MCViewModelData)_viewModel).Scene14.Value.ToString();
            // This is the last scene of the first channel. After it the code switches from
            // Value-wrapped settings to the group properties, which are read differently.
            lblScene15Value.Text = ((Dali102MCViewModelData)_viewModel).Scene15.Value.ToString();
            // Group properties are converted directly with ToString and not through .Value, unlike
            // every other field. The label therefore shows whatever that property's type returns
            // from ToString, which may differ in format from the scene and level labels.
            lblGroup0Value.Text = ((Dali102MCViewModelData)_viewModel).GearGroup0.ToString();
            lblGroup1Value.Text = ((Dali102MCViewModelData)_viewModel).GearGroup1.ToString();
            lblGroup2Value.Text = ((Dali102MCViewModelData)_viewModel).GearGroup2.ToString();
            lblGroup3Value.Text = ((Dali102MCViewModelData)_viewModel).GearGroup3.ToString();
            lblGroup4Value.Text = ((Dali102MCViewModelData)_viewModel).GearGroup4.ToString();
            lblGroup5Value.Text = ((Dali102MCViewModelData)_viewModel).GearGroup5.ToString();
            lblGroup6Value.Text = ((Dali102MCViewModelData)_viewModel).GearGroup6.ToString();
            lblGroup7Value.Text = ((Dali102MCViewModelData)_viewModel).GearGroup7.ToString();
            lblGroup8Value.Text = ((Dali102MCViewModelData)_viewModel).GearGroup8.ToString();
            lblGroup9Value.Text = ((Dali102MCViewModelData)_viewModel).GearGroup9.ToString();
            lblGroup10Value.Text = ((Dali102MCViewModelData)_viewModel).GearGroup10.ToString();
            lblGroup11Value.Text = ((Dali102MCViewModelData)_viewModel).GearGroup11.ToString();
            lblGroup12Value.Text = ((Dali102MCViewModelData)_viewModel).GearGroup12.ToString();
            lblGroup13Value.Text = ((Dali102MCViewModelData)_viewModel).GearGroup13.ToString();
            lblGroup14Value.Text = ((Dali102MCViewModelData)_viewModel).GearGroup14.ToString();
            // This ends the first channel. The next three blocks repeat the same field order for
            // channels 2, 3 and 4, using view model properties with the suffix _2, _3 and _4.
            lblGroup15Value.Text = ((Dali102MCViewModelData)_viewModel).GearGroup15.ToString();
            // The second channel's power-on property is named PowerOnLevel_MC_2 rather than
            // following the plain _2 suffix used by the other fields. The same MASK test as in the
            // first channel decides the text.
            lblPowerOnLevelValue2.Text = ((Dali102MCViewModelData)_viewModel).PowerOnLevel_MC_2.Value == MASK ? MASK.ToString() : ((Dali102MCViewModelData)_viewModel).PowerOnLevel_MC_2.Value.ToString();
            // The system failure level of the second channel follows the same MASK rule as the
            // first channel's.
            lblSystemFailureLevelValue2.Text = ((Dali102MCViewModelData)_viewModel).SystemFailureLevel_2.Value == MASK ? MASK.ToString() : ((Dali102MCViewModelData)_viewModel).SystemFailureLevel_2.Value.ToString();
            // From here on, the labels of the second channel end in Value2. Each one is paired
            // with the matching _2 property, in the same order as the first channel.
            lblMinLevelValue2.Text = ((Dali102MCViewModelData)_viewModel).MinLevel_2.Value.ToString();
            lblMaxLevelValue2.Text = ((Dali102MCViewModelData)_viewModel).MaxLevel_2.Value.ToString();
            lblFadeRateValue2.Text = ((Dali102MCViewModelData)_viewModel).FadeRate_2.Value.ToString();
            lblFadeTimeValue2.Text = ((Dali102MCViewModelData)_viewModel).FadeTime_2.Value.ToString();
            lblExtendedFadeTimeBaseValue2.Text = ((Dali102MCViewModelData)_viewModel).ExtendedFadeTimeBase_2.Value.ToString();
            lblExtendedFadeTimeMultiplierValue2.Text = ((Dali102MCViewModelData)_viewModel).ExtendedFadeTimeMultiplier_2.Value.ToString();
            lblOperatingModeValue2.Text = ((Dali102MCViewModelData)_viewModel).OperatingMode_2.Value.ToString();
            lblShortAddressValue2.Text = ((Dali102MCViewModelData)_viewModel).ShortAddress_2.Value.ToString();
            // The second channel's scene labels use the pattern lblSceneN_Value2, with an
            // underscore that the first channel's labels lack. The property order is still 0 to
            // 15.
            lblScene0_Value2.Text = ((Dali102MCViewModelData)_viewModel).Scene0_2.Value.ToString();
            lblScene1_Value2.Text = ((Dali102MCViewModelData)_viewModel).Scene1_2.Value.ToString();
            lblScene2_Value2.Text = ((Dali102MCViewModelData)_viewModel).Scene2_2.Value.ToString();
            lblScene3_Value2.Text = ((Dali102MCViewModelData)_viewModel).Scene3_2.Value.ToString();
            lblScene4_Value2.Text = ((Dali102MCViewModelData)_viewModel).Scene4_2.Value.ToString();
            lblScene5_Value2.Text = ((Dali102MCViewModelData)_viewModel).Scene5_2.Value.ToString();
            lblScene6_Value2.Text = ((Dali102MCViewModelData)_viewModel).Scene6_2.Value.ToString();
            lblScene7_Value2.Text = ((Dali102MCViewModelData)_viewModel).Scene7_2.Value.ToString();
            lblScene8_Value2.Text = ((Dali102MCViewModelData)_viewModel).Scene8_2.Value.ToString();
            lblScene9_Value2.Text = ((Dali102MCViewModelData)_viewModel).Scene9_2.Value.ToString();
            lblScene10_Value2.Text = ((Dali102MCViewModelData)_viewModel).Scene10_2.Value.ToString();
            lblScene11_Value2.Text = ((Dali102MCViewModelData)_viewModel).Scene11_2.Value.ToString();
            lblScene12_Value2.Text = ((Dali102MCViewModelData)_viewModel).Scene12_2.Value.ToString();
            lblScene13_Value2.Text = ((Dali102MCViewModelData)_viewModel).Scene13_2.Value.ToString();
            lblScene14_Value2.Text = ((Dali102MCViewModelData)_viewModel).Scene14_2.Value.ToString();
            lblScene15_Value2.Text = ((Dali102MCViewModelData)_viewModel).Scene15_2.Value.ToString();
            // The groups of the second channel are again read without .Value. The label names
            // follow lblGroupN_Value2.
            lblGroup0_Value2.Text = ((Dali102MCViewModelData)_viewModel).GearGroup0_2.ToString();
            lblGroup1_Value2.Text = ((Dali102MCViewModelData)_viewModel).GearGroup1_2.ToString();
            lblGroup2_Value2.Text = ((Dali102MCViewModelData)_viewModel).GearGroup2_2.ToString();
            lblGroup3_Value2.Text = ((Dali102MCViewModelData)_viewModel).GearGroup3_2.ToString();
            lblGroup4_Value2.Text = ((Dali102MCViewModelData)_viewModel).GearGroup4_2.ToString();
            lblGroup5_Value2.Text = ((Dali102MCViewModelData)_viewModel).GearGroup5_2.ToString();
            lblGroup6_Value2.Text = ((Dali102MCViewModelData)_viewModel).GearGroup6_2.ToString();
            lblGroup7_Value2.Text = ((Dali102MCViewModelData)_viewModel).GearGroup7_2.ToString();
            lblGroup8_Value2.Text = ((Dali102MCViewModelData)_viewModel).GearGroup8_2.ToString();
            lblGroup9_Value2.Text = ((Dali102MCViewModelData)_viewModel).GearGroup9_2.ToString();
            lblGroup10_Value2.Text = ((Dali102MCViewModelData)_viewModel).GearGroup10_2.ToString();
            lblGroup11_Value2.Text = ((Dali102MCViewModelData)_viewModel).GearGroup11_2.ToString();
            lblGroup12_Value2.Text = ((Dali102MCViewModelData)_viewModel).GearGroup12_2.ToString();
            lblGroup13_Value2.Text = ((Dali102MCViewModelData)_viewModel).GearGroup13_2.ToString();
            lblGroup14_Value2.Text = ((Dali102MCViewModelData)_viewModel).GearGroup14_2.ToString();
            // This last assignment completes the second channel. If any property object above was
            // null, the exception stops the method and all labels after it keep their previous
            // text.
            lblGroup15_Value2.Text = ((Dali102MCViewModelData)_viewModel).GearGroup15_2.ToString();
            // The third channel repeats the MASK rule, using PowerOnLevel_MC_3 and labels ending
            // in Value3.
            lblPowerOnLevelValue3.Text = ((Dali102MCViewModelData)_viewModel).PowerOnLevel_MC_3.Value == MASK ? MASK.ToString() : ((Dali102MCViewModelData)_viewModel).PowerOnLevel_MC_3.Value.ToString();
            // Same MASK handling for the third channel's system failure level.
            lblSystemFailureLevelValue3.Text = ((Dali102MCViewModelData)_viewModel).SystemFailureLevel_3.Value == MASK ? MASK.ToString() : ((Dali102MCViewModelData)_viewModel).SystemFailureLevel_3.Value.ToString();
            lblMinLevelValue3.Text = ((Dali102MCViewModelData)_viewModel).MinLevel_3.Value.ToString();
            lblMaxLevelValue3.Text = ((Dali102MCViewModelData)_viewModel).MaxLevel_3.Value.ToString();
            lblFadeRateValue3.Text = ((Dali102MCViewModelData)_viewModel).FadeRate_3.Value.ToString();
            lblFadeTimeValue3.Text = ((Dali102MCViewModelData)_viewModel).FadeTime_3.Value.ToString();
            lblExtendedFadeTimeBaseValue3.Text = ((Dali102MCViewModelData)_viewModel).ExtendedFadeTimeBase_3.Value.ToString();
            lblExtendedFadeTimeMultiplierValue3.Text = ((Dali102MCViewModelData)_viewModel).ExtendedFadeTimeMultiplier_3.Value.ToString();
            lblOperatingModeValue3.Text = ((Dali102MCViewModelData)_viewModel).OperatingMode_3.Value.ToString();
            lblShortAddressValue3.Text = ((Dali102MCViewModelData)_viewModel).ShortAddress_3.Value.ToString();
            // The scene labels of the third channel follow lblSceneN_Value3 and map onto the
            // Scene0_3 to Scene15_3 properties.
            lblScene0_Value3.Text = ((Dali102MCViewModelData)_viewModel).Scene0_3.Value.ToString();
            lblScene1_Value3.Text = ((Dali102MCViewModelData)_viewModel).Scene1_3.Value.ToString();
            lblScene2_Value3.Text = ((Dali102MCViewModelData)_viewModel).Scene2_3.Value.ToString();
            lblScene3_Value3.Text = ((Dali102MCViewModelData)_viewModel).Scene3_3.Value.ToString();
            lblScene4_Value3.Text = ((Dali102MCViewModelData)_viewModel).Scene4_3.Value.ToString();
            lblScene5_Value3.Text = ((Dali102MCViewModelData)_viewModel).Scene5_3.Value.ToString();
            lblScene6_Value3.Text = ((Dali102MCViewModelData)_viewModel).Scene6_3.Value.ToString();
            lblScene7_Value3.Text = ((Dali102MCViewModelData)_viewModel).Scene7_3.Value.ToString();
            lblScene8_Value3.Text = ((Dali102MCViewModelData)_viewModel).Scene8_3.Value.ToString();
            lblScene9_Value3.Text = ((Dali102MCViewModelData)_viewModel).Scene9_3.Value.ToString();
            lblScene10_Value3.Text = ((Dali102MCViewModelData)_viewModel).Scene10_3.Value.ToString();
            lblScene11_Value3.Text = ((Dali102MCViewModelData)_viewModel).Scene11_3.Value.ToString();
            lblScene12_Value3.Text = ((Dali102MCViewModelData)_viewModel).Scene12_3.Value.ToString();
            lblScene13_Value3.Text = ((Dali102MCViewModelData)_viewModel).Scene13_3.Value.ToString();
            lblScene14_Value3.Text = ((Dali102MCViewModelData)_viewModel).Scene14_3.Value.ToString();
            lblScene15_Value3.Text = ((Dali102MCViewModelData)_viewModel).Scene15_3.Value.ToString();
            // The group labels of the third channel drop the Value part and are named lblGroupN_3,
            // so their names do not match the scene label pattern of this channel. Each shows
            // GearGroupN_3.ToString().
            lblGroup0_3.Text = ((Dali102MCViewModelData)_viewModel).GearGroup0_3.ToString();
            lblGroup1_3.Text = ((Dali102MCViewModelData)_viewModel).GearGroup1_3.ToString();
            lblGroup2_3.Text = ((Dali102MCViewModelData)_viewModel).GearGroup2_3.ToString();
            lblGroup3_3.Text = ((Dali102MCViewModelData)_viewModel).GearGroup3_3.ToString();
            lblGroup4_3.Text = ((Dali102MCViewModelData)_viewModel).GearGroup4_3.ToString();
            lblGroup5_3.Text = ((Dali102MCViewModelData)_viewModel).GearGroup5_3.ToString();
            lblGroup6_3.Text = ((Dali102MCViewModelData)_viewModel).GearGroup6_3.ToString();
            lblGroup7_3.Text = ((Dali102MCViewModelData)_viewModel).GearGroup7_3.ToString();
            lblGroup8_3.Text = ((Dali102MCViewModelData)_viewModel).GearGroup8_3.ToString();
            lblGroup9_3.Text = ((Dali102MCViewModelData)_viewModel).GearGroup9_3.ToString();
            lblGroup10_3.Text = ((Dali102MCViewModelData)_viewModel).GearGroup10_3.ToString();
            lblGroup11_3.Text = ((Dali102MCViewModelData)_viewModel).GearGroup11_3.ToString();
            lblGroup12_3.Text = ((Dali102MCViewModelData)_viewModel).GearGroup12_3.ToString();
            lblGroup13_3.Text = ((Dali102MCViewModelData)_viewModel).GearGroup13_3.ToString();
            lblGroup14_3.Text = ((Dali102MCViewModelData)_viewModel).GearGroup14_3.ToString();
            lblGroup15_3.Text = ((Dali102MCViewModelData)_viewModel).GearGroup15_3.ToString();
            // The fourth and last channel starts here. It uses PowerOnLevel_MC_4 with the same
            // MASK substitution and labels ending in Value4.
            lblPowerOnLevelValue4.Text = ((Dali102MCViewModelData)_viewModel).PowerOnLevel_MC_4.Value == MASK ? MASK.ToString() : ((Dali102MCViewModelData)_viewModel).PowerOnLevel_MC_4.Value.ToString();
            lblSystemFailureLevelValue4.Text = ((Dali102MCViewModelData)_viewModel).SystemFailureLevel_4.Value == MASK ? MASK.ToString() : ((Dali102MCViewModelData)_viewModel).SystemFailureLevel_4.Value.ToString();
            // The level, fade, mode and address fields of the fourth channel are copied in the
            // same order as the other channels. Each label ends in Value4 and each property ends
            // in _4.
            lblMinLevelValue4.Text = ((Dali102MCViewModelData)_viewModel).MinLevel_4.Value.ToString();
            lblMaxLevelValue4.Text = ((Dali102MCViewModelData)_viewModel).MaxLevel_4.Value.ToString();
            lblFadeRateValue4.Text = ((Dali102MCViewModelData)_viewModel).FadeRate_4.Value.ToString();
            lblFadeTimeValue4.Text = ((Dali102MCViewModelData)_viewModel).FadeTime_4.Value.ToString();
            lblExtendedFadeTimeBaseValue4.Text = ((Dali102MCViewModelData)_viewModel).ExtendedFadeTimeBase_4.Value.ToString();
            lblExtendedFadeTimeMultiplierValue4.Text = ((Dali102MCViewModelData)_viewModel).ExtendedFadeTimeMultiplier_4.Value.ToString();
            lblOperatingModeValue4.Text = ((Dali102MCViewModelData)_viewModel).OperatingMode_4.Value.ToString();
            lblShortAddressValue4.Text = ((Dali102MCViewModelData)_viewModel).ShortAddress_4.Value.ToString();
            // The fourth channel's scene labels follow lblSceneN_Value4 for scenes 0 to 15.
            lblScene0_Value4.Text = ((Dali102MCViewModelData)_viewModel).Scene0_4.Value.ToString();
            lblScene1_Value4.Text = ((Dali102MCViewModelData)_viewModel).Scene1_4.Value.ToString();
            lblScene2_Value4.Text = ((Dali102MCViewModelData)_viewModel).Scene2_4.Value.ToString();
            lblScene3_Value4.Text = ((Dali102MCViewModelData)_viewModel).Scene3_4.Value.ToString();
            lblScene4_Value4.Text = ((Dali102MCViewModelData)_viewModel).Scene4_4.Value.ToString();
            lblScene5_Value4.Text = ((Dali102MCViewModelData)_viewModel).Scene5_4.Value.ToString();
            lblScene6_Value4.Text = ((Dali102MCViewModelData)_viewModel).Scene6_4.Value.ToString();
            lblScene7_Value4.Text = ((Dali102MCViewModelData)_viewModel).Scene7_4.Value.ToString();
            lblScene8_Value4.Text = ((Dali102MCViewModelData)_viewModel).Scene8_4.Value.ToString();
            lblScene9_Value4.Text = ((Dali102MCViewModelData)_viewModel).Scene9_4.Value.ToString();
            lblScene10_Value4.Text = ((Dali102MCViewModelData)_viewModel).Scene10_4.Value.ToString();
            lblScene11_Value4.Text = ((Dali102MCViewModelData)_viewModel).Scene11_4.Value.ToString();
            lblScene12_Value4.Text = ((Dali102MCViewModelData)_viewModel).Scene12_4.Value.ToString();
            lblScene13_Value4.Text = ((Dali102MCViewModelData)_viewModel).Scene13_4.Value.ToString();
            lblScene14_Value4.Text = ((Dali102MCViewModelData)_viewModel).Scene14_4.Value.ToString();
            lblScene15_Value4.Text = ((Dali102MCViewModelData)_viewModel).Scene15_4.Value.ToString();
            // The group labels of the fourth channel follow the short lblGroupN_4 pattern, like
            // the third channel's. They are read through ToString without .Value.
            lblGroup0_4.Text = ((Dali102MCViewModelData)_viewModel).GearGroup0_4.ToString();
            lblGroup1_4.Text = ((Dali102MCViewModelData)_viewModel).GearGroup1_4.ToString();
            lblGroup2_4.Text = ((Dali102MCViewModelData)_viewModel).GearGroup2_4.ToString();
            lblGroup3_4.Text = ((Dali102MCViewModelData)_viewModel).GearGroup3_4.ToString();
            lblGroup4_4.Text = ((Dali102MCViewModelData)_viewModel).GearGroup4_4.ToString();
            lblGroup5_4.Text = ((Dali102MCViewModelData)_viewModel).GearGroup5_4.ToString();
            lblGroup6_4.Text = ((Dali102MCViewModelData)_viewModel).GearGroup6_4.ToString();
            lblGroup7_4.Text = ((Dali102MCViewModelData)_viewModel).GearGroup7_4.ToString();
            lblGroup8_4.Text = ((Dali102MCViewModelData)_viewModel).GearGroup8_4.ToString();
            lblGroup9_4.Text = ((Dali102MCViewModelData)_viewModel).GearGroup9_4.ToString();
            lblGroup10_4.Text = ((Dali102MCViewModelData)_viewModel).GearGroup10_4.ToString();
            lblGroup11_4.Text = ((Dali102MCViewModelData)_viewModel).GearGroup11_4.ToString();
            lblGroup12_4.Text = ((Dali102MCViewModelData)_viewModel).GearGroup12_4.ToString();
            lblGroup13_4.Text = ((Dali102MCViewModelData)_viewModel).GearGroup13_4.ToString();
            lblGroup14_4.Text = ((Dali102MCViewModelData)_viewModel).GearGroup14_4.ToString();
            // This final assignment fills the last of the sixteen group labels of the fourth
            // channel. Nothing runs after it, so the method leaves no further state beyond the
            // label texts it has set.
            lblGroup15_4.Text = ((Dali102MCViewModelData)_viewModel).GearGroup15_4.ToString();
        }
    }
}
