/*
 * Checks and repairs the ordering of a cooling fan schedule held in an ActiveCoolingViewModelData.
 * The overloads taking FeatureViewModel reject any other view model with ArgumentException and do
 * nothing when the model is not valid. The flagging path converts the start and max resistances to
 * temperatures using the model's beta and resistance values. It then marks out-of-order pairs with
 * Error status and a shared message, leaving the values unchanged. ValidateAndApplySchedule
 * instead reaches the repairing overload, which fixes the order on a clone and copies it back.
 */
using System;
using System.Linq;
using FeatureActiveCooling;
using FeatureGenerics.ViewModel;
using Utility;

internal static class ActiveCoolingScheduler
{
    internal static void ApplyFanSchedule(FeatureViewModel viewModel)
    {
        var data = viewModel as ActiveCoolingViewModelData;
        if (data == null)
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, "data"));
        if (!data.IsValid)
            return;

        int beta = data.BetaValue.Value;
        int res = data.ResistanceValue.Value;
        var t1 = Calculation.ResistanceToTemperature(data.Schedule.RFanStartTemperature.Value, beta, res, 0);
        var t2 = Calculation.ResistanceToTemperature(data.Schedule.RFanMaxTemperature.Value, beta, res, 0);
        var minLevel = data.Schedule.FanMinLevel.Value;
        var startLevel = data.Schedule.FanStartLevel.Value;
        var maxLevel = data.Schedule.FanMaxLevel.Value;

        // Both temperature parameters get the same status and message, so the user sees the
        // conflict on each.
        if (t1 > t2)
        {
            data.Schedule.RFanStartTemperature.Status = ParameterStatus.Error;
            data.Schedule.RFanMaxTemperature.Status = ParameterStatus.Error;
            data.Schedule.RFanStartTemperature.StatusMessage = Strings.ResourceText07;
            data.Schedule.RFanMaxTemperature.StatusMessage = data.Schedule.RFanStartTemperature.StatusMessage;
        }

        // A min level above the start level returns here, so the start-versus-max check is
        // skipped; for example, min 30, start 20 and max 10 flags only min and start.
        if (minLevel > startLevel)
        {
            data.Schedule.FanMinLevel.Status = ParameterStatus.Error;
            data.Schedule.FanStartLevel.Status = ParameterStatus.Error;
            data.Schedule.FanMinLevel.StatusMessage = Strings.ResourceText06;
            data.Schedule.FanStartLevel.StatusMessage = data.Schedule.FanMinLevel.StatusMessage;
            return;
        }

        if (startLevel > maxLevel)
        {
            data.Schedule.FanStartLevel.Status = ParameterStatus.Error;
            data.Schedule.FanMaxLevel.Status = ParameterStatus.Error;
            data.Schedule.FanStartLevel.StatusMessage = Strings.ResourceText08;
            data.Schedule.FanMaxLevel.StatusMessage = data.Schedule.FanStartLevel.StatusMessage;
        }
    }

    /// <summary>
    /// Because data is typed ActiveCoolingViewModelData, the call below binds to the repairing
    /// overload, not the flagging one.
    /// </summary>
    internal static void ValidateAndApplySchedule(FeatureViewModel viewModel)
    {
        var data = viewModel as ActiveCoolingViewModelData;
        if (data == null)
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, "data"));
        if (data.IsValid)
            ApplyFanSchedule(data);
    }

    internal static void ApplyFanSchedule(ActiveCoolingViewModelData model)
    {
        // Repairs go to a clone, so the model is overwritten through Copy only when at least one
        // repair was made.
        var localModel = (ActiveCoolingViewModelData)model.Clone();

        var tempValues = new[]{Calculation.ResistanceToTemperature(model.Schedule.RFanStartTemperature.Value, model.BetaValue.Value, model.ResistanceValue.Value, 0),
                               Calculation.ResistanceToTemperature(model.Schedule.RFanMaxTemperature.Value, model.BetaValue.Value, model.ResistanceValue.Value, 0),
                               model.Schedule.FanMinLevel.Value,
                               model.Schedule.FanStartLevel.Value,
                               model.Schedule.FanMaxLevel.Value};
        // Any negative temperature or level leaves the model untouched.
        if (tempValues.Any(x => x < 0))
            return;
        var changed = false;

        if (tempValues[0] > tempValues[1])
        {
            // Setting the start resistance equal to the max resistance makes both convert to the
            // same temperature.
            localModel.Schedule.RFanStartTemperature.Value = model.Schedule.RFanMaxTemperature.Value;
            changed = true;
        }

        // Levels are only pulled down, never raised: min 40 with start 30 gives min 30.
        if (tempValues[2] > tempValues[3])
        {
            localModel.Schedule.FanMinLevel.Value = tempValues[3];
            changed = true;
        }

        if (tempValues[3] > tempValues[4])
        {
            localModel.Schedule.FanStartLevel.Value = tempValues[4];
            changed = true;
        }

        if (changed)
            model.Copy(localModel);
    }
}
