using FeatureGenerics;
using FeatureGenerics.ViewModel;
using System;

/// <summary>
/// Marks view model parameters with a status and message; it never throws for out-of-range values.
/// </summary>
internal static class OccupancyDaylightValidator
{
    /// <summary>
    /// Validate a newly instanced viewmodel.
    /// </summary>
    /// <param name="viewModel">The view model data.</param>
    internal static void ValidateParameters(FeatureViewModel viewModel)
    {
        // The as cast gives null for null or any other view model type, which is reported as an
        // ArgumentException.
        FeatureOccupancyDaylight.OccupancyDaylightViewModelData model = viewModel as FeatureOccupancyDaylight.OccupancyDaylightViewModelData;

        if (model == null)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, ResourceIdTable.nn(18135)));
        }
        else
        {
            // This branch only ever sets a status, so a status set by an earlier call is not
            // reset.
            if (model.ProlongTime.Value > ConstantTable.nq(4) &&
               model.ProlongTime.Value < ConstantTable.nq(3))
            {
                model.ProlongTime.Status = (ParameterStatus)ConstantTable.nq(1);
                model.ProlongTime.StatusMessage = FeatureOccupancyDaylight.Strings.UnreferencedText4;
            }
         }
    }

    /// <summary>
    /// Validate modified data in viewmodel (fill in parameter status etc).
    /// </summary>
    /// <param name="viewModel">The view model data.</param>
    internal static void Validate(FeatureViewModel viewModel)
    {
        // Modified data goes through the same checks as a new view model.
        OccupancyDaylightValidator.ValidateParameters(viewModel);
    }
}
