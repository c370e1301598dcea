/*
 * Copies parameter state from the view model into the level and fade controls of one of two
 * control instances. Each method checks FeatureVersion: the value 3 selects _controlMC3, and any
 * other value selects _controlMC4. The fourth-set level methods are the exception and write only
 * to _controlMC4. A level method copies the parameter's outer Min and Max, its status converted by
 * ViewUtility.ParameterStatusToBorderStatus, its status message and the cross bounds that tie a
 * set's minimum and maximum together, and it assigns the value last. The fade methods copy value,
 * status and message for four parameters per set, with no cross bounds.
 */
using FeatureDali102MC;

namespace MultiOne.Features.View
{
    internal partial class Dali102MCView : ViewBase
    {
        /// <summary>
        /// Refreshes the first-set maximum level on the active control. It also rewrites both cross
        /// bounds of the pair, so the minimum control's ceiling follows the new maximum.
        /// </summary>
        private void UpdateMaxLevel()
        {
            // Only the exact value 3 picks _controlMC3. A FeatureVersion of 4, 0 or any other
            // number takes the else branch and writes to _controlMC4.
            if (_viewModel.FeatureVersion == 3)
            {
                // The outer range comes from the parameter's own Max and Min, not from the paired
                // minimum level.
                _controlMC3.MaxLevelMax =
                    _viewModel.MaxLevel!.Max;
                _controlMC3.MaxLevelMin =
                    _viewModel.MaxLevel!.Min;
                // The parameter status is converted to the control's border status, and the
                // message is copied unchanged alongside it.
                _controlMC3.MaxLevelStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.MaxLevel.Status);
                _controlMC3.MaxLevelStatusMessage = _viewModel.MaxLevel.StatusMessage;
                // The maximum's inner floor is the current minimum value. For example, with
                // MinLevel.Value 10 and MaxLevel.Value 200, MaxLevelMinInner becomes 10 and
                // MinLevelMaxInner becomes 200.
                _controlMC3.MaxLevelMinInner =
                    _viewModel.MinLevel!.Value;
                _controlMC3.MinLevelMaxInner =
                    _viewModel.MaxLevel!.Value;
                // The value is assigned only after its outer and inner bounds have been written.
                _controlMC3.MaxLevel = _viewModel.MaxLevel!.Value;
            }
            else
            {
                // This branch does the same work as the version-3 branch, using the same property
                // names on _controlMC4.
                _controlMC4.MaxLevelMax =
                    _viewModel.MaxLevel!.Max;
                _controlMC4.MaxLevelMin =
                    _viewModel.MaxLevel!.Min;
                _controlMC4.MaxLevelStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.MaxLevel.Status);
                _controlMC4.MaxLevelStatusMessage = _viewModel.MaxLevel.StatusMessage;
                // The cross bounds read MinLevel as well as MaxLevel, so MinLevel must also be
                // non-null here, or the null-forgiving access throws.
                _controlMC4.MaxLevelMinInner =
                    _viewModel.MinLevel!.Value;
                _controlMC4.MinLevelMaxInner =
                    _viewModel.MaxLevel!.Value;
                _controlMC4.MaxLevel = _viewModel.MaxLevel!.Value;
            }
        }

        /// <summary>
        /// Performs the same refresh for the second set, using the _2 view-model parameters and the
        /// 2-suffixed control properties. Only set-2 properties are written, so the other sets are
        /// left as they were.
        /// </summary>
        private void UpdateMaxLevel2()
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _controlMC3.MaxLevelMax2 =
                    _viewModel.MaxLevel_2!.Max;
                _controlMC3.MaxLevelMin2 =
                    _viewModel.MaxLevel_2!.Min;
                _controlMC3.MaxLevelStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.MaxLevel_2.Status);
                _controlMC3.MaxLevelStatusMessage2 = _viewModel.MaxLevel_2.StatusMessage;
                // The second set's cross bounds are built only from MinLevel_2 and MaxLevel_2, so
                // the coupling stays inside set 2.
                _controlMC3.MaxLevelMinInner2 =
                    _viewModel.MinLevel_2!.Value;
                _controlMC3.MinLevelMaxInner2 =
                    _viewModel.MaxLevel_2!.Value;
                // As in set 1, the value comes after all of its bounds.
                _controlMC3.MaxLevel2 = _viewModel.MaxLevel_2!.Value;
            }
            else
            {
                // The non-3 branch writes the set-2 properties of _controlMC4.
                _controlMC4.MaxLevelMax2 =
                    _viewModel.MaxLevel_2!.Max;
                _controlMC4.MaxLevelMin2 =
                    _viewModel.MaxLevel_2!.Min;
                _controlMC4.MaxLevelStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.MaxLevel_2.Status);
                _controlMC4.MaxLevelStatusMessage2 = _viewModel.MaxLevel_2.StatusMessage;
                _controlMC4.MaxLevelMinInner2 =
                    _viewModel.MinLevel_2!.Value;
                _controlMC4.MinLevelMaxInner2 =
                    _viewModel.MaxLevel_2!.Value;
                _controlMC4.MaxLevel2 = _viewModel.MaxLevel_2!.Value;
            }
        }

        /// <summary>
        /// Performs the same refresh for the third set, using the _3 parameters and the 3-suffixed
        /// properties.
        /// </summary>
        private void UpdateMaxLevel3()
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _controlMC3.MaxLevelMax3 =
                    _viewModel.MaxLevel_3!.Max;
                _controlMC3.MaxLevelMin3 =
                    _viewModel.MaxLevel_3!.Min;
                _controlMC3.MaxLevelStatus3 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.MaxLevel_3.Status);
                _controlMC3.MaxLevelStatusMessage3 = _viewModel.MaxLevel_3.StatusMessage;
                // The set-3 maximum's inner floor is MinLevel_3's value, and the set-3 minimum's
                // inner ceiling is MaxLevel_3's value.
                _controlMC3.MaxLevelMinInner3 =
                    _viewModel.MinLevel_3!.Value;
                _controlMC3.MinLevelMaxInner3 =
                    _viewModel.MaxLevel_3!.Value;
                _controlMC3.MaxLevel3 = _viewModel.MaxLevel_3!.Value;
            }
            else
            {
                // The non-3 branch writes the set-3 properties of _controlMC4.
                _controlMC4.MaxLevelMax3 =
                    _viewModel.MaxLevel_3!.Max;
                _controlMC4.MaxLevelMin3 =
                    _viewModel.MaxLevel_3!.Min;
                _controlMC4.MaxLevelStatus3 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.MaxLevel_3.Status);
                _controlMC4.MaxLevelStatusMessage3 = _viewModel.MaxLevel_3.StatusMessage;
                _controlMC4.MaxLevelMinInner3 =
                    _viewModel.MinLevel_3!.Value;
                _controlMC4.MinLevelMaxInner3 =
                    _viewModel.MaxLevel_3!.Value;
                _controlMC4.MaxLevel3 = _viewModel.MaxLevel_3!.Value;
            }
        }

        /// <summary>
        /// Refreshes the fourth-set maximum with no FeatureVersion check. It always writes to
        /// _controlMC4, whatever the version is.
        /// </summary>
        private void UpdateMaxLevel4()
        {
            _controlMC4.MaxLevelMax4 =
                _viewModel.MaxLevel_4!.Max;
            _controlMC4.MaxLevelMin4 =
                _viewModel.MaxLevel_4!.Min;
            _controlMC4.MaxLevelStatus4 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.MaxLevel_4.Status);
            _controlMC4.MaxLevelStatusMessage4 = _viewModel.MaxLevel_4.StatusMessage;
            // Both MinLevel_4 and MaxLevel_4 must be non-null, because the cross bounds read each
            // of them.
            _controlMC4.MaxLevelMinInner4 =
                _viewModel.MinLevel_4!.Value;
            _controlMC4.MinLevelMaxInner4 =
                _viewModel.MaxLevel_4!.Value;
            // The value is written last, after the bounds, as in the other sets.
            _controlMC4.MaxLevel4 = _viewModel.MaxLevel_4!.Value;
        }

        /// <summary>
        /// Refreshes the first-set minimum level. It writes the same two cross bounds as
        /// UpdateMaxLevel, in the opposite order, so calling either method after one member of the
        /// pair changes leaves both linked bounds current.
        /// </summary>
        private void UpdateMinLevel()
        {
            // The same version split as the maximum-level methods: 3 selects _controlMC3, and
            // everything else selects _controlMC4.
            if (_viewModel.FeatureVersion == 3)
            {
                _controlMC3.MinLevelMax =
                    _viewModel.MinLevel!.Max;
                _controlMC3.MinLevelMin =
                    _viewModel.MinLevel!.Min;
                _controlMC3.MinLevelStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.MinLevel.Status);
                _controlMC3.MinLevelStatusMessage = _viewModel.MinLevel.StatusMessage;
                // For example, if MinLevel rises from 10 to 50 while MaxLevel stays at 200,
                // MinLevelMaxInner stays 200 and MaxLevelMinInner becomes 50. The maximum
                // control's floor then follows the new minimum.
                _controlMC3.MinLevelMaxInner =
                    _viewModel.MaxLevel!.Value;
                _controlMC3.MaxLevelMinInner =
                    _viewModel.MinLevel!.Value;
                // The minimum's value is assigned only after its outer range and both cross
                // bounds.
                _controlMC3.MinLevel = _viewModel.MinLevel!.Value;
            }
            else
            {
                // The non-3 branch writes the same properties on _controlMC4.
                _controlMC4.MinLevelMax =
                    _viewModel.MinLevel!.Max;
                _controlMC4.MinLevelMin =
                    _viewModel.MinLevel!.Min;
                _controlMC4.MinLevelStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.MinLevel.Status);
                _controlMC4.MinLevelStatusMessage = _viewModel.MinLevel.StatusMessage;
                _controlMC4.MinLevelMaxInner =
                    _viewModel.MaxLevel!.Value;
                _controlMC4.MaxLevelMinInner =
                    _viewModel.MinLevel!.Value;
                _controlMC4.MinLevel = _viewModel.MinLevel!.Value;
            }
        }

        /// <summary>
        /// Performs the same minimum refresh for the second set, using MinLevel_2 and MaxLevel_2.
        /// </summary>
        private void UpdateMinLevel2()
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _controlMC3.MinLevelMax2 =
                    _viewModel.MinLevel_2!.Max;
                _controlMC3.MinLevelMin2 =
                    _viewModel.MinLevel_2!.Min;
                _controlMC3.MinLevelStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.MinLevel_2.Status);
                _controlMC3.MinLevelStatusMessage2 = _viewModel.MinLevel_2.StatusMessage;
                // MaxLevel_2 supplies the set-2 minimum's inner ceiling, and MinLevel_2 supplies
                // the set-2 maximum's inner floor.
                _controlMC3.MinLevelMaxInner2 =
                    _viewModel.MaxLevel_2!.Value;
                _controlMC3.MaxLevelMinInner2 =
                    _viewModel.MinLevel_2!.Value;
                _controlMC3.MinLevel2 = _viewModel.MinLevel_2!.Value;
            }
            else
            {
                // The non-3 branch writes the set-2 minimum properties of _controlMC4.
                _controlMC4.MinLevelMax2 =
                    _viewModel.MinLevel_2!.Max;
                _controlMC4.MinLevelMin2 =
                    _viewModel.MinLevel_2!.Min;
                _controlMC4.MinLevelStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.MinLevel_2.Status);
                _controlMC4.MinLevelStatusMessage2 = _viewModel.MinLevel_2.StatusMessage;
                _controlMC4.MinLevelMaxInner2 =
                    _viewModel.MaxLevel_2!.Value;
                _controlMC4.MaxLevelMinInner2 =
                    _viewModel.MinLevel_2!.Value;
                _controlMC4.MinLevel2 = _viewModel.MinLevel_2!.Value;
            }
        }

        /// <summary>
        /// Performs the same minimum refresh for the third set, using MinLevel_3 and MaxLevel_3.
        /// </summary>
        private void UpdateMinLevel3()
        {
            if (_viewModel.FeatureVersion == 3)
            {
                _controlMC3.MinLevelMax3 =
                    _viewModel.MinLevel_3!.Max;
                _controlMC3.MinLevelMin3 =
                    _viewModel.MinLevel_3!.Min;
                _controlMC3.MinLevelStatus3 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.MinLevel_3.Status);
                _controlMC3.MinLevelStatusMessage3 = _viewModel.MinLevel_3.StatusMessage;
                // The cross bounds are rewritten here as well, so the set-3 pair stays linked when
                // only the minimum changes.
                _controlMC3.MinLevelMaxInner3 =
                    _viewModel.MaxLevel_3!.Value;
                _controlMC3.MaxLevelMinInner3 =
                    _viewModel.MinLevel_3!.Value;
                _controlMC3.MinLevel3 = _viewModel.MinLevel_3!.Value;
            }
            else
            {
                // The non-3 branch writes the set-3 minimum properties of _controlMC4.
                _controlMC4.MinLevelMax3 =
                    _viewModel.MinLevel_3!.Max;
                _controlMC4.MinLevelMin3 =
                    _viewModel.MinLevel_3!.Min;
                _controlMC4.MinLevelStatus3 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.MinLevel_3.Status);
                _controlMC4.MinLevelStatusMessage3 = _viewModel.MinLevel_3.StatusMessage;
                _controlMC4.MinLevelMaxInner3 =
                    _viewModel.MaxLevel_3!.Value;
                _controlMC4.MaxLevelMinInner3 =
                    _viewModel.MinLevel_3!.Value;
                _controlMC4.MinLevel3 = _viewModel.MinLevel_3!.Value;
            }
        }


        /// <summary>
        /// Refreshes the fourth-set minimum with no version check. It always targets _controlMC4.
        /// </summary>
        private void UpdateMinLevel4()
        {
            _controlMC4.MinLevelMax4 =
                _viewModel.MinLevel_4!.Max;
            _controlMC4.MinLevelMin4 =
                _viewModel.MinLevel_4!.Min;
            _controlMC4.MinLevelStatus4 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.MinLevel_4.Status);
            _controlMC4.MinLevelStatusMessage4 = _viewModel.MinLevel_4.StatusMessage;
            // The inner ceiling comes from MaxLevel_4 and the inner floor from MinLevel_4,
            // matching UpdateMaxLevel4.
            _controlMC4.MinLevelMaxInner4 =
                _viewModel.MaxLevel_4!.Value;
            _controlMC4.MaxLevelMinInner4 =
                _viewModel.MinLevel_4!.Value;
            // The value is assigned last, after the bounds.
            _controlMC4.MinLevel4 = _viewModel.MinLevel_4!.Value;
        }

        /// <summary>
        /// Copies the four first-set fade parameters (fade time, fade rate, extended fade time base
        /// and extended fade time multiplier) into the active control. Unlike the level methods, it
        /// sets no bounds or cross links, only value, border status and message.
        /// </summary>
        private void UpdateComboBoxes()
        {
            // FeatureVersion 3 selects _controlMC3, and any other value selects _controlMC4.
            if (_viewModel.FeatureVersion == 3)
            {
                // Each parameter is written as value, then converted status, then message. No
                // parameter reads another, so their order relative to each other carries no
                // dependency.
                _controlMC3.FadeTime = _viewModel.FadeTime!.Value;
                _controlMC3.FadeTimeStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FadeTime.Status);
                _controlMC3.FadeTimeStatusMessage = _viewModel.FadeTime.StatusMessage;
                _controlMC3.FadeRate = _viewModel.FadeRate!.Value;
                _controlMC3.FadeRateStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FadeRate.Status);
                _controlMC3.FadeRateStatusMessage = _viewModel.FadeRate.StatusMessage;
                // The extended fade time base and multiplier are separate parameters, each with
                // its own status and message, so either one can carry its own border status.
                _controlMC3.ExtendedFadeTimeBase = _viewModel.ExtendedFadeTimeBase!.Value;
                _controlMC3.ExtendedFadeTimeBaseStatus =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.ExtendedFadeTimeBase.Status);
                _controlMC3.ExtendedFadeTimeBaseStatusMessage = _viewModel.ExtendedFadeTimeBase.StatusMessage;
                _controlMC3.ExtendedFadeTimeMultiplier = _viewModel.ExtendedFadeTimeMultiplier!.Value;
                _controlMC3.ExtendedFadeTimeMultiplierStatus =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.ExtendedFadeTimeMultiplier.Status);
                _controlMC3.ExtendedFadeTimeMultiplierStatusMessage = _viewModel.ExtendedFadeTimeMultiplier.StatusMessage;
            }
            else
            {
                // The non-3 branch copies the same four parameters into _controlMC4.
                _controlMC4.FadeTime = _viewModel.FadeTime!.Value;
                _controlMC4.FadeTimeStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FadeTime.Status);
                _controlMC4.FadeTimeStatusMessage = _viewModel.FadeTime.StatusMessage;
                _controlMC4.FadeRate = _viewModel.FadeRate!.Value;
                _controlMC4.FadeRateStatus = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FadeRate.Status);
                _controlMC4.FadeRateStatusMessage = _viewModel.FadeRate.StatusMessage;
                _controlMC4.ExtendedFadeTimeBase = _viewModel.ExtendedFadeTimeBase!.Value;
                _controlMC4.ExtendedFadeTimeBaseStatus =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.ExtendedFadeTimeBase.Status);
                _controlMC4.ExtendedFadeTimeBaseStatusMessage = _viewModel.ExtendedFadeTimeBase.StatusMessage;
                _controlMC4.ExtendedFadeTimeMultiplier = _viewModel.ExtendedFadeTimeMultiplier!.Value;
                _controlMC4.ExtendedFadeTimeMultiplierStatus =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.ExtendedFadeTimeMultiplier.Status);
                _controlMC4.ExtendedFadeTimeMultiplierStatusMessage = _viewModel.ExtendedFadeTimeMultiplier.StatusMessage;
            }
        }

        /// <summary>
        /// Copies the second set of fade parameters, using the _2 view-model properties and the
        /// 2-suffixed control properties.
        /// </summary>
        private void UpdateComboBoxes2()
        {
            // The same version split applies: 3 selects _controlMC3, and anything else selects
            // _controlMC4.
            if (_viewModel.FeatureVersion == 3)
            {
                _controlMC3.FadeTime2 = _viewModel.FadeTime_2!.Value;
                _controlMC3.FadeTimeStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FadeTime_2.Status);
                _controlMC3.FadeTimeStatusMessage2 = _viewModel.FadeTime_2.StatusMessage;
                _controlMC3.FadeRate2 = _viewModel.FadeRate_2!.Value;
                _controlMC3.FadeRateStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FadeRate_2.Status);
                _controlMC3.FadeRateStatusMessage2 = _viewModel.FadeRate_2.StatusMessage;
                // Each _2 parameter is dereferenced with the null-forgiving operator, so a null
                // one throws here rather than being skipped.
                _controlMC3.ExtendedFadeTimeBase2 = _viewModel.ExtendedFadeTimeBase_2!.Value;
                _controlMC3.ExtendedFadeTimeBaseStatus2 =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.ExtendedFadeTimeBase_2.Status);
                _controlMC3.ExtendedFadeTimeBaseStatusMessage2 = _viewModel.ExtendedFadeTimeBase_2.StatusMessage;
                // The multiplier's status and message come from ExtendedFadeTimeMultiplier_2
                // alone, independent of the base.
                _controlMC3.ExtendedFadeTimeMultiplier2 = _viewModel.ExtendedFadeTimeMultiplier_2!.Value;
                _controlMC3.ExtendedFadeTimeMultiplierStatus2 =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.ExtendedFadeTimeMultiplier_2.Status);
                _controlMC3.ExtendedFadeTimeMultiplierStatusMessage2 =
                    _viewModel.ExtendedFadeTimeMultiplier_2.StatusMessage;
            }
            else
            {
                // The non-3 branch writes the set-2 fade properties of _controlMC4.
                _controlMC4.FadeTime2 = _viewModel.FadeTime_2!.Value;
                _controlMC4.FadeTimeStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FadeTime_2.Status);
                _controlMC4.FadeTimeStatusMessage2 = _viewModel.FadeTime_2.StatusMessage;
                _controlMC4.FadeRate2 = _viewModel.FadeRate_2!.Value;
                _controlMC4.FadeRateStatus2 = ViewUtility.ParameterStatusToBorderStatus(_viewModel.FadeRate_2.Status);
                _controlMC4.FadeRateStatusMessage2 = _viewModel.FadeRate_2.StatusMessage;
                // The base and multiplier are copied as two separate values, each with its own
                // converted status and message.
                _controlMC4.ExtendedFadeTimeBase2 = _viewModel.ExtendedFadeTimeBase_2!.Value;
                _controlMC4.ExtendedFadeTimeBaseStatus2 =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.ExtendedFadeTimeBase_2.Status);
                _controlMC4.ExtendedFadeTimeBaseStatusMessage2 = _viewModel.ExtendedFadeTimeBase_2.StatusMessage;
                _controlMC4.ExtendedFadeTimeMultiplier2 = _viewModel.ExtendedFadeTimeMultiplier_2!.Value;
                _controlMC4.ExtendedFadeTimeMultiplierStatus2 =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.ExtendedFadeTimeMultiplier_2.Status);
                _controlMC4.ExtendedFadeTimeMultiplierStatusMessage2 =
                    _viewModel.ExtendedFadeTimeMultiplier_2.StatusMessage;
            }
        }
    }
}
