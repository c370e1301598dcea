/*
 * Fills an amp-dim view model with values read from ParameterTable, after confirming the model's
 * runtime type, then validates the filled model.
 */
using System;
using FeatureAmpDim;
using FeatureGenerics;
using FeatureGenerics.ViewModel;

internal static class AmpDimViewModelUpdater
{
    internal static void UpdateFromFeature(FeatureViewModel model)
    {
        var ampDimModel = model as AmpDimViewModelData;
        // Any other model type makes the as-cast yield null, so the mismatch is reported as an
        // InvalidCastException naming the model's feature id.
        if (ampDimModel == null)
        {
            throw new InvalidCastException(string.Format(FeatureGenericStrings.Validator_ViewModelTypeIncorrect, model.FeatureId));
        }
        ApplyDefaults(ampDimModel);
    }

    private static void ApplyDefaults(AmpDimViewModelData model)
    {
        // Any nonzero value counts as enabled; only zero disables.
        model.HasEnabled = ParameterTable.mr(1) != 0;
        model.Values.StopVoltage.Min = ParameterTable.mr(10);
        model.Values.StopVoltage.Max = ParameterTable.mr(11);
        model.Values.StopVoltage.Value = ParameterTable.mr(8);
        model.Values.StopLevel.Min = ParameterTable.mr(7);
        model.Values.StopLevel.Max = ParameterTable.mr(6);
        model.Values.StopLevel.Value = ParameterTable.mr(7);
        model.Values.StartVoltage.Min = ParameterTable.mr(8);
        model.Values.StartVoltage.Max = ParameterTable.mr(9);
        model.Values.StartVoltage.Value = ParameterTable.mr(30);
        model.MinvaluesDistance = ParameterTable.mr(31);
        // Validation runs last, once every bound and value has been assigned.
        model.Validate();
    }
}
