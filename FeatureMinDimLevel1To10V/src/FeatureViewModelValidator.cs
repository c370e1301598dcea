/*
 * Validates a feature view model by rejecting null or wrong-type input with ArgumentException,
 * then checking the minimum dim level, the light level and the fade times, in that order. Curve
 * and fade-time failures are not thrown; they are recorded on the parameter as Invalid status with
 * a message.
 */
using System;
using System.CodeDom.Compiler;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security.Policy;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureMinDimLevel1To10V;

internal static class FeatureViewModelValidator
{
    private const byte ONE_TO_NINE_VOLT_LINEAR_INDEX = 2;

    private const byte ONE_TO_NINE_VOLT_REVERSED_LINEAR = 4;

    internal static void CheckViewModel(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        MinDimLevel1To10VViewModelData model = viewModel as MinDimLevel1To10VViewModelData;
        if (model == null)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, "FeatureMinDimLevel1To10V.MinDimLevel1To10VViewModel"));
        }

        // Runs before LightLevel.Validate so the Min chosen for the selected curve is already set
        // when that validation runs.
        ValidateMinDimLevel(model);

        model.LightLevel.Validate();

        ValidateFadeTimes(model);
    }

    internal static void RunViewModelCheck(FeatureViewModel viewModel)
    {
        CheckViewModel(viewModel);
    }

    private static void ValidateMinDimLevel(MinDimLevel1To10VViewModelData model)
    {
        if (!model.HasCurveSelection)
        {
            return;
        }

        Parameter<int> minDimLevelData = model.LightLevel;

        // Curve 4 lowers the minimum to 2, and any other curve restores OriginalMinDimLevel, so
        // switching away from curve 4 undoes the change.
        minDimLevelData.Min = model.CurveSelection.Value == ONE_TO_NINE_VOLT_REVERSED_LINEAR ? ONE_TO_NINE_VOLT_LINEAR_INDEX : model.OriginalMinDimLevel;

        // The curve is invalid if there is no curve map, the map lacks it, or a version below 1
        // selects curve 3 or higher; for example, version 0 with curve 3 fails even when the map
        // lists it.
        if (model.AvailableCurves == null || !model.AvailableCurves.ContainsKey(model.CurveSelection.Value) || (model.FeatureVersion < 1 && model.CurveSelection.Value >= 3))
        {
            model.CurveSelection.Status = ParameterStatus.Invalid;
            model.CurveSelection.StatusMessage = Strings.LabelSa;
        }
    }

    private static void ValidateFadeTimes(MinDimLevel1To10VViewModelData model)
    {
        if (!model.HasDimToOff)
        {
            return;
        }

        if (model.EnabledDimToOff.Value)
        {
            // Fade times are checked only when dim-to-off is enabled, and each must be a
            // FadeTimeDefaults key, so both may be flagged at once.
            if (!MinDimLevel1To10VViewModelDefaults.FadeTimeDefaults.ContainsKey(model.FadeOnTime.Value))
            {
                model.FadeOnTime.Status = ParameterStatus.Invalid;
                model.FadeOnTime.StatusMessage = Strings.LabelRv;
            }
            if (!MinDimLevel1To10VViewModelDefaults.FadeTimeDefaults.ContainsKey(model.FadeOffTime.Value))
            {
                model.FadeOffTime.Status = ParameterStatus.Invalid;
                model.FadeOffTime.StatusMessage = Strings.LabelRv;
            }
        }
    }
}
