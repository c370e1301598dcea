/*
 * Checks and repairs the ordering rule that ties the occupancy/daylight levels to the field task
 * tuning value, which live in separate child view models of one master view model. Both methods
 * take the first matching child of each type from the master's ViewModels list, and throw if the
 * master or either child is missing. Validation marks offending parameters with an Error status
 * and a formatted message. Normalization resets out-of-order values to defaults, then validates
 * the result.
 */
using FeatureFieldTaskTuning;
using FeatureGenerics.ViewModel;
using FeatureOccupancyDaylight;
using FeaturesHandler.Validator;
using FeaturesHandler.ViewModel;
using System;
using System.Linq;

internal static class FeatureViewModelLinker
{
  /// <summary>
  /// Enforces background light level &lt;= eco level &lt;= field task tuning value. It only ever
  /// sets statuses to Error and never clears one, so any Error already on these parameters stays in
  /// place.
  /// </summary>
  internal static void ValidateOccupancyAndTuning(FeatureViewModel viewModel)
  {
    var masterViewModel = viewModel as MasterViewModel;

    if (masterViewModel == null)
    {
      throw new ArgumentException(string.Format(StringsValidator.ViewModelMissingMessage, nameof(MasterViewModel)));
    }

    // FirstOrDefault keeps only the first child of this type, and any later child of the same type
    // is ignored.
    var occupancyDaylightViewModel =
      masterViewModel.ViewModels.FirstOrDefault(f => f is OccupancyDaylightViewModel) as OccupancyDaylightViewModel;

    if (occupancyDaylightViewModel == null)
    {
      throw new InvalidCastException(string.Format(StringsValidator.ViewModelMissingMessage, nameof(OccupancyDaylightViewModel)));
    }

    var fieldTaskTuningViewModel = 
      masterViewModel.ViewModels.FirstOrDefault(f => f is FieldTaskTuningViewModel) as FieldTaskTuningViewModel;

    if (fieldTaskTuningViewModel == null)
    {
      throw new InvalidCastException(string.Format(StringsValidator.ViewModelMissingMessage, nameof(FieldTaskTuningViewModel)));
    }

    // When the feature is disabled, all checks are skipped and every status is left untouched.
    if (!occupancyDaylightViewModel.FeatureEnabled)
    {
      return;
    }

    // Both sides of this conflict are flagged, and each message quotes the other side's value. For
    // example, background 60 and eco 40 mark both parameters.
    if (occupancyDaylightViewModel.BackgroundLightLevel.Value > occupancyDaylightViewModel.EcoLevel.Value)
    {
      occupancyDaylightViewModel.BackgroundLightLevel.Status = ParameterStatus.Error;
      occupancyDaylightViewModel.BackgroundLightLevel.StatusMessage = string.Format(StringsValidator.BackgroundLightEcoMessage, occupancyDaylightViewModel.EcoLevel.Value);
      occupancyDaylightViewModel.EcoLevel.Status = ParameterStatus.Error;
      occupancyDaylightViewModel.EcoLevel.StatusMessage = string.Format(StringsValidator.EcoLevelBackgroundMessage, occupancyDaylightViewModel.BackgroundLightLevel.Value);
    }

    // Equal values pass, so eco 40 with tuning 40 returns here.
    if (occupancyDaylightViewModel.EcoLevel.Value <= fieldTaskTuningViewModel.FieldTaskTuningValue.Value)
    {
      return;
    }

    // If eco is already in error from the background check, its message is replaced with one
    // naming both the tuning and background values, so one message covers both conflicts.
    if (occupancyDaylightViewModel.EcoLevel.Status == ParameterStatus.Error)
    {
      occupancyDaylightViewModel.EcoLevel.StatusMessage = string.Format(StringsValidator.EcoLevelTuningMessage, fieldTaskTuningViewModel.FieldTaskTuningValue.Value, occupancyDaylightViewModel.BackgroundLightLevel.Value);
    }
    else
    {
      occupancyDaylightViewModel.EcoLevel.Status = ParameterStatus.Error;
      occupancyDaylightViewModel.EcoLevel.StatusMessage = string.Format(StringsValidator.EcoLevelTuningOnlyMessage, fieldTaskTuningViewModel.FieldTaskTuningValue.Value);
    }

    fieldTaskTuningViewModel.FieldTaskTuningValue.Status = ParameterStatus.Error;
    fieldTaskTuningViewModel.FieldTaskTuningValue.StatusMessage = string.Format(StringsValidator.TuningValueMessage, occupancyDaylightViewModel.EcoLevel.Value);
  }

  /// <summary>
  /// Unlike validation, the reset ignores FeatureEnabled and runs whenever either ordering is
  /// broken.
  /// </summary>
  internal static void NormalizeOccupancyAndTuning(FeatureViewModel viewModel)
  {
    var masterViewModel = viewModel as MasterViewModel;

    if (masterViewModel == null)
    {
      throw new ArgumentException(string.Format(StringsValidator.ViewModelMissingMessage, typeof(FttOsDhViewModel).Name), nameof(viewModel));
    }

    var occupancyDaylightViewModel = 
      masterViewModel.ViewModels.FirstOrDefault(f => f is OccupancyDaylightViewModel) as OccupancyDaylightViewModel;

    if (occupancyDaylightViewModel == null)
    {
      throw new InvalidCastException(string.Format(StringsValidator.ViewModelMissingMessage, nameof(OccupancyDaylightViewModel)));
    }

    var fieldTaskTuningViewModel = 
      masterViewModel.ViewModels.FirstOrDefault(f => f is FieldTaskTuningViewModel) as FieldTaskTuningViewModel;

    if (fieldTaskTuningViewModel == null)
    {
      throw new InvalidCastException(string.Format(StringsValidator.ViewModelMissingMessage, nameof(FieldTaskTuningViewModel)));
    }

    if (occupancyDaylightViewModel.BackgroundLightLevel.Value > occupancyDaylightViewModel.EcoLevel.Value ||
        occupancyDaylightViewModel.EcoLevel.Value > fieldTaskTuningViewModel.FieldTaskTuningValue.Value)
    {
      fieldTaskTuningViewModel.FieldTaskTuningValue.Value = fieldTaskTuningViewModel.FieldTaskTuningValue.Max;
      occupancyDaylightViewModel.BackgroundLightLevel.Value = occupancyDaylightViewModel.BackgroundLightLevel.Min;

      // Eco becomes the midpoint of its range, computed as a double and truncated by the byte
      // cast. Min 1 and Max 100 give 1 + 49.5 = 50.5, which is stored as 50.
      occupancyDaylightViewModel.EcoLevel.Value = (byte)(occupancyDaylightViewModel.EcoLevel.Min +
                                               ((occupancyDaylightViewModel.EcoLevel.Max -
                                                 occupancyDaylightViewModel.EcoLevel.Min) / 2.0));
    }

    // Validation then runs on the reset values, so a conflict left by the parameters' own Min/Max
    // bounds is still flagged.
    ValidateOccupancyAndTuning(viewModel);
  }
}
