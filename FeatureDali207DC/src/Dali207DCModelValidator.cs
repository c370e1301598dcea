/*
 * Checks a Dali207DC view model's fade-time and dimming-curve parameters for both channels, and
 * flags out-of-range ones by setting their Status to Invalid with an empty message. ValidateModel
 * does the work; CorrectModel repeats the type check, hands off to it and changes no values
 * itself.
 */
using System;
using FeatureGenerics.ViewModel;
using FeatureGenerics;

namespace FeatureDali207DC
{
  public static class Dali207DCModelValidator
  {
    public static void ValidateModel(FeatureViewModel viewModel)
    {
      Dali207DCViewModelData vm = viewModel as Dali207DCViewModelData;
      // Any model that is not a Dali207DCViewModelData, null included, is rejected before any
      // parameter is touched.
      if (vm == null)
      {
        throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, typeof(Dali207DCViewModel)));
      }

      // When IsValid is false, no parameter is checked or changed.
      if (vm.IsValid)
      {
        // A fade time passes when it is at most NoFade or equals Nonimplemented.
        if (vm.FastFadeTime.Value > (int)FastFadeTimeValues.NoFade &&
            vm.FastFadeTime.Value != (int)FastFadeTimeValues.Nonimplemented)
        {
          vm.FastFadeTime.Status    = ParameterStatus.Invalid;
          vm.FastFadeTime.StatusMessage = string.Empty;
        }

        if (vm.DimmingCurve.Value < (int)DimmingCurveValues.Logarithmic)
        {
          // Zero passes even though it is below Logarithmic; any other value under Logarithmic is
          // flagged.
          if (vm.DimmingCurve.Value != 0)
          {
            vm.DimmingCurve.Status    = ParameterStatus.Invalid;
            vm.DimmingCurve.StatusMessage = string.Empty;
          }
        }

        if (vm.FastFadeTime2.Value > (int)FastFadeTimeValues.NoFade &&
            vm.FastFadeTime2.Value != (int)FastFadeTimeValues.Nonimplemented)
        {
          vm.FastFadeTime2.Status = ParameterStatus.Invalid;
          vm.FastFadeTime2.StatusMessage = string.Empty;
        }

        if (vm.DimmingCurve2.Value < (int)DimmingCurveValues.Logarithmic)
        {
          if (vm.DimmingCurve2.Value != 0)
          {
            vm.DimmingCurve2.Status = ParameterStatus.Invalid;
            vm.DimmingCurve2.StatusMessage = string.Empty;
          }
        }
      }
    }

    public static void CorrectModel(FeatureViewModel viewModel)
    {
      Dali207DCViewModelData vm = viewModel as Dali207DCViewModelData;
      if (vm == null)
      {
        throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, typeof(Dali207DCViewModel)));
      }
      ValidateModel(vm);
    }
  }
}
