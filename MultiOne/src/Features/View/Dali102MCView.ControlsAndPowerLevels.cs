/*
 * Builds the settings panel for this view and copies power-on and system-failure level data from
 * the view model into it. AddControls picks one of two panel types by _viewModel.FeatureVersion:
 * exactly 3 gives the three-set ZentevikDali102MCControl held in _controlMC3, and any other value
 * gives the four-set ZentevikDali102MC4Control held in _controlMC4. It attaches the panel's change
 * events to the view's handlers, docks and adds the panel, loads the fade option lists with events
 * suspended, and then fills values and applies privileges. Each Update method copies range,
 * status, status message and value for one level of one numbered set. Those with a version test
 * use the same comparison as AddControls, so they write to the field it filled, while the
 * fourth-set methods write only to _controlMC4.
 */
#region

using LordeMex.Features;
using System;
using System.Windows.Forms;
using FeatureDali102;
using FeatureDali102MC;

#endregion

namespace MultiOne.Features.View
{
    internal partial class Dali102MCView : ViewBase
    {
        #region Controls

        /// <summary>
        /// Adds controls to the window.
        /// </summary>
        private void AddControls()
        {
            // Only a value of exactly 3 takes this branch. 4, 0 or any other number falls to the
            // else branch and the four-set panel. For example, FeatureVersion 3 fills _controlMC3
            // and leaves _controlMC4 untouched, while FeatureVersion 4 does the reverse.
            if (_viewModel.FeatureVersion == 3)
            {
                // Re-entry guard. On a first call with version 3, _controlMC3 is not yet in
                // Controls, so the panel is built, its 36 handlers are attached, and values and
                // privileges follow. On a second call, Contains is true and the method returns
                // here. No duplicate panel is added, no handler is attached twice, and
                // PutValuesInView and InitializePrivileges at the end are skipped as well.
                if (Controls.Contains(_controlMC3))
                {
                    return;
                }
                // The feature version is also handed to the panel's constructor. Dock Top places
                // the panel along the top edge of the view.
                _controlMC3 = new ZentevikDali102MCControl(_viewModel.FeatureVersion)
                {
                    Dock = DockStyle.Top,
                };

                // Events are attached before the panel is added and configured. Each numbered set
                // has the same twelve events: power-on, system failure, min and max level, fade
                // time, fade rate, extended fade time base and multiplier, operating mode, short
                // address, scenes and gear groups. The unnumbered names form the first set.
                _controlMC3.ChangedPowerOnLevel += ControlOnChangedPowerOnLevel;
                _controlMC3.ChangedSystemFailureLevel += ControlOnChangedSystemFailureLevel;
                _controlMC3.ChangedMinLevel += ControlOnChangedMinLevel;
                _controlMC3.ChangedMaxLevel += ControlOnChangedMaxLevel;
                _controlMC3.ChangedFadeTime += ControlOnChangedFadeTime;
                _controlMC3.ChangedFadeRate += ControlOnChangedFadeRate;
                _controlMC3.ChangedExtendedFadeTimeBase += ControlOnChangedExtendedFadeTimeBase;
                _controlMC3.ChangedExtendedFadeTimeMultiplier += ControlOnChangedExtendedFadeTimeMultiplier;
                // The operating-mode handlers use the prefix OnControlOn rather than ControlOn. A
                // search for ControlOnChanged alone misses them.
                _controlMC3.ChangedOperatingMode += OnControlOnChangedOperatingMode;
                _controlMC3.ChangedShortAddress += ControlOnChangedShortAddress;
                _controlMC3.ChangedScenes += ControlOnChangedScenes;
                _controlMC3.ChangedGearGroups += ControlOnChangedGearGroups;
                // Second set: the same twelve events with suffix 2, each bound to the handler with
                // the matching suffix.
                _controlMC3.ChangedPowerOnLevel2 += ControlOnChangedPowerOnLevel2;
                _controlMC3.ChangedSystemFailureLevel2 += ControlOnChangedSystemFailureLevel2;
                _controlMC3.ChangedMinLevel2 += ControlOnChangedMinLevel2;
                _controlMC3.ChangedMaxLevel2 += ControlOnChangedMaxLevel2;
                _controlMC3.ChangedFadeTime2 += ControlOnChangedFadeTime2;
                _controlMC3.ChangedFadeRate2 += ControlOnChangedFadeRate2;
                _controlMC3.ChangedExtendedFadeTimeBase2 += ControlOnChangedExtendedFadeTimeBase2;
                _controlMC3.ChangedExtendedFadeTimeMultiplier2 += ControlOnChangedExtendedFadeTimeMultiplier2;
                _controlMC3.ChangedOperatingMode2 += OnControlOnChangedOperatingMode2;
                _controlMC3.ChangedShortAddress2 += ControlOnChangedShortAddress2;
                _controlMC3.ChangedScenes2 += ControlOnChangedScenes2;
                _controlMC3.ChangedGearGroups2 += ControlOnChangedGearGroups2;
                // Third set, suffix 3. This completes the 36 subscriptions on the three-set panel.
                _controlMC3.ChangedPowerOnLevel3 += ControlOnChangedPowerOnLevel3;
                _controlMC3.ChangedSystemFailureLevel3 += ControlOnChangedSystemFailureLevel3;
                _controlMC3.ChangedMinLevel3 += ControlOnChangedMinLevel3;
                _controlMC3.ChangedMaxLevel3 += ControlOnChangedMaxLevel3;
                _controlMC3.ChangedFadeTime3 += ControlOnChangedFadeTime3;
                _controlMC3.ChangedFadeRate3 += ControlOnChangedFadeRate3;
                _controlMC3.ChangedExtendedFadeTimeBase3 += ControlOnChangedExtendedFadeTimeBase3;
                _controlMC3.ChangedExtendedFadeTimeMultiplier3 += ControlOnChangedExtendedFadeTimeMultiplier3;
                _controlMC3.ChangedOperatingMode3 += OnControlOnChangedOperatingMode3;
                _controlMC3.ChangedShortAddress3 += ControlOnChangedShortAddress3;
                _controlMC3.ChangedScenes3 += ControlOnChangedScenes3;
                _controlMC3.ChangedGearGroups3 += ControlOnChangedGearGroups3;

                // From here on the panel is in Controls, so the guard above makes every later call
                // return early.
                Controls.Add(_controlMC3);

                // This call pairs with ResumeEvents below. Every configuration call between them
                // runs with events suspended while the handlers above are already attached. The
                // bracket must stay around all of them, including any list added later.
                _controlMC3.SuspentEvents();
                // Fade time and extended fade time base both take DefaultConfigurations. Fade rate
                // takes FadeRateConfigurations, and the multiplier takes
                // ExtendedFadeTimeMultiplierConfigurations.
                _controlMC3.FadeTimeConfigurations(Dali102ViewModelDefaults.DefaultConfigurations);
                _controlMC3.FadeRateConfigurations(Dali102ViewModelDefaults.FadeRateConfigurations);
                _controlMC3.ExtendedFadeTimeBaseConfigurations(
                    Dali102ViewModelDefaults.DefaultConfigurations);
                _controlMC3.ExtendedFadeTimeMuliplierConfigurations(
                    Dali102ViewModelDefaults.ExtendedFadeTimeMultiplierConfigurations
                );
                // Set 2 gets exactly the lists given to the first set.
                _controlMC3.FadeTime2Configurations(Dali102ViewModelDefaults.DefaultConfigurations);
                _controlMC3.FadeRate2Configurations(Dali102ViewModelDefaults.FadeRateConfigurations);
                _controlMC3.ExtendedFadeTimeBase2Configurations(
                    Dali102ViewModelDefaults.DefaultConfigurations);
                _controlMC3.ExtendedFadeTimeMuliplier2Configurations(
                    Dali102ViewModelDefaults.ExtendedFadeTimeMultiplierConfigurations
                );
                // Set 3 also gets the same lists, so all three sets offer identical choices.
                _controlMC3.FadeTime3Configurations(Dali102ViewModelDefaults.DefaultConfigurations);
                _controlMC3.FadeRate3Configurations(Dali102ViewModelDefaults.FadeRateConfigurations);
                _controlMC3.ExtendedFadeTimeBase3Configurations(
                    Dali102ViewModelDefaults.DefaultConfigurations);
                _controlMC3.ExtendedFadeTimeMuliplier3Configurations(
                    Dali102ViewModelDefaults.ExtendedFadeTimeMultiplierConfigurations
                );
                // Events resume only after the last set's lists are loaded.
                _controlMC3.ResumeEvents();
            }
            else
            {
                // Same guard as in the three-set branch, checked against _controlMC4. A repeat
                // call returns here and also skips the value and privilege steps at the end.
                if (Controls.Contains(_controlMC4))
                {
                    return;
                }
                // The four-set panel also receives the raw version value, which can be any number
                // except 3.
                _controlMC4 = new ZentevikDali102MC4Control(_viewModel.FeatureVersion)
                {
                    Dock = DockStyle.Top,
                };

                // Sets 1 to 3 are wired to the same handler methods as on the three-set panel.
                // Only set 4 further down adds handlers that, in this method, are attached to this
                // panel alone.
                _controlMC4.ChangedPowerOnLevel += ControlOnChangedPowerOnLevel;
                _controlMC4.ChangedSystemFailureLevel += ControlOnChangedSystemFailureLevel;
                _controlMC4.ChangedMinLevel += ControlOnChangedMinLevel;
                _controlMC4.ChangedMaxLevel += ControlOnChangedMaxLevel;
                _controlMC4.ChangedFadeTime += ControlOnChangedFadeTime;
                _controlMC4.ChangedFadeRate += ControlOnChangedFadeRate;
                _controlMC4.ChangedExtendedFadeTimeBase += ControlOnChangedExtendedFadeTimeBase;
                _controlMC4.ChangedExtendedFadeTimeMultiplier += ControlOnChangedExtendedFadeTimeMultiplier;
                // As in the three-set branch, the operating-mode handler carries the OnControlOn
                // prefix.
                _controlMC4.ChangedOperatingMode += OnControlOnChangedOperatingMode;
                _controlMC4.ChangedShortAddress += ControlOnChangedShortAddress;
                _controlMC4.ChangedScenes += ControlOnChangedScenes;
                _controlMC4.ChangedGearGroups += ControlOnChangedGearGroups;
                // Second set, suffix 2, with the same handlers as the three-set panel.
                _controlMC4.ChangedPowerOnLevel2 += ControlOnChangedPowerOnLevel2;
                _controlMC4.ChangedSystemFailureLevel2 += ControlOnChangedSystemFailureLevel2;
                _controlMC4.ChangedMinLevel2 += ControlOnChangedMinLevel2;
                _controlMC4.ChangedMaxLevel2 += ControlOnChangedMaxLevel2;
                _controlMC4.ChangedFadeTime2 += ControlOnChangedFadeTime2;
                _controlMC4.ChangedFadeRate2 += ControlOnChangedFadeRate2;
                _controlMC4.ChangedExtendedFadeTimeBase2 += ControlOnChangedExtendedFadeTimeBase2;
                _controlMC4.ChangedExtendedFadeTimeMultiplier2 += ControlOnChangedExtendedFadeTimeMultiplier2;
                _controlMC4.ChangedOperatingMode2 += OnControlOnChangedOperatingMode2;
                _controlMC4.ChangedShortAddress2 += ControlOnChangedShortAddress2;
                _controlMC4.ChangedScenes2 += ControlOnChangedScenes2;
                _controlMC4.ChangedGearGroups2 += ControlOnChangedGearGroups2;
                // Third set, suffix 3.
                _controlMC4.ChangedPowerOnLevel3 += ControlOnChangedPowerOnLevel3;
                _controlMC4.ChangedSystemFailureLevel3 += ControlOnChangedSystemFailureLevel3;
                _controlMC4.ChangedMinLevel3 += ControlOnChangedMinLevel3;
                _controlMC4.ChangedMaxLevel3 += ControlOnChangedMaxLevel3;
                _controlMC4.ChangedFadeTime3 += ControlOnChangedFadeTime3;
                _controlMC4.ChangedFadeRate3 += ControlOnChangedFadeRate3;
                _controlMC4.ChangedExtendedFadeTimeBase3 += ControlOnChangedExtendedFadeTimeBase3;
                _controlMC4.ChangedExtendedFadeTimeMultiplier3 += ControlOnChangedExtendedFadeTimeMultiplier3;
                _controlMC4.ChangedOperatingMode3 += OnControlOnChangedOperatingMode3;
                _controlMC4.ChangedShortAddress3 += ControlOnChangedShortAddress3;
                _controlMC4.ChangedScenes3 += ControlOnChangedScenes3;
                _controlMC4.ChangedGearGroups3 += ControlOnChangedGearGroups3;
                // Fourth set: the same twelve events with suffix 4. This panel ends up with 48
                // subscriptions, against 36 on the three-set panel.
                _controlMC4.ChangedPowerOnLevel4 += ControlOnChangedPowerOnLevel4;
                _controlMC4.ChangedSystemFailureLevel4 += ControlOnChangedSystemFailureLevel4;
                _controlMC4.ChangedMinLevel4 += ControlOnChangedMinLevel4;
                _controlMC4.ChangedMaxLevel4 += ControlOnChangedMaxLevel4;
                _controlMC4.ChangedFadeTime4 += ControlOnChangedFadeTime4;
                _controlMC4.ChangedFadeRate4 += ControlOnChangedFadeRate4;
                _controlMC4.ChangedExtendedFadeTimeBase4 += ControlOnChangedExtendedFadeTimeBase4;
                _controlMC4.ChangedExtendedFadeTimeMultiplier4 += ControlOnChangedExtendedFadeTimeMultiplier4;
                _controlMC4.ChangedOperatingMode4 += OnControlOnChangedOperatingMode4;
                _controlMC4.ChangedShortAddress4 += ControlOnChangedShortAddress4;
                _controlMC4.ChangedScenes4 += ControlOnChangedScenes4;
                _controlMC4.ChangedGearGroups4 += ControlOnChangedGearGroups4;

                // After this add, the guard for _controlMC4 returns early on any later call.
                Controls.Add(_controlMC4);

                // Same suspend, load and resume bracket as the three-set branch, extended to cover
                // set 4.
                _controlMC4.SuspentEvents();
                // The first set gets the same four lists as on the three-set panel.
                _controlMC4.FadeTimeConfigurations(Dali102ViewModelDefaults.DefaultConfigurations);
                _controlMC4.FadeRateConfigurations(Dali102ViewModelDefaults.FadeRateConfigurations);
                _controlMC4.ExtendedFadeTimeBaseConfigurations(
                    Dali102ViewModelDefaults.DefaultConfigurations);
                _controlMC4.ExtendedFadeTimeMuliplierConfigurations(
                    Dali102ViewModelDefaults.ExtendedFadeTimeMultiplierConfigurations
                );
                _controlMC4.FadeTime2Configurations(Dali102ViewModelDefaults.DefaultConfigurations);
                _controlMC4.FadeRate2Configurations(Dali102ViewModelDefaults.FadeRateConfigurations);
                _controlMC4.ExtendedFadeTimeBase2Configurations(
                    Dali102ViewModelDefaults.DefaultConfigurations);
                _controlMC4.ExtendedFadeTimeMuliplier2Configurations(
                    Dali102ViewModelDefaults.ExtendedFadeTimeMultiplierConfigurations
                );
                _controlMC4.FadeTime3Configurations(Dali102ViewModelDefaults.DefaultConfigurations);
                _controlMC4.FadeRate3Configurations(Dali102ViewModelDefaults.FadeRateConfigurations);
                _controlMC4.ExtendedFadeTimeBase3Configurations(
                    Dali102ViewModelDefaults.DefaultConfigurations);
                _controlMC4.ExtendedFadeTimeMuliplier3Configurations(
                    Dali102ViewModelDefaults.ExtendedFadeTimeMultiplierConfigurations
                );
                // Set 4 lists match those of sets 1 to 3.
                _controlMC4.FadeTime4Configurations(Dali102ViewModelDefaults.DefaultConfigurations);
                _controlMC4.FadeRate4Configurations(Dali102ViewModelDefaults.FadeRateConfigurations);
                _controlMC4.ExtendedFadeTimeBase4Configurations(
                    Dali102ViewModelDefaults.DefaultConfigurations);
                _controlMC4.ExtendedFadeTimeMuliplier4Configurations(
                    Dali102ViewModelDefaults.ExtendedFadeTimeMultiplierConfigurations
                );
                // Events resume after the set 4 lists, the last configuration step.
                _controlMC4.ResumeEvents();
            }
            // These two calls are reached only when a panel was just created, because both guards
            // return before them. PutValuesInView runs after the option lists are filled, so
            // values arrive in a fully configured panel. InitializePrivileges runs last, on the
            // finished panel.
            PutValuesInView();
            InitializePrivileges();
        }

        /// <summary>
        /// Updates the power on level.
        /// </summary>
        private void UpdatePowerOnLevel()
        {
            // Copies the first-set power-on level from _viewModel.PowerOnLevel into the panel that
            // AddControls created. AddControls must already have run. If the chosen field is still
            // null, the first property write throws a NullReferenceException.
            if (_viewModel.FeatureVersion == 3)
            {
                // Max and Min are set before Value, so the panel holds the current range when the
                // value arrives.
                _controlMC3.PowerOnLevelMax = _viewModel.PowerOnLevel.Max;
                _controlMC3.PowerOnLevelMin = _viewModel.PowerOnLevel.Min;
                // The view model's Status goes through ViewUtility.ParameterStatusToBorderStatus,
                // and the panel receives the converted result rather than the raw status. The
                // status message is copied as is.
                _controlMC3.PowerOnLevelStatus =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.PowerOnLevel.Status);
                _controlMC3.PowerOnLevelStatusMessage = _viewModel.PowerOnLevel.StatusMessage;
                _controlMC3.PowerOnLevel = _viewModel.PowerOnLevel.Value;
            }
            else
            {
                // The four-set panel receives the same five values in the same order as the branch
                // above, with the range before the value.
                _controlMC4.PowerOnLevelMax = _viewModel.PowerOnLevel.Max;
                _controlMC4.PowerOnLevelMin = _viewModel.PowerOnLevel.Min;
                _controlMC4.PowerOnLevelStatus =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.PowerOnLevel.Status);
                _controlMC4.PowerOnLevelStatusMessage = _viewModel.PowerOnLevel.StatusMessage;
                _controlMC4.PowerOnLevel = _viewModel.PowerOnLevel.Value;
            }
        }

        /// <summary>
        /// Updates the power on level.
        /// </summary>
        private void UpdatePowerOnLevel2()
        {
            // Second set: reads _viewModel.PowerOnLevel_MC_2 and writes the panel properties with
            // suffix 2. The order matches the first set: Max, Min, status, message, then Value.
            if (_viewModel.FeatureVersion == 3)
            {
                _controlMC3.PowerOnLevelMax2 = _viewModel.PowerOnLevel_MC_2.Max;
                _controlMC3.PowerOnLevelMin2 = _viewModel.PowerOnLevel_MC_2.Min;
                _controlMC3.PowerOnLevelStatus2 =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.PowerOnLevel_MC_2.Status);
                _controlMC3.PowerOnLevelStatusMessage2 = _viewModel.PowerOnLevel_MC_2.StatusMessage;
                _controlMC3.PowerOnLevel2 = _viewModel.PowerOnLevel_MC_2.Value;
            }
            else
            {
                _controlMC4.PowerOnLevelMax2 = _viewModel.PowerOnLevel_MC_2.Max;
                _controlMC4.PowerOnLevelMin2 = _viewModel.PowerOnLevel_MC_2.Min;
                _controlMC4.PowerOnLevelStatus2 =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.PowerOnLevel_MC_2.Status);
                _controlMC4.PowerOnLevelStatusMessage2 = _viewModel.PowerOnLevel_MC_2.StatusMessage;
                _controlMC4.PowerOnLevel2 = _viewModel.PowerOnLevel_MC_2.Value;
            }
        }

        /// <summary>
        /// Updates the power on level.
        /// </summary>
        private void UpdatePowerOnLevel3()
        {
            // Third set: reads _viewModel.PowerOnLevel_MC_3 and writes the properties with suffix
            // 3, using the same version test and order.
            if (_viewModel.FeatureVersion == 3)
            {
                _controlMC3.PowerOnLevelMax3 = _viewModel.PowerOnLevel_MC_3.Max;
                _controlMC3.PowerOnLevelMin3 = _viewModel.PowerOnLevel_MC_3.Min;
                _controlMC3.PowerOnLevelStatus3 =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.PowerOnLevel_MC_3.Status);
                _controlMC3.PowerOnLevelStatusMessage3 = _viewModel.PowerOnLevel_MC_3.StatusMessage;
                _controlMC3.PowerOnLevel3 = _viewModel.PowerOnLevel_MC_3.Value;
            }
            else
            {
                _controlMC4.PowerOnLevelMax3 = _viewModel.PowerOnLevel_MC_3.Max;
                _controlMC4.PowerOnLevelMin3 = _viewModel.PowerOnLevel_MC_3.Min;
                _controlMC4.PowerOnLevelStatus3 =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.PowerOnLevel_MC_3.Status);
                _controlMC4.PowerOnLevelStatusMessage3 = _viewModel.PowerOnLevel_MC_3.StatusMessage;
                _controlMC4.PowerOnLevel3 = _viewModel.PowerOnLevel_MC_3.Value;
            }
        }

        /// <summary>
        /// Updates the power on level.
        /// </summary>
        private void UpdatePowerOnLevel4()
        {
            // There is no version test here. This method writes straight to _controlMC4, so it
            // relies on AddControls having built the four-set panel, which happens only when
            // FeatureVersion is not 3.
            _controlMC4.PowerOnLevelMax4 = _viewModel.PowerOnLevel_MC_4.Max;
            _controlMC4.PowerOnLevelMin4 = _viewModel.PowerOnLevel_MC_4.Min;
            _controlMC4.PowerOnLevelStatus4 =
                ViewUtility.ParameterStatusToBorderStatus(_viewModel.PowerOnLevel_MC_4.Status);
            _controlMC4.PowerOnLevelStatusMessage4 = _viewModel.PowerOnLevel_MC_4.StatusMessage;
            _controlMC4.PowerOnLevel4 = _viewModel.PowerOnLevel_MC_4.Value;
        }

        /// <summary>
        /// Updates the system failure level.
        /// </summary>
        private void UpdateSystemFailureLevel()
        {
            // Same pattern as UpdatePowerOnLevel, fed from _viewModel.SystemFailureLevel. Max and
            // Min again precede Value, and Status is converted the same way.
            if (_viewModel.FeatureVersion == 3)
            {
                _controlMC3.SystemFailureLevelMax = _viewModel.SystemFailureLevel.Max;
                _controlMC3.SystemFailureLevelMin = _viewModel.SystemFailureLevel.Min;
                _controlMC3.SystemFailureLevelStatus =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.SystemFailureLevel.Status);
                _controlMC3.SystemFailureLevelStatusMessage = _viewModel.SystemFailureLevel.StatusMessage;
                _controlMC3.SystemFailureLevel = _viewModel.SystemFailureLevel.Value;
            }
            else
            {
                // The four-set branch receives the first-set system failure level in the same
                // order.
                _controlMC4.SystemFailureLevelMax = _viewModel.SystemFailureLevel.Max;
                _controlMC4.SystemFailureLevelMin = _viewModel.SystemFailureLevel.Min;
                _controlMC4.SystemFailureLevelStatus =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.SystemFailureLevel.Status);
                _controlMC4.SystemFailureLevelStatusMessage = _viewModel.SystemFailureLevel.StatusMessage;
                _controlMC4.SystemFailureLevel = _viewModel.SystemFailureLevel.Value;
            }
        }

        /// <summary>
        /// Updates the system failure level.
        /// </summary>
        private void UpdateSystemFailureLevel2()
        {
            // Second set: reads _viewModel.SystemFailureLevel_2. The source name has no _MC_ part,
            // unlike PowerOnLevel_MC_2, but the panel properties carry the plain suffix 2 in both
            // cases.
            if (_viewModel.FeatureVersion == 3)
            {
                _controlMC3.SystemFailureLevelMax2 = _viewModel.SystemFailureLevel_2.Max;
                _controlMC3.SystemFailureLevelMin2 = _viewModel.SystemFailureLevel_2.Min;
                _controlMC3.SystemFailureLevelStatus2 =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.SystemFailureLevel_2.Status);
                _controlMC3.SystemFailureLevelStatusMessage2 = _viewModel.SystemFailureLevel_2.StatusMessage;
                _controlMC3.SystemFailureLevel2 = _viewModel.SystemFailureLevel_2.Value;
            }
            else
            {
                _controlMC4.SystemFailureLevelMax2 = _viewModel.SystemFailureLevel_2.Max;
                _controlMC4.SystemFailureLevelMin2 = _viewModel.SystemFailureLevel_2.Min;
                _controlMC4.SystemFailureLevelStatus2 =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.SystemFailureLevel_2.Status);
                _controlMC4.SystemFailureLevelStatusMessage2 = _viewModel.SystemFailureLevel_2.StatusMessage;
                _controlMC4.SystemFailureLevel2 = _viewModel.SystemFailureLevel_2.Value;
            }
        }

        /// <summary>
        /// Updates the system failure level.
        /// </summary>
        private void UpdateSystemFailureLevel3()
        {
            // Third set: reads _viewModel.SystemFailureLevel_3 into the properties with suffix 3
            // on whichever panel the version selects.
            if (_viewModel.FeatureVersion == 3)
            {
                _controlMC3.SystemFailureLevelMax3 = _viewModel.SystemFailureLevel_3.Max;
                _controlMC3.SystemFailureLevelMin3 = _viewModel.SystemFailureLevel_3.Min;
                _controlMC3.SystemFailureLevelStatus3 =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.SystemFailureLevel_3.Status);
                _controlMC3.SystemFailureLevelStatusMessage3 = _viewModel.SystemFailureLevel_3.StatusMessage;
                _controlMC3.SystemFailureLevel3 = _viewModel.SystemFailureLevel_3.Value;
            }
            else
            {
                _controlMC4.SystemFailureLevelMax3 = _viewModel.SystemFailureLevel_3.Max;
                _controlMC4.SystemFailureLevelMin3 = _viewModel.SystemFailureLevel_3.Min;
                _controlMC4.SystemFailureLevelStatus3 =
                    ViewUtility.ParameterStatusToBorderStatus(_viewModel.SystemFailureLevel_3.Status);
                _controlMC4.SystemFailureLevelStatusMessage3 = _viewModel.SystemFailureLevel_3.StatusMessage;
                _controlMC4.SystemFailureLevel3 = _viewModel.SystemFailureLevel_3.Value;
            }
        }

        /// <summary>
        /// Updates the system failure level.
        /// </summary>
        private void UpdateSystemFailureLevel4()
        {
            // Like UpdatePowerOnLevel4, this method has no version test. It needs the four-set
            // panel that AddControls creates for any FeatureVersion other than 3.
            _controlMC4.SystemFailureLevelMax4 = _viewModel.SystemFailureLevel_4.Max;
            _controlMC4.SystemFailureLevelMin4 = _viewModel.SystemFailureLevel_4.Min;
            _controlMC4.SystemFailureLevelStatus4 =
                ViewUtility.ParameterStatusToBorderStatus(_viewModel.SystemFailureLevel_4.Status);
            _controlMC4.SystemFailureLevelStatusMessage4 = _viewModel.SystemFailureLevel_4.StatusMessage;
            // The value is written last, like the other levels.
            _controlMC4.SystemFailureLevel4 = _viewModel.SystemFailureLevel_4.Value;
        }
        #endregion
    }
}
