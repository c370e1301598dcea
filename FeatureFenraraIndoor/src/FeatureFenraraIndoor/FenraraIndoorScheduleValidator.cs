/*
 * Checks and adjusts the dimming schedule of a FENRARAIndoorViewModelData, whose start-dim,
 * stop-dim and turn-off points are stored as resistances and turned into temperatures using a
 * resistance built from the model. Both entry points reject any other view model type, do nothing
 * unless the model is valid, and then branch on whether LED light engines are present and enabled.
 * The value-changed path only sets warning statuses and messages. The validate path first applies
 * resistance limits, then rewrites values (light-engine defaults, or clamped temperatures and
 * turn-off spacing), and finally calls the model's own Validate.
 */
using System;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureFenraraIndoor
{
    internal static class FenraraIndoorScheduleValidator
    {
        #region Fields

        /// <summary>
        /// Default start-dim and stop-dim resistances for LED light engines. The value-changed path
        /// warns when the schedule differs from them, and the validate path writes them when the
        /// model reports no start/stop value.
        /// </summary>
        private const int DEFAULT_LLE_START_DIM = 2263;
        private const int DEFAULT_LLE_STOP_DIM = 1757;

        #endregion

        internal static void LightEngine_OnModelValueChanged(FeatureGenerics.ViewModel.FeatureViewModel viewModel)
        {
            var tempModel = viewModel as FENRARAIndoorViewModelData;
            // Only FENRARAIndoorViewModelData is supported; any other view model type, or null,
            // throws.
            if (tempModel == null)
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(FENRARAIndoorViewModelData)));
            if (tempModel.IsValid)
            {
                // The light-engine branch runs only when both conditions hold, so a model whose
                // LED light engines are switched off is checked as a resistance-based schedule.
                if (tempModel.HasLedLightEngines && tempModel.LightEnginesEnabled.Value)
                    LightEngineTrue_OnModelValueChanged(tempModel);
                else LightEngineFalse_OnModelValueChanged(tempModel);
            }
        }

        internal static void LightEngine_OnModelValidate(FeatureGenerics.ViewModel.FeatureViewModel viewModel)
        {
            var tempModel = viewModel as FENRARAIndoorViewModelData;
            if (tempModel == null)
                throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(FENRARAIndoorViewModelData)));
            if (tempModel.IsValid)
            {
                // Limits are applied before either branch, so both branches and the final Validate
                // see the schedule after ResistanceHelper has processed it.
                ResistanceHelper.ApplyResistanceLimits(tempModel.Schedule, ResistanceHelper.BuildResistance(tempModel));
                if (tempModel.HasLedLightEngines && tempModel.LightEnginesEnabled.Value)
                {
                    LledDataPoints_OnModelValidate(tempModel);
                }
                else
                {
                    CheckResistanceValues(tempModel);
                }
                // Validate runs after every rewrite above, so its result reflects the adjusted
                // values.
                tempModel.Validate();
            }
        }

        #region model value changed events
        /// <summary>
        /// Only flags deviations: a start or stop resistance that differs from its default gets a
        /// Warning and a message. No value is changed, and no status is reset to Valid here.
        /// </summary>
        private static void LightEngineTrue_OnModelValueChanged(FENRARAIndoorViewModelData model)
        {
            if (model.Schedule.RStartDim.Value != DEFAULT_LLE_START_DIM)
            {
                model.Schedule.RStartDim.Status = ParameterStatus.Warning;
                model.Schedule.RStartDim.StatusMessage = Strings.LocalizedText20;
            }
            if (model.Schedule.RStopDim.Value != DEFAULT_LLE_STOP_DIM)
            {
                model.Schedule.RStopDim.Status = ParameterStatus.Warning;
                model.Schedule.RStopDim.StatusMessage = Strings.LocalizedText21;
            }

            if (model.HasTurnOffPoint.Value)
                model.Schedule.RTurnOff.Clip();
        }

        private static void LightEngineFalse_OnModelValueChanged(FENRARAIndoorViewModelData model)
        {
            FenraraIndoorResistance resistance = ResistanceHelper.BuildResistance(model);

            // The result of ResistanceToTemperature can be assigned to an int (see
            // turnOffTemperature), so this path compares whole-number temperatures, unlike the
            // Double conversions used during validation.
            double startTemperature = Calculation.ResistanceToTemperature(model.Schedule.RStartDim.Value, resistance.BetaValue,
                resistance.ResistanceValue, resistance.SeriesResistor);


            double stopTemperature = Calculation.ResistanceToTemperature(
                model.Schedule.RStopDim.Value, resistance.BetaValue,
                resistance.ResistanceValue, resistance.SeriesResistor);


            int minDistance = model.MinValueDistance.Value;

            // The expected order is start below stop, with at least MinValueDistance between them.
            // Example: start 40, stop 43, min 5 gives a gap of 3, so both points get the
            // minimum-distance message. If start is above stop, only the ordering warning is set.
            if (startTemperature > stopTemperature)
            {
                model.Schedule.RStartDim.Status = ParameterStatus.Warning;
                model.Schedule.RStopDim.Status = ParameterStatus.Warning;
                model.Schedule.RStartDim.StatusMessage = Strings.StartDimTemperatureWarning;
                model.Schedule.RStopDim.StatusMessage = model.Schedule.RStartDim.StatusMessage;
            }
            else if (stopTemperature - startTemperature < minDistance)
            {
                model.Schedule.RStartDim.Status = ParameterStatus.Warning;
                model.Schedule.RStopDim.Status = ParameterStatus.Warning;
                model.Schedule.RStartDim.StatusMessage = $"{Strings.MinimumDistanceShouldBe} {minDistance}{Strings.UnitCelcius}";
                model.Schedule.RStopDim.StatusMessage = model.Schedule.RStartDim.StatusMessage;
            }
            // Without a turn-off point, the turn-off status is set back to Valid so that a warning
            // from an earlier check does not remain.
            if (model.HasTurnOffPoint.Value)
            {
                int turnOffTemperature = Calculation.ResistanceToTemperature(model.Schedule.RTurnOff.Value, resistance.BetaValue,
                    resistance.ResistanceValue, resistance.SeriesResistor);

                // If turn-off is below stop-dim, both are warned and the method returns, so the
                // spacing check is skipped.
                if (stopTemperature > turnOffTemperature)
                {
                    model.Schedule.RStopDim.Status = ParameterStatus.Warning;
                    model.Schedule.RTurnOff.Status = ParameterStatus.Warning;
                    model.Schedule.RStopDim.StatusMessage = Strings.TempBelowTurnOff;
                    model.Schedule.RTurnOff.StatusMessage = model.Schedule.RStopDim.StatusMessage;
                    return;
                }
                // Example: stop 43, turn-off 46, min 5 gives a gap of 3, which is below 5, so stop
                // and turn-off both get the distance warning.
                if (turnOffTemperature - stopTemperature < minDistance)
                {
                    model.Schedule.RStopDim.Status = ParameterStatus.Warning;
                    model.Schedule.RTurnOff.Status = ParameterStatus.Warning;
                    model.Schedule.RStopDim.StatusMessage = Strings.MinimumDistanceShouldBe + $"{minDistance}{Strings.UnitCelcius}";
                    model.Schedule.RTurnOff.StatusMessage = model.Schedule.RStopDim.StatusMessage;
                }
            }
            else
                model.Schedule.RTurnOff.Status = ParameterStatus.Valid;
        }
        #endregion

        #region model validate events
        private static void LledDataPoints_OnModelValidate(FENRARAIndoorViewModelData tempModel)
        {
            // Start and stop are replaced with the defaults only when the model reports no
            // start/stop value. Values that were entered are kept.
            if (!tempModel.Startstopdimhasvalue)
            {
                tempModel.Schedule.RStartDim.Value = DEFAULT_LLE_START_DIM;
                tempModel.Schedule.RStopDim.Value = DEFAULT_LLE_STOP_DIM;
            }
            if (tempModel.HasTurnOffPoint.Value) tempModel.Schedule.RTurnOff.Clip();
        }

        private static void CheckResistanceValues(FENRARAIndoorViewModelData tempModel)
        {
            FenraraIndoorResistance Resistance = ResistanceHelper.BuildResistance(tempModel);
            double startTemperature = Calculation.ResistanceToTemperatureDouble(tempModel.Schedule.RStartDim.Value,
                Resistance.BetaValue, Resistance.ResistanceValue, Resistance.SeriesResistor);
            double stopTemperatureD = Calculation.ResistanceToTemperatureDouble(tempModel.Schedule.RStopDim.Value,
                Resistance.BetaValue, Resistance.ResistanceValue, Resistance.SeriesResistor);
            // A negative temperature from either conversion ends the method with no clamping and
            // no turn-off handling.
            if (startTemperature < 0)
            {
                return;
            }
            if (stopTemperatureD < 0)
            {
                return;
            }
            // A start below the minimum is raised to that minimum and written back as a
            // resistance. The local variable is updated as well, so the next check sees the
            // clamped value.
            if (startTemperature < Constants.LightEngine.MIN_START_STOP_DIM_TEMPERATURE)
            {
                startTemperature = Constants.LightEngine.MIN_START_STOP_DIM_TEMPERATURE;
                tempModel.Schedule.RStartDim.Value =
                    Calculation.TemperatureToResistance(startTemperature, Resistance.BetaValue,
                        Resistance.ResistanceValue, Resistance.SeriesResistor);
            }
            // A start above the maximum is not set to that maximum. It is set to NOM_TEMP minus
            // MinValueDistance instead.
            if (startTemperature > Constants.LightEngine.MAX_START_DIM_TEMPERATURE_DMA)
            {
                startTemperature = Constants.LightEngine.NOM_TEMP - tempModel.MinValueDistance.Value; 
                tempModel.Schedule.RStartDim.Value =
                    Calculation.TemperatureToResistance(startTemperature, Resistance.BetaValue, Resistance.ResistanceValue, Resistance.SeriesResistor);
            }
            // A stop above the maximum is clamped to the maximum and converted back to a
            // resistance.
            if (stopTemperatureD > Constants.LightEngine.MAX_START_DIM_TEMPERATURE_DMA)
            {
                stopTemperatureD = Constants.LightEngine.MAX_START_DIM_TEMPERATURE_DMA;
                tempModel.Schedule.RStopDim.Value =
                    Calculation.TemperatureToResistance(stopTemperatureD, Resistance.BetaValue,
                        Resistance.ResistanceValue, Resistance.SeriesResistor);
            }

            //after start/stop change we need to recalculate TurnOffThreshold
            if (!tempModel.HasTurnOffPoint.Value)
            {
                tempModel.Schedule.RTurnOff.Clip();
                return;
            }
            // PerformRecalculation reads the stop temperature again from RStopDim, so any clamp
            // applied above is included.
            PerformRecalculation(tempModel, Resistance);
        }

        /// <summary>
        /// Enforces that the turn-off temperature is at least MinValueDistance above the stop-dim
        /// temperature. It moves turn-off up when there is room below the maximum, and otherwise
        /// moves stop-dim down.
        /// </summary>
        private static void PerformRecalculation(FENRARAIndoorViewModelData tempModel, FenraraIndoorResistance resistance)
        {
            double stopTemperature = Calculation.ResistanceToTemperatureDouble(tempModel.Schedule.RStopDim.Value,
                resistance.BetaValue, resistance.ResistanceValue, resistance.SeriesResistor);
            double turnOffTemperature =
                Calculation.ResistanceToTemperatureDouble(tempModel.Schedule.RTurnOff.Value, resistance.BetaValue,
                    resistance.ResistanceValue, resistance.SeriesResistor);
            // A positive distance is the amount by which turn-off falls short of stop plus
            // MinValueDistance. Example: stop 80, turn-off 83, min 5 gives 80 - 83 + 5 = 2.
            double distance = stopTemperature - turnOffTemperature + tempModel.MinValueDistance.Value;
            if (distance > 0)
            {
                // Continuing the example, turn-off becomes 85 (stop + min) if the maximum is at
                // least 85. Otherwise stop becomes 78 (turn-off − min), keeping the turn-off point
                // where it is.
                if (Constants.LightEngine.MAX_START_DIM_TEMPERATURE_DMA - turnOffTemperature >= distance)
                    tempModel.Schedule.RTurnOff.Value = Calculation.TemperatureToResistance(
                        turnOffTemperature + distance, resistance.BetaValue,
                        resistance.ResistanceValue, resistance.SeriesResistor);
                else
                    tempModel.Schedule.RStopDim.Value = Calculation.TemperatureToResistance(
                        stopTemperature - distance, resistance.BetaValue,
                        resistance.ResistanceValue, resistance.SeriesResistor);
            }
        }
        #endregion
    }
}
