/*
 * Checks and repairs the settings of a self-contained emergency view model. Both public entry
 * points reject a null model or a model of another type with an ArgumentException, then pass the
 * cast model to private helpers. The validating path runs only when the model already reports
 * IsValid. It leaves values alone and attaches a message and a user-triggered status to each
 * offending parameter. The correcting path runs unconditionally, overwrites each offending value
 * with the required one and marks it system-triggered. Each rule exists as a validate and correct
 * pair testing the same condition.
 */
using System;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureSelfContainedEmergency;

/// <summary>
/// Contains validation logic for view model for SelfContainedEmergency pages.
/// </summary>
internal static class SelfContainedEmergencyViewModelValidator
{
    /// <summary>
    /// Validates settings.
    /// </summary>
    /// <param name="viewModel">View model data.</param>
    /// <exception cref="ArgumentException">Throws if <paramref name="viewModel" /> is null.</exception>
    internal static void ValidateModel(FeatureViewModel viewModel)
    {
        // A null model raises ArgumentException with a generic message, not ArgumentNullException,
        // so callers catching only the latter will not see it.
        if (viewModel == null)
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);

        // The as cast yields null for any other FeatureViewModel subtype, and the next check turns
        // that into an ArgumentException naming the expected type.
        var concreteViewModel = viewModel as SelfContainedEmergencyViewModelData;

        if (concreteViewModel == null)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, typeof(SelfContainedEmergencyViewModelData)));


        // Runs only when every parameter passed its own check. The checks below only set a message
        // and a user-triggered status; they never change a value.
        if (concreteViewModel.IsValid)
            ValidateAllParameters(concreteViewModel);
    }


    /// <summary>
    /// Corrects all invalid parameters in the view model to their required values and marks the corrected parameters.
    /// </summary>
    /// <param name="viewModel">View model data.</param>
    /// <exception cref="ArgumentException">Throws if <paramref name="viewModel" /> is null.</exception>
    internal static void CorrectModel(FeatureViewModel viewModel)
    {
        if (viewModel == null)
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);

        var concreteViewModel = viewModel as SelfContainedEmergencyViewModelData;

        if (concreteViewModel == null)
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, typeof(SelfContainedEmergencyViewModelData)));

        // Unlike ValidateModel, there is no IsValid gate here, so corrections are applied whatever
        // state the model is in.
        CorrectAllParameters(concreteViewModel);
    }

    private static void ValidateAllParameters(SelfContainedEmergencyViewModelData concreteViewModel)
    {
        // Each rule sets status on a different parameter: function test interval, duration test
        // interval, accept time and battery capacity. The order of the two groups therefore does
        // not change the outcome.
        ValidateAllIndividuallyValidatableParameters(concreteViewModel);

        ValidateParametersForSelfContainedEmergencyTest(concreteViewModel);
    }

    private static void CorrectAllParameters(SelfContainedEmergencyViewModelData concreteViewModel)
    {
        // Each corrector writes its own parameter, and none reads a parameter another one writes,
        // so this order does not affect the result.
        CorrectDurationTestAcceptTimeIfRequired(concreteViewModel);

        CorrectEmergencySelfTestIntervalIfRequired(concreteViewModel);

        CorrectDurationTestIntervalIfRequired(concreteViewModel);

        CorrectBatteryCapacityIfInconsistent(concreteViewModel);
    }

    private static void ValidateParametersForSelfContainedEmergencyTest(SelfContainedEmergencyViewModelData concreteViewModel)
    {
        ValidateDurationTestAcceptTimeIfRequired(concreteViewModel);

        ValidateIfBatteryCapacityAndBatteryTypeAreConsistent(concreteViewModel);
    }

    private static void ValidateDurationTestAcceptTimeIfRequired(SelfContainedEmergencyViewModelData concreteViewModel)
    {
        // In the Australia region the accept time must equal the model's
        // DurationTestAustraliaDefault exactly, and any other region skips the rule. The value is
        // kept and only flagged.
        if (concreteViewModel.EmRegion.Value == FixedRegions.Australia &&
            concreteViewModel.EmDurationTestAcceptTime.Value != concreteViewModel.DurationTestAustraliaDefault)
        {
            concreteViewModel.EmDurationTestAcceptTime.StatusMessage = Strings.DurationTestAcceptTimeIncorrectForAustralia;
            concreteViewModel.EmDurationTestAcceptTime.Status = ParameterStatus.UserTriggeredInvalidity;
        }
    }

    private static void CorrectDurationTestAcceptTimeIfRequired(SelfContainedEmergencyViewModelData concreteViewModel)
    {
        if (concreteViewModel.EmRegion.Value == FixedRegions.Australia &&
            concreteViewModel.EmDurationTestAcceptTime.Value != concreteViewModel.DurationTestAustraliaDefault)
        {
            // The condition is the same as in the validator. Here the required default replaces
            // the value, and the status marks the change as system-made, with no message set.
            concreteViewModel.EmDurationTestAcceptTime.Value = concreteViewModel.DurationTestAustraliaDefault;
            concreteViewModel.EmDurationTestAcceptTime.Status = ParameterStatus.SystemTriggeredInvalidity;
        }
    }

    private static void ValidateIfBatteryCapacityAndBatteryTypeAreConsistent(SelfContainedEmergencyViewModelData concreteViewModel)
    {
        if (!AreBatteryCapacityAndTypeConsistent(concreteViewModel))
        {
            concreteViewModel.EmBatteryCapacity.StatusMessage = Strings.BatteryCapacityAndTypeAreNotConsistent;
            concreteViewModel.EmBatteryCapacity.Status = ParameterStatus.UserTriggeredInvalidity;
        }
    }

    private static void CorrectBatteryCapacityIfInconsistent(SelfContainedEmergencyViewModelData concreteViewModel)
    {
        if (!AreBatteryCapacityAndTypeConsistent(concreteViewModel))
        {
            // Zero is written whatever the battery type. It passes a later consistency check only
            // if 0 is a key in the capacity table for that type.
            concreteViewModel.EmBatteryCapacity.Value = 0;
            concreteViewModel.EmBatteryCapacity.Status = ParameterStatus.SystemTriggeredInvalidity;
        }
    }

    private static bool AreBatteryCapacityAndTypeConsistent(SelfContainedEmergencyViewModelData concreteViewModel)
    {
        // Capacity is consistent only when it is a key in the defaults table for the selected
        // type. For example, type Nmc with a capacity missing from the Nmc table fails the Nimh
        // test on type, the Nmc test on the key and the Lfp test on type, so false is returned.
        // Any type other than these three always yields false.
        var areCapacityAndTypeConsistent = (concreteViewModel.EmBatteryType.Value == (byte) BatteryType.Nimh) && SelfContainedEmergencyViewModelDefaults.BatteryCapacityForNimhDefaults.ContainsKey(concreteViewModel.EmBatteryCapacity.Value);

        if (areCapacityAndTypeConsistent)
            return true;

        areCapacityAndTypeConsistent = (concreteViewModel.EmBatteryType.Value == (byte) BatteryType.Nmc) && SelfContainedEmergencyViewModelDefaults.BatteryCapacityForNmcDefaults.ContainsKey(concreteViewModel.EmBatteryCapacity.Value);

        if (areCapacityAndTypeConsistent)
            return true;

        areCapacityAndTypeConsistent = concreteViewModel.EmBatteryType.Value == (byte) BatteryType.Lfp && SelfContainedEmergencyViewModelDefaults.BatteryCapacityForLfpDefaults.ContainsKey(concreteViewModel.EmBatteryCapacity.Value);

        return areCapacityAndTypeConsistent;
    }

    private static void ValidateAllIndividuallyValidatableParameters(SelfContainedEmergencyViewModelData concreteViewModel)
    {
        ValidateEmergencySelfTestIntervalIfRequired(concreteViewModel);

        ValidateEmergencySelfTestDurationIntervalIfRequired(concreteViewModel);
    }

    /// <summary>
    /// The correcting counterpart of ValidateEmergencySelfTestIntervalIfRequired.
    /// </summary>
    private static void CorrectEmergencySelfTestIntervalIfRequired(SelfContainedEmergencyViewModelData concreteViewModel)
    {
        // Outside automatic self-test mode the function test interval is left as it is.
        if (concreteViewModel.EmSelfTestMode.Value != (byte)SelfTestMode.Automatic) return;

        if (concreteViewModel.EmFunctionTestInterval.Value != concreteViewModel.FunctionTestIntervalFixedMode)
        {
            concreteViewModel.EmFunctionTestInterval.Value = concreteViewModel.FunctionTestIntervalFixedMode;
            concreteViewModel.EmFunctionTestInterval.Status = ParameterStatus.SystemTriggeredInvalidity;
        }
    }

    private static void ValidateEmergencySelfTestIntervalIfRequired(SelfContainedEmergencyViewModelData concreteViewModel)
    {
        // In automatic mode the function test interval must equal FunctionTestIntervalFixedMode,
        // and in any other mode it is not checked.
        if (concreteViewModel.EmSelfTestMode.Value == (byte)SelfTestMode.Automatic &&
            concreteViewModel.EmFunctionTestInterval.Value != concreteViewModel.FunctionTestIntervalFixedMode)
        {
            concreteViewModel.EmFunctionTestInterval.StatusMessage = Strings.EmergencyFunctionTestModeValueShouldBeAutomatic;
            concreteViewModel.EmFunctionTestInterval.Status = ParameterStatus.UserTriggeredInvalidity;
        }
    }

    private static void ValidateEmergencySelfTestDurationIntervalIfRequired(SelfContainedEmergencyViewModelData concreteViewModel)
    {
        // This uses the same mode gate as the function test rule, applied to the duration test
        // interval against DurationTestIntervalFixedMode.
        if (concreteViewModel.EmSelfTestMode.Value == (byte)SelfTestMode.Automatic && 
            concreteViewModel.EmDurationTestInterval.Value != concreteViewModel.DurationTestIntervalFixedMode)
        {
            concreteViewModel.EmDurationTestInterval.StatusMessage =
                Strings.DurationTestIntervalShouldBeFixedMode;
            concreteViewModel.EmDurationTestInterval.Status = ParameterStatus.UserTriggeredInvalidity;
        }
    }

    private static void CorrectDurationTestIntervalIfRequired(SelfContainedEmergencyViewModelData concreteViewModel)
    {
        if (concreteViewModel.EmSelfTestMode.Value == (byte)SelfTestMode.Automatic &&
            concreteViewModel.EmDurationTestInterval.Value != concreteViewModel.DurationTestIntervalFixedMode)
        {
            // This mirrors the validator above. Keep both conditions identical so that the models
            // flagged by validation are exactly the ones correction repairs.
            concreteViewModel.EmDurationTestInterval.Value = concreteViewModel.DurationTestIntervalFixedMode;
            concreteViewModel.EmDurationTestInterval.Status = ParameterStatus.SystemTriggeredInvalidity;
        }
    }
}
