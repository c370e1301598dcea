using System;
using System.Collections.Generic;
using System.Linq;
using DatabaseHandler;
using DeviceLayerInterface;
using Utility;
using Utility.Types;

namespace FeaturesHandler
{
    /// <summary>
    ///     This area is used to collect the methods which will prepare the feature configuration result.
    ///     After taking the
    ///     details related to features from the UI, backend will create or modify the features. After that call will come to
    ///     these methods
    ///     to prepare the feature configuration result.
    /// </summary>
    public static class ViewableConfigConverter
    {
        /// <summary>
        ///     Display name of the device whose dimming interface version is taken from its features.
        /// </summary>
        private const string DimmingInterfaceVersionDeviceName = "DIMMING_INTERFACE_DEVICE";

        /// <summary>
        ///     Gets the feature configuration result for Lanralin enable flag.
        /// </summary>
        /// <param name="device">device</param>
        /// <param name="enabled">The enabled flag.</param>
        /// <param name="externalRSet">The external r set flag.</param>
        /// <param name="current">The current.</param>
        /// <returns>The Feature Configuration Result</returns>
        public static ViewableConfigConverterResult GetLanralinViewModel(IDevice device, bool? enabled, bool? externalRSet,
            int? current)
        {
            var version = 1;

            FeatureLanralin.LanralinViewModelData viewModelData;

            // Prepare the view model
            var interfacePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.Lanralin.FeatureId);
            if (interfacePlugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.Lanralin.FeatureId, false, Languages.TextResource.LanralinPluginIsNotInitializedYetText);
            }
            var viewModel = interfacePlugin.GetViewModel(version);
            // Each builder follows the same order: create the model, detach its events, then fill
            // it from the device properties. After that comes a type check, because GetViewModel
            // returns the base view model type.
            viewModel.UnsubscribeEvents();
            interfacePlugin.InitializeViewModel(device.DeviceProperties, viewModel);
            // A plugin that returns another model type is reported as not ready, not as an
            // exception.
            viewModelData = viewModel as FeatureLanralin.LanralinViewModelData;
            if (viewModelData == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.Lanralin.FeatureId, false, Languages.TextResource.LanralinModelIsNotReadyToUseText);
            }

            // Update Properties
            if (enabled != null)
            {
                viewModelData.FeatureEnabled = enabled.Value;
            }

            // Only a true flag changes the enabling mode. False or null keeps the initialised
            // mode.
            if (externalRSet != null && externalRSet.Value)
            {
                viewModelData.EnablingMode = FeatureLanralin.LanralinViewModelData.LanralinEnablingMode.AllEnabled;
            }

            if (current != null)
            {
                // The value is written through the setting's Value, so any limits applied by the
                // setting object still hold.
                viewModelData.LanralinValue.Value = current.Value;
            }

            // Return the result.
            return new ViewableConfigConverterResult(FeatureSet.Lanralin.FeatureId, true, viewModel);
        }

        /// <summary>
        ///     Gets the feature configuration result for Clo enable flag.
        /// </summary>
        /// <param name="device">device</param>
        /// <param name="enable">if CLO enabled or not</param>
        /// <param name="maximumWorkingHours">maximum working hours</param>
        /// <param name="initialPowerLevel">initial power level</param>
        /// <param name="numberOfScenes">number of scene</param>
        /// <param name="finalPowerLevel">final power level</param>
        /// <param name="schedulerScenes">scheduler list</param>
        /// <returns>The Feature Configuration Result</returns>
        public static ViewableConfigConverterResult GetCloViewModel(
            IDevice device, bool? enable, int? maximumWorkingHours, int? initialPowerLevel,
            int? numberOfScenes, int? finalPowerLevel, List<Tuple<int?, int?>> schedulerScenes)
        {
            var version = 1;
            FeatureGenerics.Interfaces.IFeaturePlugin interfacePlugin;
            FeatureGenerics.ViewModel.FeatureViewModel viewModel;

            // The lite variant is chosen when hours and initial power are given and there are no
            // scenes. If scenes are given, the full CLO model is always used.
            if (maximumWorkingHours != null && initialPowerLevel != null &&
                (schedulerScenes == null || schedulerScenes.Any() == false))
            {
                // Prepare the view model
                FeatureClo.CloLiteViewModelData cloLiteViewModelData;

                interfacePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.CloLite.FeatureId);
                if (interfacePlugin == null)
                {
                    return new ViewableConfigConverterResult(FeatureSet.CloLite.FeatureId, false, Languages.TextResource.CloPluginIsNotInitializedYetText);
                }
                viewModel = interfacePlugin.GetViewModel(version);
                viewModel.UnsubscribeEvents();
                interfacePlugin.InitializeViewModel(device.DeviceProperties, viewModel);
                cloLiteViewModelData = viewModel as FeatureClo.CloLiteViewModelData;
                if (cloLiteViewModelData == null)
                {
                    return new ViewableConfigConverterResult(FeatureSet.CloLite.FeatureId, false, Languages.TextResource.CloModelIsNotReadyToUseText);
                }

                if (enable != null)
                {
                    viewModel.FeatureEnabled = enable.Value;
                }

                // Both values are known to be present because of the entry condition.
                cloLiteViewModelData.MaximumWorkingHours.Value = maximumWorkingHours.Value;
                cloLiteViewModelData.InitialPowerLevel.Value = initialPowerLevel.Value;

                return new ViewableConfigConverterResult(FeatureSet.CloLite.FeatureId, true, viewModel);
            }

            // Prepare the view model
            FeatureClo.CLOViewModelData viewModelData;

            interfacePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.Clo.FeatureId);
            if (interfacePlugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.Clo.FeatureId, false, Languages.TextResource.CloPluginIsNotInitializedYetText);
            }
            viewModel = interfacePlugin.GetViewModel(version);
            viewModel.UnsubscribeEvents();
            interfacePlugin.InitializeViewModel(device.DeviceProperties, viewModel);
            viewModelData = viewModel as FeatureClo.CLOViewModelData;
            if (viewModelData == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.Clo.FeatureId, false, Languages.TextResource.CloModelIsNotReadyToUseText);
            }

            if (enable != null)
            {
                viewModel.FeatureEnabled = enable.Value;
            }

            // The schedule is cleared before the scenes are checked. Even when no scenes arrive,
            // the returned model carries an empty schedule.
            viewModelData.Schedule.Parameters.Clear();
            if (schedulerScenes != null && schedulerScenes.Any())
            {
                foreach (var scene in schedulerScenes)
                {
                    // Scenes with either value missing are skipped silently, and the result still
                    // reports success.
                    if (scene.Item1 != null && scene.Item2 != null)
                    {
                        // Each scene takes its step and limit settings from the model. These must
                        // be initialised first, which InitializeViewModel above does.
                        var newScene = new FeatureClo.CLOScene(viewModelData.StepValue, viewModelData.MaxBurningHours,
                            viewModelData.MaxDimLevel);
                        newScene.WorkingHours.Value = scene.Item1.Value;
                        newScene.DimLevel.Value = scene.Item2.Value;
                        viewModelData.Schedule.Parameters.Add(newScene);
                    }
                }

                return new ViewableConfigConverterResult(FeatureSet.Clo.FeatureId, true, viewModel);
            }

            // != binds tighter than ==, so this is true exactly when enable is null.
            var paramChanged = enable != null == false;
            // True only for an explicit disable with no scenes supplied.
            var stateChanged = enable != null && enable.Value == false &&
                               (schedulerScenes == null || schedulerScenes.Any() == false);

            if (paramChanged || stateChanged)
            {
                return new ViewableConfigConverterResult(FeatureSet.Clo.FeatureId, true, viewModel);
            }

            // Reached only when enable is true and no usable scenes were given. Enabling CLO
            // without a schedule counts as a failure.
            return new ViewableConfigConverterResult(FeatureSet.Clo.FeatureId, false, Languages.TextResource.CloModelIsNotReadyToUseText);
        }

        /// <summary>
        ///     Parses the information from the CLO viewable data to update the CLO LITE viewable data.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="cloViewModel">The CLO view model.</param>
        /// <returns>The Feature Configuration Result</returns>
        public static ViewableConfigConverterResult ConvertCloToCloLiteViewModel(IDevice device, FeatureGenerics.ViewModel.FeatureViewModel cloViewModel)
        {
            // Prepare the view model
            FeatureClo.CloLiteViewModelData viewModelData;

            // This lookup only confirms that the CLO plugin is loaded. The variable is reused
            // below for the lite plugin.
            var interfacePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.Clo.FeatureId);
            if (interfacePlugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.Clo.FeatureId, false, Languages.TextResource.ImportResultCloImportFalied);
            }
            var cloViewModelData = cloViewModel as FeatureClo.CLOViewModel;
            if (cloViewModelData == null)
            {
                // A failure here is reported under the lite feature id, not the CLO id.
                return new ViewableConfigConverterResult(FeatureSet.CloLite.FeatureId, false, Languages.TextResource.ImportResultCloImportFalied);
            }

            var version = 1;
            interfacePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.CloLite.FeatureId);
            if (interfacePlugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.CloLite.FeatureId, false, Languages.TextResource.ImportResultCloImportFalied);
            }
            var viewModel = interfacePlugin.GetViewModel(version);
            viewModel.UnsubscribeEvents();
            interfacePlugin.InitializeViewModel(device.DeviceProperties, viewModel);
            viewModelData = viewModel as FeatureClo.CloLiteViewModelData;
            if (viewModelData == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.CloLite.FeatureId, false, Languages.TextResource.ImportResultCloImportFalied);
            }

            // The enabled state is copied only when the source model supports enabling. Otherwise
            // the lite model keeps its initial value.
            if (cloViewModelData.HasEnabled)
            {
                viewModelData.FeatureEnabled = cloViewModelData.FeatureEnabled;
            }

            // The whole schedule is handed over in one call. Any scene conversion is left to
            // SetSchedule.
            viewModelData.SetSchedule(cloViewModelData.Schedule);
            return new ViewableConfigConverterResult(FeatureSet.CloLite.FeatureId, true, viewModel);
        }

        /// <summary>
        ///     Gets the feature configuration result for Dynadimmer enable flag.
        /// </summary>
        /// <param name="device">Device in which the settings are being made</param>
        /// <param name="enable">The enable.</param>
        /// <param name="overRide">if override is enabled or not</param>
        /// <param name="timeBased">if time based or scene based</param>
        /// <param name="midnightShift">midnight shift time</param>
        /// <param name="schedulerScenes">Scheduler scene list</param>
        /// <param name="latitudeDeg">latitude position in degrees</param>
        /// <param name="latitudeMin">latitude position in minutes</param>
        /// <param name="latitudeS">latitude position in seconds</param>
        /// <param name="longitudeDeg">longitude position in degree</param>
        /// <param name="longitudeMin">longitude position in minutes</param>
        /// <param name="longitudeS">longitude position in seconds</param>
        /// <param name="timeZone">time zone</param>
        /// <param name="daylightSaving">if daylight saving</param>
        /// <param name="northSelected">direction in north</param>
        /// <param name="southSelected">direction in south</param>
        /// <param name="eastSelected">direction in east</param>
        /// <param name="westSelected">direction in west</param>
        /// <returns>
        ///     The Feature Configuration Result
        /// </returns>
        public static ViewableConfigConverterResult GetDynadimmerViewModel(
            IDevice device, bool? enable, bool? overRide, bool? timeBased,
            int? midnightShift, List<Tuple<string, int?, int?, int?>> schedulerScenes,
            int? latitudeDeg, int? latitudeMin, int? latitudeS,
            int? longitudeDeg, int? longitudeMin, int? longitudeS,
            int? timeZone, bool? daylightSaving, bool? northSelected, bool? southSelected,
            bool? eastSelected, bool? westSelected)
        {
            // The view model version depends on the plugin. The same version must be understood by
            // GetViewModel for this feature.
            var version = NumericConstants.atn(23);

            // Prepare the view model
            FeatureDynadimmer.DynadimmerViewModelData dynadimmerViewModelData;

            var interfacePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.Dynadim.FeatureId);
            if (interfacePlugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.Dynadim.FeatureId, false, Languages.TextResource.DynadimmerPluginIsNotInitializedYetText);
            }
            var viewModel = interfacePlugin.GetViewModel(version);
            viewModel.UnsubscribeEvents();
            interfacePlugin.InitializeViewModel(device.DeviceProperties, viewModel);
            dynadimmerViewModelData = viewModel as FeatureDynadimmer.DynadimmerViewModelData;
            if (dynadimmerViewModelData == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.Dynadim.FeatureId, false, Languages.TextResource.DynadimmerModelIsNotReadyToUseText);
            }

            // Update Properties
            if (device.Features.Any(f => f.FeatureId.Equals(FeatureSet.ControlsInterfaceSelection.FeatureId)))
            {
                viewModel.HasEnabled = false;
            }
            else if (enable != null)
            {
                viewModel.FeatureEnabled = enable.Value;
            }

            if (overRide != null)
            {
                dynadimmerViewModelData.OverrideEnabled.Value = overRide.Value;
                // HasOverride is raised only when an override value is supplied. Otherwise the
                // plugin's value stays.
                dynadimmerViewModelData.HasOverride = true;
            }

            if (timeBased != null)
            {
                dynadimmerViewModelData.TimeBased.Value = timeBased.Value;
            }

            // An explicit shift takes precedence. The location inputs are used only when it is
            // null.
            if (midnightShift != null)
            {
                dynadimmerViewModelData.MidnightOffset.Value = midnightShift.Value;
            }
            else
            {
                // Missing degree, minute or second parts give null coordinates. The offset then
                // stays at the plugin's initial value.
                var latitudeCoordindate = GetPolarCoordainte(latitudeDeg, latitudeMin, latitudeS);
                var longitudeCoordindate = GetPolarCoordainte(longitudeDeg, longitudeMin, longitudeS);
                var midnightShiftInMinutes = GetDynadimmerMidnightShiftInMins(
                    latitudeCoordindate, longitudeCoordindate,
                    timeZone, daylightSaving,
                    northSelected, southSelected,
                    eastSelected, westSelected);
                if (midnightShiftInMinutes != null)
                {
                    dynadimmerViewModelData.MidnightOffset.Value = midnightShiftInMinutes.Value;
                }
            }

            // The existing schedule is cleared only when scenes are supplied. A null or empty list
            // keeps the schedule from initialisation.
            if (schedulerScenes != null && schedulerScenes.Any())
            {
                dynadimmerViewModelData.Schedule.Parameters.Clear();
                foreach (var scene in schedulerScenes)
                {
                    // All four tuple items must be present, including Item4, even when it is not
                    // used for the scene type.
                    if (string.IsNullOrWhiteSpace(scene.Item1) == false && scene.Item2 != null && scene.Item3 != null &&
                        scene.Item4 != null)
                    {
                        var time = GetDateTimeFromDynadimHHMM(dynadimmerViewModelData, scene.Item1);
                        if (time != null)
                        {
                            var newScene = new FeatureDynadimmer.DynadimScene(dynadimmerViewModelData.TwBasedType,
                                dynadimmerViewModelData.HasExtendedFadeTime);

                            newScene.Time.Value = time.Value;
                            newScene.DimLevel.Value = scene.Item2.Value;
                            newScene.FadeTime.Value = scene.Item3.Value;
                            // CctPower is written only for the scene type whose underlying value
                            // is 1. For other types Item4 is checked but dropped.
                            if ((int)dynadimmerViewModelData.TwBasedType == 1)
                            {
                                newScene.CctPower.Value = scene.Item4.Value;
                            }

                            dynadimmerViewModelData.Schedule.Parameters.Add(newScene);
                            // The loop continues only on success. The first bad scene returns
                            // failure, leaving the model's schedule partly filled, but that model
                            // is not returned.
                            continue;
                        }

                        // Sent when the time text does not parse. The message includes the
                        // offending text.
                        return new ViewableConfigConverterResult(FeatureSet.Dynadim.FeatureId, false, string.Format(Languages.TextResource.TryToConvertStringToDateTimeText, scene.Item1));
                    }

                    // Sent when the text is blank or a level or fade time is missing.
                    return new ViewableConfigConverterResult(FeatureSet.Dynadim.FeatureId, false, Languages.TextResource.InputParameterIsNotCorrectText);
                }

                return new ViewableConfigConverterResult(FeatureSet.Dynadim.FeatureId, true, viewModel);
            }

            // This is true when enable is null, for the same reason as in the CLO builder.
            var paramChanged = enable != null == false;
            var stateChanged = enable != null && enable.Value == false &&
                               (schedulerScenes == null || schedulerScenes.Any() == false);

            if (paramChanged || stateChanged)
            {
                return new ViewableConfigConverterResult(FeatureSet.Dynadim.FeatureId, true, viewModel);
            }

            // Reached when enable is true but no scenes were supplied.
            return new ViewableConfigConverterResult(FeatureSet.Dynadim.FeatureId, false, Languages.TextResource.DynadimmerModelIsNotReadyToUseText);
        }

        /// <summary>
        ///     Gets the dynadimmer dual channel view model.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="enable">The enable.</param>
        /// <param name="overRide">The over ride.</param>
        /// <param name="timeBased">The time based.</param>
        /// <param name="midnightShift">The midnight shift.</param>
        /// <param name="schedulerScenes">The scheduler scenes.</param>
        /// <param name="latitudeDeg">The latitude deg.</param>
        /// <param name="latitudeMin">The latitude min.</param>
        /// <param name="latitudeS">The latitude s.</param>
        /// <param name="longitudeDeg">The longitude deg.</param>
        /// <param name="longitudeMin">The longitude min.</param>
        /// <param name="longitudeS">The longitude s.</param>
        /// <param name="timeZone">The time zone.</param>
        /// <param name="daylightSaving">The daylight saving.</param>
        /// <param name="northSelected">The north selected.</param>
        /// <param name="southSelected">The south selected.</param>
        /// <param name="eastSelected">The east selected.</param>
        /// <param name="westSelected">The west selected.</param>
        /// <returns>The Feature Configuration Result</returns>
        public static ViewableConfigConverterResult GetDynadimmerDualChannelViewModel(IDevice device, bool? enable,
            bool? overRide, bool? timeBased,
            int? midnightShift, List<Tuple<string, int?, int?>> schedulerScenes,
            int? latitudeDeg, int? latitudeMin, int? latitudeS,
            int? longitudeDeg, int? longitudeMin, int? longitudeS,
            int? timeZone, bool? daylightSaving, bool? northSelected, bool? southSelected,
            bool? eastSelected, bool? westSelected)
        {
            var version = 1;

            // Prepare the view model
            FeatureDynadimmerDualChannel.DynadimmerDualChannelViewModelData dynadimmerViewModelData;

            var interfacePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.DynadimmerDualChannel.FeatureId);
            if (interfacePlugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.DynadimmerDualChannel.FeatureId, false, Languages.TextResource.DynadimAdvancedPluginIsNotInitializedYetText);
            }
            var viewModel = interfacePlugin.GetViewModel(version);
            viewModel.UnsubscribeEvents();
            interfacePlugin.InitializeViewModel(device.DeviceProperties, viewModel);
            dynadimmerViewModelData = viewModel as FeatureDynadimmerDualChannel.DynadimmerDualChannelViewModelData;
            if (dynadimmerViewModelData == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.DynadimmerDualChannel.FeatureId, false, Languages.TextResource.DynadimAdvancedModelIsNotReadyToUseText);
            }

            // Update Properties
            if (device.Features.Any(f => f.FeatureId.Equals(FeatureSet.ControlsInterfaceSelection.FeatureId)))
            {
                viewModel.HasEnabled = false;
            }
            else if (enable != null)
            {
                viewModel.FeatureEnabled = enable.Value;
            }

            if (overRide != null)
            {
                dynadimmerViewModelData.OverrideEnabled.Value = overRide.Value;
                dynadimmerViewModelData.HasOverride = true;
            }

            if (timeBased != null)
            {
                dynadimmerViewModelData.TimeBased.Value = timeBased.Value;
            }

            if (midnightShift != null)
            {
                dynadimmerViewModelData.MidnightOffset.Value = midnightShift.Value;
            }
            else
            {
                var latitudeCoordindate = GetPolarCoordainte(latitudeDeg, latitudeMin, latitudeS);
                var longitudeCoordindate = GetPolarCoordainte(longitudeDeg, longitudeMin, longitudeS);
                var midnightShiftInMinutes = GetDynadimmerMidnightShiftInMins(
                    latitudeCoordindate, longitudeCoordindate,
                    timeZone, daylightSaving,
                    northSelected, southSelected,
                    eastSelected, westSelected);
                if (midnightShiftInMinutes != null)
                {
                    dynadimmerViewModelData.MidnightOffset.Value = midnightShiftInMinutes.Value;
                }
            }

            // The same scene list fills both channel schedules. Each list is cleared just before
            // it is filled.
            if (schedulerScenes != null && schedulerScenes.Any())
            {
                dynadimmerViewModelData.Schedule.Parameters.Clear();
                foreach (var scene in schedulerScenes)
                {
                    // Only time, level and fade time are needed. Tuples here have three items.
                    if (string.IsNullOrWhiteSpace(scene.Item1) == false && scene.Item2 != null && scene.Item3 != null)
                    {
                        var time = GetDateTimeFromDynadimHHMM(dynadimmerViewModelData, scene.Item1);
                        if (time != null)
                        {
                            var newScene =
                                new FeatureDynadimmerDualChannel.DynadimmerDualChannelScene(
                                    dynadimmerViewModelData.HasExtendedFadeTime);

                            newScene.Time.Value = time.Value;
                            newScene.DimLevel.Value = scene.Item2.Value;
                            newScene.FadeTime.Value = scene.Item3.Value;

                            dynadimmerViewModelData.Schedule.Parameters.Add(newScene);
                            continue;
                        }

                        return new ViewableConfigConverterResult(FeatureSet.DynadimmerDualChannel.FeatureId, false, string.Format(Languages.TextResource.TryToConvertStringToDateTimeText, scene.Item1));
                    }

                    return new ViewableConfigConverterResult(FeatureSet.DynadimmerDualChannel.FeatureId, false, Languages.TextResource.InputParameterIsNotCorrectText);
                }

                // The second schedule is rebuilt from the same input, so both channels get
                // identical scenes.
                dynadimmerViewModelData.ScheduleTwo.Parameters.Clear();
                foreach (var scene in schedulerScenes)
                {
                    // These checks repeat the first pass. With unchanged input they cannot fail
                    // once the first loop has passed.
                    if (string.IsNullOrWhiteSpace(scene.Item1) == false && scene.Item2 != null && scene.Item3 != null)
                    {
                        var time = GetDateTimeFromDynadimHHMM(dynadimmerViewModelData, scene.Item1);
                        if (time != null)
                        {
                            var newScene =
                                new FeatureDynadimmerDualChannel.DynadimmerDualChannelScene(
                                    dynadimmerViewModelData.HasExtendedFadeTime);
                            newScene.Time.Value = time.Value;
                            newScene.DimLevel.Value = scene.Item2.Value;
                            newScene.FadeTime.Value = scene.Item3.Value;
                            dynadimmerViewModelData.ScheduleTwo.Parameters.Add(newScene);
                            continue;
                        }

                        return new ViewableConfigConverterResult(FeatureSet.DynadimmerDualChannel.FeatureId, false, string.Format(Languages.TextResource.TryToConvertStringToDateTimeText, scene.Item1));
                    }

                    return new ViewableConfigConverterResult(FeatureSet.DynadimmerDualChannel.FeatureId, false, Languages.TextResource.InputParameterIsNotCorrectText);
                }
                return new ViewableConfigConverterResult(FeatureSet.DynadimmerDualChannel.FeatureId, true, viewModel);
            }

            // This is true when enable is null, as in the single-channel builder.
            var paramChanged = enable != null == false;
            var stateChanged = enable != null && enable.Value == false &&
                               (schedulerScenes == null || schedulerScenes.Any() == false);

            if (paramChanged || stateChanged)
            {
                return new ViewableConfigConverterResult(FeatureSet.DynadimmerDualChannel.FeatureId, true, viewModel);
            }

            // Reached when enable is true and there are no scenes.
            return new ViewableConfigConverterResult(FeatureSet.DynadimmerDualChannel.FeatureId, false, Languages.TextResource.DynadimAdvancedModelIsNotReadyToUseText);
        }

        /// <summary>
        ///     Gets the feature configuration result for Line Switch enable flag.
        /// </summary>
        /// <param name="device">device</param>
        /// <param name="enable">if line switch enabled or not</param>
        /// <param name="highVLevel">high voltage level</param>
        /// <param name="lowVLevel">low voltage level</param>
        /// <param name="fadeOnTime">fade on time</param>
        /// <param name="switchOffDelayTime">off delay time</param>
        /// <param name="fadeOffTime">fade off time</param>
        /// <returns>The Feature Configuration Result</returns>
        public static ViewableConfigConverterResult GetLineSwitchViewModel(
            IDevice device, bool? enable,
            int? highVLevel, int? lowVLevel,
            int? fadeOnTime, int? switchOffDelayTime,
            int? fadeOffTime)
        {
            var version = NumericConstants.atn(75);
            // Voltage levels select version 1.
            if (highVLevel != null || lowVLevel != null)
            {
                version = 1;
            }

            // This check runs last, so any timing value selects version 2 even if voltage levels
            // were also given.
            if (fadeOnTime != null || switchOffDelayTime != null || fadeOffTime != null)
            {
                version = 2;
            }

            // Prepare the view model
            FeatureLineSwitch.LineSwitchViewModelData viewModelData;

            var interfacePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.LineSwitch.FeatureId);
            if (interfacePlugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.LineSwitch.FeatureId, false, Languages.TextResource.LineSwitchPluginIsNotInitializedYetText);
            }
            var viewModel = interfacePlugin.GetViewModel(version);
            viewModel.UnsubscribeEvents();
            interfacePlugin.InitializeViewModel(device.DeviceProperties, viewModel);

            viewModelData = viewModel as FeatureLineSwitch.LineSwitchViewModelData;
            if (viewModelData == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.LineSwitch.FeatureId, false, Languages.TextResource.LineSwitchModelIsNotReadyToUseText);
            }

            // Update Properties
            if (device.Features.Any(f => f.FeatureId.Equals(FeatureSet.ControlsInterfaceSelection.FeatureId)))
            {
                viewModel.HasEnabled = false;
            }
            else if (enable != null)
            {
                viewModel.FeatureEnabled = enable.Value;
            }

            if (highVLevel != null)
            {
                viewModelData.HighVoltageLevel.Value = highVLevel.Value;
            }

            if (lowVLevel != null)
            {
                viewModelData.LowVoltageLevel.Value = lowVLevel.Value;
            }

            if (fadeOnTime != null)
            {
                viewModelData.FadeOnTime.Value = fadeOnTime.Value;
            }

            if (switchOffDelayTime != null)
            {
                viewModelData.SwitchOffDelayTime.Value = switchOffDelayTime.Value;
            }

            if (fadeOffTime != null)
            {
                viewModelData.FadeOffTime.Value = fadeOffTime.Value;
            }

            // Return the result.
            return new ViewableConfigConverterResult(FeatureSet.LineSwitch.FeatureId, true, viewModel);
        }

        /// <summary>
        ///     Gets the feature configuration result for zero to ten volt enable flag.
        /// </summary>
        /// <param name="device">The device in which the settings are being made.</param>
        /// <param name="enable">The enable.</param>
        /// <param name="percentage">The percentage.</param>
        /// <param name="curve">The curve.</param>
        /// <returns> The Feature Configuration Result </returns>
        public static ViewableConfigConverterResult GetZeroToTenVViewModel(
            IDevice device, bool? enable,
            int? percentage, string curve)
        {
            var version = NumericConstants.atn(75);

            // Without a device, the result uses the generic negative id, not the feature id.
            if (device == null)
            {
                return new ViewableConfigConverterResult(ViewableConfigConverterConstants.NegativeResults, false, Languages.TextResource.PluginInitError);
            }

            // Prepare the view model
            FeatureMinDimLevel1To10V.MinDimLevel1To10VViewModel viewModelData;

            var interfacePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.MinDimLevelOneToTenVolt.FeatureId);
            if (interfacePlugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, false, Languages.TextResource.ZeroToTenVoltPluginIsNotInitializedYetText);
            }
            // Device values are loaded before InitializeViewModel reads DeviceProperties.
            device.LoadDeviceValues(false);
            var viewModel = interfacePlugin.GetViewModel(version);
            viewModel.UnsubscribeEvents();
            interfacePlugin.InitializeViewModel(device.DeviceProperties, viewModel);
            viewModelData = viewModel as FeatureMinDimLevel1To10V.MinDimLevel1To10VViewModel;
            if (viewModelData == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, false, Languages.TextResource.ZeroToTenVoltModelIsNotReadyToUseText);
            }

            // Update Properties
            if (enable != null)
            {
                viewModelData.FeatureEnabled = enable.Value;
            }

            if (percentage != null)
            {
                viewModelData.LightLevel.Value = percentage.Value;
            }

            // Only the empty string skips curve selection. Any other text must match a curve's
            // display value.
            if (curve != string.Empty)
            {
                if (viewModelData.AvailableCurves.ContainsValue(curve))
                {
                    // The match is on the dictionary value, and the key is stored. If display
                    // values are duplicated, the first one found wins.
                    viewModelData.CurveSelection.Value = viewModelData.AvailableCurves.FirstOrDefault(x => x.Value == curve).Key;
                }
                else
                {
                    // An unknown curve fails the whole call, even though enable and percentage
                    // were already applied.
                    return new ViewableConfigConverterResult(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, false, Languages.TextResource.ZeroToTenVoltSelectedCurvePropertyDoesNotExistText);
                }
            }

            return new ViewableConfigConverterResult(FeatureSet.MinDimLevelOneToTenVolt.FeatureId, true, viewModel);
        }

        /// <summary>
        ///     Gets the dimming interface view model.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="selectedInterface">The selected interface.</param>
        /// <returns> The Feature Configuration Result </returns>
        public static ViewableConfigConverterResult GetDimmingInterfaceViewModel(IDevice device,
            string selectedInterface)
        {
            var version = NumericConstants.atn(75);

            // Prepare the view model
            FeatureControlsInterfaceSelection.ControlsInterfaceSelectionViewModel viewModelData;

            // This check comes before any use of device.Features.
            if (device == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.ControlsInterfaceSelection.FeatureId, false, Languages.TextResource.ApplayDmmingInterfaceFailed);
            }

            // The version is taken from the device's own feature entry only for the device with
            // the constant display name. Other devices keep the default version.
            if (device.Features.Any(f => f.FeatureId.Equals(FeatureSet.ControlsInterfaceSelection.FeatureId) &&
                                         device.DisplayName.Equals(DimmingInterfaceVersionDeviceName)))
            {
                version = device.Features
                    .First(f => f.FeatureId.Equals(FeatureSet.ControlsInterfaceSelection.FeatureId)).FeatureVersion;
            }

            var interfacePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.ControlsInterfaceSelection.FeatureId);
            if (interfacePlugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.ControlsInterfaceSelection.FeatureId, false, Languages.TextResource.DimmingInterfacePluginIsNotInitializedYetText);
            }
            // Device values are refreshed before the model reads the device properties.
            device.LoadDeviceValues(false);
            var viewModel = interfacePlugin.GetViewModel(version);
            viewModel.UnsubscribeEvents();
            interfacePlugin.InitializeViewModel(device.DeviceProperties, viewModel);
            viewModelData = viewModel as FeatureControlsInterfaceSelection.ControlsInterfaceSelectionViewModel;
            if (viewModelData != null)
            {
                // Update Properties
                var result =
                    viewModelData.AvailableInterfaces.Parameters.FirstOrDefault(p => p.Name.Equals(selectedInterface));
                if (result != null)
                {
                    viewModelData.SetSelectedInterface(
                        viewModelData.AvailableInterfaces.Parameters.IndexOf(result));

                    // Return the result.
                    return new ViewableConfigConverterResult(FeatureSet.ControlsInterfaceSelection.FeatureId, true,
                        viewModel);
                }

                // An unknown or null interface name fails the call.
                return new ViewableConfigConverterResult(FeatureSet.ControlsInterfaceSelection.FeatureId, false, Languages.TextResource.ApplayDmmingInterfaceFailed);
            }

            return new ViewableConfigConverterResult(FeatureSet.ControlsInterfaceSelection.FeatureId, false, Languages.TextResource.DimmingInterfaceModelIsNotReadyToUseText);
        }

        /// <summary>
        ///     Gets the feature configuration result for fenrara indoor enable flag.
        /// </summary>
        /// <param name="device">The device in which the settings are being made.</param>
        /// <param name="enable">if FENRARA Indoor enabled or not</param>
        /// <param name="zentevikLedLightEngines">if the LED light engines are enabled or not</param>
        /// <param name="ntc">Ntc value</param>
        /// <param name="beta">Beta value</param>
        /// <param name="resistance">Resistance value</param>
        /// <param name="startDim">starting dim value</param>
        /// <param name="stopDim">stopping dim value</param>
        /// <param name="dimLevel">hardware dim level</param>
        /// <returns> The Feature Configuration Result </returns>
        public static ViewableConfigConverterResult GetFenraraIndoorViewModel(IDevice device, bool? enable,
            bool? zentevikLedLightEngines, string ntc, int? beta, int? resistance, int? startDim, int? stopDim,
            int? dimLevel)
        {
            // Checked first, because version selection and initialisation both need the device.
            if (device == null)
            {
                return new ViewableConfigConverterResult(ViewableConfigConverterConstants.NegativeResults, false, Languages.TextResource.PluginInitError);
            }
            var version = NumericConstants.atn(23);
            // Enable or any schedule value raises the version.
            if (enable != null || startDim != null || stopDim != null || dimLevel != null)
            {
                version = NumericConstants.atn(75);
            }

            // The light-engine flag is checked last, so it overrides the version chosen above.
            if (zentevikLedLightEngines != null)
            {
                version = NumericConstants.atn(23);
            }

            // Prepare the view model
            FeatureFenraraIndoor.FENRARAIndoorViewModelData viewModelData;

            var interfacePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.FenraraIndoor.FeatureId);
            if (interfacePlugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.FenraraIndoor.FeatureId, false, Languages.TextResource.FenraraIndoorPluginIsNotInitializedYetText);
            }
            var viewModel = interfacePlugin.GetViewModel(version);
            viewModel.UnsubscribeEvents();
            interfacePlugin.InitializeViewModel(device.DeviceProperties, viewModel);
            viewModelData = viewModel as FeatureFenraraIndoor.FENRARAIndoorViewModelData;
            if (viewModelData == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.FenraraIndoor.FeatureId, false, Languages.TextResource.FenraraIndoorModelIsNotReadyToUseText);
            }

            if (enable != null)
            {
                viewModelData.FeatureEnabled = enable.Value;
            }

            if (zentevikLedLightEngines != null)
            {
                viewModelData.LightEnginesEnabled.Value = zentevikLedLightEngines.Value;
            }

            if (beta != null)
            {
                viewModelData.BetaValue.Value = beta.Value;
            }

            if (resistance != null)
            {
                viewModelData.ResistanceValue.Value = resistance.Value;
            }

            // The stop level is set before the start level. Any cross-check between them is left
            // to the model.
            if (stopDim != null)
            {
                viewModelData.Schedule.RStopDim.Value = stopDim.Value;
            }

            if (startDim != null)
            {
                viewModelData.Schedule.RStartDim.Value = startDim.Value;
            }

            if (dimLevel != null)
            {
                viewModelData.Schedule.DimLevel.Value = dimLevel.Value;
            }

            // Only the empty string skips NTC selection. Matching is by substring in the order
            // below, and the first hit wins.
            if (ntc != string.Empty)
            {
                if (ntc.Contains(Languages.TextResource.FenraraIndoorModelTypeZentevikText))
                {
                    // Only the first resistance entry is renamed to the chosen option.
                    viewModelData.AvailableResistances[0].Name = FeatureFenraraIndoor.FENRARAIndoorViewModelData.NtcOptions.Zentevik;
                }
                else if (ntc.Contains(Languages.TextResource.FenraraIndoorModelTypeObdanorText))
                {
                    viewModelData.AvailableResistances[0].Name = FeatureFenraraIndoor.FENRARAIndoorViewModelData.NtcOptions.Obdanor;
                }
                else if (ntc.Contains(Languages.TextResource.FenraraIndoorModelTypeBetaText))
                {
                    viewModelData.AvailableResistances[0].Name = FeatureFenraraIndoor.FENRARAIndoorViewModelData.NtcOptions.Beta;
                }
                else if (ntc.Contains(Languages.TextResource.FenraraIndoorModelTypeManualText))
                {
                    viewModelData.AvailableResistances[0].Name = FeatureFenraraIndoor.FENRARAIndoorViewModelData.NtcOptions.Manual;
                }
                else if (ntc.Contains(Languages.TextResource.FenraraIndoorModelTypeZentevikLedText))
                {
                    viewModelData.AvailableResistances[0].Name = FeatureFenraraIndoor.FENRARAIndoorViewModelData.NtcOptions.ZentevikLed;
                }
                else
                {
                    // An unmatched NTC text fails the call after the other values were already
                    // applied to the model.
                    return new ViewableConfigConverterResult(FeatureSet.FenraraIndoor.FeatureId, false, Languages.TextResource.FenraraIndoorModelIsNotReadyToUseText);
                }
            }

            // Return the result.
            return new ViewableConfigConverterResult(FeatureSet.FenraraIndoor.FeatureId, true, viewModel);
        }

        /// <summary>
        ///     Gets the feature configuration result for Briretec enable flag.
        /// </summary>
        /// <param name="device">The device in which the settings are being made.</param>
        /// <param name="enable">The enable.</param>
        /// <param name="briretecPercentage">The percentage.</param>
        /// <returns>The Feature Configuration Result</returns>
        public static ViewableConfigConverterResult GetBriretecViewModel(IDevice device, bool? enable,
            int? briretecPercentage)
        {
            // Prepare the view model
            FeatureBriretec.BriretecViewModelData viewModelData;

            var interfacePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.Briretec.FeatureId);
            if (interfacePlugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.Briretec.FeatureId, false, Languages.TextResource.BriretecPluginIsNotInitializedYetText);
            }
            // The version is fixed, whatever arguments are given.
            var version = 2;
            var viewModel = interfacePlugin.GetViewModel(version);
            viewModel.UnsubscribeEvents();
            interfacePlugin.InitializeViewModel(device.DeviceProperties, viewModel);
            viewModelData = viewModel as FeatureBriretec.BriretecViewModelData;
            if (viewModelData == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.Briretec.FeatureId, false, Languages.TextResource.BriretecModelIsNotReadyToUseText);
            }

            // Update Properties
            if (enable != null)
            {
                viewModelData.FeatureEnabled = enable.Value;
            }

            if (briretecPercentage != null)
            {
                viewModelData.BriretecValue.Value = briretecPercentage.Value;
            }

            // Return the result.
            return new ViewableConfigConverterResult(FeatureSet.Briretec.FeatureId, true, viewModel);
        }

        /// <summary>
        ///     Gets the feature configuration result for Briretec Minimal enable flag.
        /// </summary>
        /// <param name="device">The device in which the settings are being made.</param>
        /// <param name="briretecMinPercentage">The Briretec Minimum Percentage.</param>
        /// <returns>The Feature Configuration Result</returns>
        public static ViewableConfigConverterResult GetBriretecMinViewModel(IDevice device, int? briretecMinPercentage)
        {
            var version = 1;

            // Prepare the view model
            FeatureBriretecMin.BriretecMinViewModelData viewModelData;

            var interfacePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.BriretecMin.FeatureId);
            if (interfacePlugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.BriretecMin.FeatureId, false, Languages.TextResource.BriretecMinPluginIsNotInitializedYetText);
            }
            var viewModel = interfacePlugin.GetViewModel(version);
            viewModel.UnsubscribeEvents();
            interfacePlugin.InitializeViewModel(device.DeviceProperties, viewModel);
            viewModelData = viewModel as FeatureBriretecMin.BriretecMinViewModelData;
            if (viewModelData == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.BriretecMin.FeatureId, false, Languages.TextResource.BriretecMinModelIsNotReadyToUseText);
            }

            // Update Properties
            if (briretecMinPercentage != null)
            {
                viewModelData.BriretecMinValue.Value = briretecMinPercentage.Value;
            }

            // Return the result.
            return new ViewableConfigConverterResult(FeatureSet.BriretecMin.FeatureId, true, viewModel);
        }

        /// <summary>
        ///     Gets the feature configuration result for Eol enable flag.
        /// </summary>
        /// <param name="device">The device in which the settings are being made.</param>
        /// <param name="enable">The enable.</param>
        /// <param name="activationTime">The activation time.</param>
        /// <returns>The Feature Configuration Result</returns>
        public static ViewableConfigConverterResult GetEolViewModel(IDevice device, bool? enable,
            int? activationTime)
        {
            var version = 1;
            // Supplying enable selects version 2, because only that version takes the enable flag
            // here.
            if (enable != null)
            {
                version = 2;
            }

            // Prepare the view model
            FeatureEol.EOLViewModelData viewModelData;

            var interfacePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.Eol.FeatureId);
            if (interfacePlugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.Eol.FeatureId, false, Languages.TextResource.EOLPluginIsNotInitializedYetText);
            }
            var viewModel = interfacePlugin.GetViewModel(version);
            viewModel.UnsubscribeEvents();
            interfacePlugin.InitializeViewModel(device.DeviceProperties, viewModel);
            viewModelData = viewModel as FeatureEol.EOLViewModelData;
            if (viewModelData == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.Eol.FeatureId, false, Languages.TextResource.EOLModelIsNotReadyToUseText);
            }

            // Update Properties
            if (enable != null)
            {
                viewModelData.FeatureEnabled = enable.Value;
            }

            if (activationTime != null)
            {
                viewModelData.EOLValue.Value = activationTime.Value;
            }

            // Return the result.
            return new ViewableConfigConverterResult(FeatureSet.Eol.FeatureId, true, viewModel);
        }

        /// <summary>
        ///     Gets the feature configuration result for emergency enable flag.
        /// </summary>
        /// <param name="device">The device in which the settings are being made.</param>
        /// <param name="enable">The enable.</param>
        /// <param name="allowDimming">The allow dimming.</param>
        /// <param name="emergencyLevelPercentage">The emergency level percentage value.</param>
        /// <param name="emergencyLevelDirectArcPowerControl">The emergency level arc power value.</param>
        /// <returns>The Feature Configuration Result</returns>
        public static ViewableConfigConverterResult GetDcEmergencyViewModel(
            IDevice device, bool? enable, bool? allowDimming, int? emergencyLevelPercentage,
            int? emergencyLevelDirectArcPowerControl)
        {
            var version = 2;

            // Prepare the view model
            FeatureEmergency.EmergencyViewModelData viewModelData;

            var interfacePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.Emergency.FeatureId);
            if (interfacePlugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.Emergency.FeatureId, false, Languages.TextResource.DCEmergencyPluginIsNotInitializedYetText);
            }
            var viewModel = interfacePlugin.GetViewModel(version);
            viewModel.UnsubscribeEvents();
            interfacePlugin.InitializeViewModel(device.DeviceProperties, viewModel);
            viewModelData = viewModel as FeatureEmergency.EmergencyViewModelData;
            if (viewModelData == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.Emergency.FeatureId, false, Languages.TextResource.DCEmergencyModelIsNotReadyToUseText);
            }

            // Update Properties
            if (enable != null)
            {
                viewModelData.FeatureEnabled = enable.Value;
            }

            if (allowDimming != null)
            {
                // Dimming is allowed only when the argument is given. Otherwise the initialised
                // option stays.
                viewModelData.HasDimmingOption = allowDimming.Value;
            }

            // A percentage takes precedence over a direct arc power value. LevelInArcPower is set
            // together with the value so that the value's unit is recorded.
            if (emergencyLevelPercentage != null)
            {
                viewModelData.LevelInArcPower = false;
                viewModelData.EmergencyLevel.Value = emergencyLevelPercentage.Value;
            }
            else if (emergencyLevelDirectArcPowerControl != null)
            {
                viewModelData.LevelInArcPower = true;
                viewModelData.EmergencyLevel.Value = emergencyLevelDirectArcPowerControl.Value;
            }

            // Return the result.
            return new ViewableConfigConverterResult(FeatureSet.Emergency.FeatureId, true, viewModel);
        }

        /// <summary>
        ///     Gets the feature configuration result for lamp working hours enable flag.
        /// </summary>
        /// <param name="device">device</param>
        /// <param name="lightOnTime">Item Light On Time.</param>
        /// <returns>The Feature Configuration Result</returns>
        public static ViewableConfigConverterResult GetLightSourceAgeViewModel(
            IDevice device, int? lightOnTime)
        {
            var version = 2;

            // Prepare the view model
            FeatureWorkingHours.WorkingHoursViewModelData viewModelData;

            var interfacePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.WorkingHours.FeatureId);
            if (interfacePlugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.WorkingHours.FeatureId, false, Languages.TextResource.WorkingHoursPluginIsNotInitializedYetText);
            }
            var viewModel = interfacePlugin.GetViewModel(version);
            viewModel.UnsubscribeEvents();
            interfacePlugin.InitializeViewModel(device.DeviceProperties, viewModel);
            viewModelData = viewModel as FeatureWorkingHours.WorkingHoursViewModelData;
            if (viewModelData == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.WorkingHours.FeatureId, false, Languages.TextResource.WorkingHoursModelIsNotReadyToUseText);
            }

            // Update Properties
            if (lightOnTime != null)
            {
                // A null light-on time leaves the initialised value.
                viewModelData.WorkingHours.Value = lightOnTime.Value;
            }

            // Return the result.
            return new ViewableConfigConverterResult(FeatureSet.WorkingHours.FeatureId, true, viewModel);
        }

        /// <summary>
        ///     Gets the feature configuration result for StartUpTime enable flag.
        /// </summary>
        /// <param name="device">The device in which the settings are being made.</param>
        /// <param name="fadeUpTime">Then Adjustable Fade Time Value.</param>
        /// <returns>The Feature Configuration Result</returns>
        public static ViewableConfigConverterResult GetAdjustableStartupTimeViewModel(
            IDevice device, int? fadeUpTime)
        {
            var version = 2;

            // Prepare the view model
            FeatureStartFadeUpTime.AdjustableStartupTimeViewModelData viewModelData;

            var interfacePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.StartUpFadeTime.FeatureId);
            if (interfacePlugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.StartUpFadeTime.FeatureId, false, Languages.TextResource.AdjSStartUpTimePluginIsNotInitializedYetText);
            }
            var viewModel = interfacePlugin.GetViewModel(version);
            viewModel.UnsubscribeEvents();
            interfacePlugin.InitializeViewModel(device.DeviceProperties, viewModel);
            viewModelData = viewModel as FeatureStartFadeUpTime.AdjustableStartupTimeViewModelData;
            if (viewModelData == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.StartUpFadeTime.FeatureId, false, Languages.TextResource.AdjSStartUpTimeModelIsNotReadyToUseText);
            }

            // Update Properties
            if (fadeUpTime != null)
            {
                // A null fade-up time leaves the value from the device properties.
                viewModelData.AstValue.Value = fadeUpTime.Value;
            }

            // Return the result.
            return new ViewableConfigConverterResult(FeatureSet.StartUpFadeTime.FeatureId, true, viewModel);
        }


        /// <summary>
        ///     Gets the feature configuration result for corridor enable flag.
        /// </summary>
        /// <param name="device">The device in which the settings are being made.</param>
        /// <param name="enable">The enable.</param>
        /// <param name="normalLevelDirectArcPowerControl">The Normal Level Direct Arc Power Control.</param>
        /// <param name="backgroundLevelDirectArcPowerControl">The Background Level Direct Arc Power Control.</param>
        /// <param name="delayTime">The Delay Time to support corridor feature.</param>
        /// <param name="fadeTime">The Fade Time to support corridor feature.</param>
        /// <param name="prolongTime">The  Prolong Time to support corridor feature.</param>
        /// <param name="prolongTimeInfinite">To identify the infinite Prolong Time.</param>
        /// <param name="activationTime">The Activation Time.</param>
        /// <returns>The Feature Configuration Result</returns>
        public static ViewableConfigConverterResult GetCorridorModeViewModel(IDevice device, bool? enable,
            int? normalLevelDirectArcPowerControl, int? backgroundLevelDirectArcPowerControl, int? delayTime,
            int? fadeTime, int? prolongTime, bool? prolongTimeInfinite, int? activationTime)
        {
            var version = 2;
            // A delay time raises the version.
            if (delayTime != null)
            {
                version = NumericConstants.atn(75);
            }

            // Enable is checked last, so it decides the version when both are given.
            if (enable != null)
            {
                version = NumericConstants.atn(23);
            }

            // Prepare the view model
            FeatureCorridor.CorridorViewModelData viewModelData;

            var interfacePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.CorridorMode.FeatureId);
            if (interfacePlugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.CorridorMode.FeatureId, false, Languages.TextResource.CorridorModePluginIsNotInitializedYetText);
            }
            var viewModel = interfacePlugin.GetViewModel(version);
            viewModel.UnsubscribeEvents();
            interfacePlugin.InitializeViewModel(device.DeviceProperties, viewModel);
            viewModelData = viewModel as FeatureCorridor.CorridorViewModelData;
            if (viewModelData == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.CorridorMode.FeatureId, false, Languages.TextResource.CorridorModeModelIsNotReadyToUseText);
            }

            // Update Properties
            if (enable != null)
            {
                viewModelData.FeatureEnabled = enable.Value;
            }

            if (normalLevelDirectArcPowerControl != null)
            {
                viewModelData.NormalLevel.Value = normalLevelDirectArcPowerControl.Value;
            }

            if (backgroundLevelDirectArcPowerControl != null)
            {
                viewModelData.BackGroundLevel.Value = backgroundLevelDirectArcPowerControl.Value;
            }

            if (delayTime != null)
            {
                viewModelData.FadeDelayTime.Value = delayTime.Value;
            }

            if (fadeTime != null)
            {
                viewModelData.FadeTime.Value = fadeTime.Value;
            }

            if (prolongTime != null)
            {
                viewModelData.ProlongTime.Value = prolongTime.Value;
            }

            // The infinite flag is set separately from the prolong time, and both can be supplied
            // together.
            if (prolongTimeInfinite != null)
            {
                viewModelData.ProlongTimeInfinite = prolongTimeInfinite.Value;
            }

            if (activationTime != null)
            {
                viewModelData.ActivationTime.Value = activationTime.Value;
            }

            // Return the result.
            return new ViewableConfigConverterResult(FeatureSet.CorridorMode.FeatureId, true, viewModel);
        }

        /// <summary>
        ///     Gets the feature configuration result for touch and dim enable flag.
        /// </summary>
        /// <param name="device">The device in which the settings are being made.</param>
        /// <param name="enable">The enable.</param>
        /// <param name="useLastKnownLevel">Weather to use the last known level or not</param>
        /// <param name="powerOnLevel">The Brown Out Level</param>
        /// <param name="ignoreToggleLimits">Weather to use the ignore toggle limits or not</param>
        /// <returns>The Feature Configuration Result</returns>
        public static ViewableConfigConverterResult GetTouchAndDimViewModel(IDevice device, bool? enable,
            bool? useLastKnownLevel, int? powerOnLevel, bool? ignoreToggleLimits)
        {
            var version = 1;
            // Ignore-toggle-limits needs version 2.
            if (ignoreToggleLimits != null)
            {
                version = 2;
            }

            // Enable is checked last and decides the version.
            if (enable != null)
            {
                version = NumericConstants.atn(75);
            }

            // When the device is null, the version check is skipped and the model is initialised
            // with null properties.
            if (device != null)
            {
                var devFeatureSetting = device.Features.Find(f => f.FeatureId == FeatureSet.TouchAndDim.FeatureId);
                // A requested version above the device's feature version is rejected before any
                // plugin work. For example, a device feature at version 1 rejects a call that
                // passes ignoreToggleLimits.
                if (version > devFeatureSetting.FeatureVersion)
                {
                    return new ViewableConfigConverterResult(FeatureSet.TouchAndDim.FeatureId, false, Languages.TextResource.TouchAndDimFeatureInputNotCorrect);
                }
            }
            
            // Prepare the view model
            FeatureTouchAndDim.TouchAndDimViewModelData viewModelData;

            var interfacePlugin = FeaturePluginLoader.FindPlugin(FeatureSet.TouchAndDim.FeatureId);
            if (interfacePlugin == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.TouchAndDim.FeatureId, false, Languages.TextResource.TouchAndDimPluginIsNotInitializedYetText);
            }
            var viewModel = interfacePlugin.GetViewModel(version);
            viewModel.UnsubscribeEvents();
            interfacePlugin.InitializeViewModel(device != null ? device.DeviceProperties : null, viewModel);
            viewModelData = viewModel as FeatureTouchAndDim.TouchAndDimViewModelData;
            if (viewModelData == null)
            {
                return new ViewableConfigConverterResult(FeatureSet.TouchAndDim.FeatureId, false, Languages.TextResource.TouchAndDimModelIsNotReadyToUseText);
            }

            // Update Properties
            if (enable != null)
            {
                viewModelData.FeatureEnabled = enable.Value;
            }

            if (useLastKnownLevel != null)
            {
                viewModelData.UseLastKnownLevel.Value = useLastKnownLevel.Value;
            }

            if (powerOnLevel != null)
            {
                viewModelData.BrownOutLevel.Value = powerOnLevel.Value;
            }

            // Ignore-toggle-limits support follows the chosen version. Versions 2 and above expose
            // it.
            viewModelData.HasIgnoreToggleLimits = version >= 2;

            if (ignoreToggleLimits != null)
            {
                viewModelData.IgnoreToggleLimits.Value = ignoreToggleLimits.Value;
            }

            // Return the result.
            return new ViewableConfigConverterResult(FeatureSet.TouchAndDim.FeatureId, true, viewModel);
        }

        #region Help Methods

        /// <summary>
        ///     Gets the midnight shift in Minutes from dynadimmer coordinates.
        /// </summary>
        /// <param name="latitudeCoordindate">The latitude coordindate.</param>
        /// <param name="longitudeCoordindate">The longitude coordindate.</param>
        /// <param name="timeZone">The time zone.</param>
        /// <param name="daylightSaving">The daylight saving.</param>
        /// <param name="northSelected">The north selected.</param>
        /// <param name="southSelected">The south selected.</param>
        /// <param name="eastSelected">The east selected.</param>
        /// <param name="westSelected">The west selected.</param>
        /// <returns>Midnight shift time in minutes</returns>
        private static int? GetDynadimmerMidnightShiftInMins(PolarCoordinate latitudeCoordindate,
            PolarCoordinate longitudeCoordindate,
            int? timeZone, bool? daylightSaving, bool? northSelected, bool? southSelected, bool? eastSelected,
            bool? westSelected)
        {
            // Every location input must be present. If any one is missing, the method returns null
            // and no offset is set.
            if (latitudeCoordindate != null && longitudeCoordindate != null && timeZone != null &&
                daylightSaving != null && northSelected != null && southSelected != null && eastSelected != null &&
                westSelected != null)
            {
                decimal locationLatitude;
                decimal locationLongitude;
                // All three checks must pass: latitude, longitude and time zone. The && chain
                // stops at the first failure, so a bad latitude skips the longitude check.
                if (GetLocationLatitude(out locationLatitude, latitudeCoordindate, northSelected.Value,
                        southSelected.Value) &&
                    GetLocationLongitude(out locationLongitude, longitudeCoordindate, eastSelected.Value,
                        westSelected.Value)
                    && GetTimeZoneDynadimmer(timeZone.Value))
                {
                    var calculatedMidpoint = default(DateTime);
                    int? result = null;
                    // Reference midnight at the start of day 2 of the fixed year. The scene times
                    // built below use the same year, so offsets and scene times share one
                    // timeline.
                    var coordinateTime = new DateTime(NumericConstants.atn(96), 1, 2, 0, 0, 0);
                    // If the midpoint cannot be calculated, result stays null and the caller keeps
                    // the plugin's initial offset.
                    if (Calculation.CalculateMidpoint(locationLatitude, locationLongitude, timeZone.Value,
                        ref calculatedMidpoint, daylightSaving.Value))
                    {
                        // Minutes from the reference midnight to the calculated midpoint. A
                        // midpoint before that midnight gives a negative offset. For example,
                        // 23:30 on day 1 gives -30 and 00:45 on day 2 gives 45. The cast drops any
                        // fraction of a minute.
                        result = (int)(calculatedMidpoint - coordinateTime).TotalMinutes;
                    }
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        ///     Gets the location longitude from polar coordinates.
        /// </summary>
        /// <param name="locationLongitude">The location longitude.</param>
        /// <param name="longitudeCoordinate">The longitude coordinate.</param>
        /// <param name="east">if set to <c>true</c> [east].</param>
        /// <param name="west">if set to <c>true</c> [west].</param>
        /// <returns>
        ///     True: successful
        ///     False: Longitude can't be parsed.
        /// </returns>
        private static bool GetLocationLongitude(out decimal locationLongitude, PolarCoordinate longitudeCoordinate, bool east, bool west)
        {
            var locationLongitudeFromCoordinate = longitudeCoordinate.ToSingleDecimal();

            locationLongitude = locationLongitudeFromCoordinate;

            // Before the sign is applied, the magnitude must be within 0 to 180 degrees.
            if (locationLongitude > 180 || locationLongitude < 0)
                return false;

            // Both directions at once are rejected. With neither one selected, the longitude
            // counts as east and stays positive.
            if (east == true && west == true)
                return false;
            
            // West is stored as a negative longitude.
            if (west == true)
                locationLongitude = -locationLongitude;

            return true;
        }

        /// <summary>
        ///     Gets the location latitude from polar coordinates.
        /// </summary>
        /// <param name="locationLatitude">The location latitude.</param>
        /// <param name="latitudeCoordinate">The latitude coordinate.</param>
        /// <param name="north">if set to <c>true</c> [north].</param>
        /// <param name="south">if set to <c>true</c> [south].</param>
        /// <returns>
        ///     True: successful
        ///     False: Latitude can't be parsed.
        /// </returns>
        private static bool GetLocationLatitude(out decimal locationLatitude, PolarCoordinate latitudeCoordinate, bool north, bool south)
        {
            var locationLatitudeFromCoordinate = latitudeCoordinate.ToSingleDecimal();

            locationLatitude = locationLatitudeFromCoordinate;

            // The magnitude must be within 0 to 90 degrees.
            if (locationLatitude > 90 || locationLatitude < 0)
                return false;

            // Both directions at once are rejected. With neither one selected, the latitude counts
            // as north.
            if (north == true && south == true)
                return false;
            
            // South is stored as a negative latitude.
            if (south == true)
                locationLatitude = -locationLatitude;

            return true;
        }

        /// <summary>
        ///     Gets the polar coordainte from users input parameters.
        /// </summary>
        /// <param name="degree">The degree.</param>
        /// <param name="minute">The minute.</param>
        /// <param name="second">The second.</param>
        /// <returns>Polar coordinate</returns>
        private static PolarCoordinate GetPolarCoordainte(int? degree, int? minute, int? second)
        {
            // If any of these params is null, return null value.
            if (degree != null && minute != null && second != null)
            {
                // All three parts are required. For example, 51, 30 and 0 form one coordinate, and
                // ToSingleDecimal combines the parts later.
                return new PolarCoordinate(Convert.ToDecimal(degree), Convert.ToDecimal(minute),
                    Convert.ToDecimal(second));
            }

            return null;
        }

        /// <summary>
        ///     Gets the time zone dynadimmer.
        /// </summary>
        /// <param name="timeZone">The time zone.</param>
        /// <returns>bool result</returns>
        private static bool GetTimeZoneDynadimmer(int timeZone)
        {
            // Inclusive range -12 to 12. A value outside it stops the midnight shift calculation.
            return timeZone <= 12 && timeZone >= -12;
        }

        /// <summary>
        ///     Gets a specified time expressed in format "hh:mm" to date time.
        /// </summary>
        /// <param name="time">The time expressed in format "hh:mm".</param>
        /// <param name="concreteModel">the concrete view model</param>
        /// <returns>a date object</returns>
        private static DateTime? GetDateTimeFromDynadimHHMM(FeatureDynadimmer.DynadimmerViewModelData concreteModel,
            string time)
        {
            DateTime parsedTime;
            // ":00" is appended so "hh:mm" is parsed as hh:mm:ss. TryParse uses the current
            // culture and fills in today's date. Input that does not parse returns null, and the
            // caller turns that into a failure result.
            if (DateTime.TryParse(time + ":00", out parsedTime) == false)
            {
                return null;
            }

            if (concreteModel.TimeBased.Value)
            {
                // In time-based mode the parsed value is returned as is, with today's date rather
                // than the reference year.
                return parsedTime;
            }

            // lastHour is derived from the model's EndHour. Hours from lastHour up to, but not
            // including, StartHour fall in the gap handled below.
            var lastHour = concreteModel.EndHour - NumericConstants.atn(15);
            int hour;
            if (parsedTime.Hour >= lastHour && parsedTime.Hour < concreteModel.StartHour)
            {
                // A time between the end and the start of the schedule moves to the nearest of both.
                hour = parsedTime.Hour;
                // Ties go to lastHour. For example, with lastHour 4 and StartHour 8, hour 6 gives
                // 8-6=2 >= 6-4=2, so it moves to 4. Hour 7 gives 1 >= 3, which is false, so it
                // moves to 8.
                if (concreteModel.StartHour - hour >= hour - lastHour)
                {
                    hour = lastHour;
                    // Day 2 places the time after midnight. The minutes of the entered time are
                    // dropped when it snaps to an hour boundary.
                    return new DateTime(NumericConstants.atn(96), 1, 2, hour, 0, 0);
                }

                hour = concreteModel.StartHour;
                // Day 1 places the StartHour on the evening side of midnight.
                return new DateTime(NumericConstants.atn(96), 1, 1, hour, 0, 0);
            }

            // Hours before lastHour count as after midnight and go on day 2. The exact reference
            // instant on day 2 also goes there.
            if ((parsedTime.Hour >= 0 && parsedTime.Hour < lastHour) ||
                parsedTime == new DateTime(NumericConstants.atn(96), 1, 2, NumericConstants.atn(83), 0, 0))
            {
                return new DateTime(NumericConstants.atn(96), 1, 2, parsedTime.Hour, parsedTime.Minute, 0);
            }

            // All remaining hours count as evening times and go on day 1 of the reference year.
            return new DateTime(NumericConstants.atn(96), 1, 1, parsedTime.Hour, parsedTime.Minute, 0);
        }

        /// <summary>
        ///     Gets a specified time expressed in format "hh:mm" to date time.
        /// </summary>
        /// <param name="time">The time expressed in format "hh:mm".</param>
        /// <param name="concreteModel">the concrete view model</param>
        /// <returns>a date object</returns>
        private static DateTime? GetDateTimeFromDynadimHHMM(
            FeatureDynadimmerDualChannel.DynadimmerDualChannelViewModelData concreteModel, string time)
        {
            DateTime parsedTime;
            // Parsing and the time-based shortcut match the single-channel overload. Only the
            // model type differs.
            if (DateTime.TryParse(time + ":00", out parsedTime) == false)
            {
                return null;
            }

            if (concreteModel.TimeBased.Value)
            {
                return parsedTime;
            }

            // Same derivation as the single-channel overload. lastHour is EndHour minus a fixed
            // constant, and the gap runs from it up to StartHour.
            var lastHour = concreteModel.EndHour - NumericConstants.atn(15);
            int hour;
            if (parsedTime.Hour >= lastHour && parsedTime.Hour < concreteModel.StartHour)
            {
                // A time between the end and the start of the schedule moves to the nearest of both.
                hour = parsedTime.Hour;
                // Ties go to lastHour, with the same worked numbers as the single-channel
                // overload.
                if (concreteModel.StartHour - hour >= hour - lastHour)
                {
                    hour = lastHour;
                    return new DateTime(NumericConstants.atn(96), 1, 2, hour, 0, 0);
                }

                hour = concreteModel.StartHour;
                return new DateTime(NumericConstants.atn(96), 1, 1, hour, 0, 0);
            }

            // Hours before lastHour, or the exact reference instant, go on day 2. Everything else
            // goes on day 1.
            if ((parsedTime.Hour >= 0 && parsedTime.Hour < lastHour) ||
                parsedTime == new DateTime(NumericConstants.atn(96), 1, 2, NumericConstants.atn(83), 0, 0))
            {
                return new DateTime(NumericConstants.atn(96), 1, 2, parsedTime.Hour, parsedTime.Minute, 0);
            }

            return new DateTime(NumericConstants.atn(96), 1, 1, parsedTime.Hour, parsedTime.Minute, 0);
        }

        #endregion
    }
}
