using System;
using FeatureDriverTemperatureProtection;
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using Utility;

/// <summary>
/// Contains methods that validate and standardize the objects in the view model.
/// </summary>
internal static class TemperatureProtectionValidator
{
    /// <summary>
    /// The max value shutdown device can have
    /// </summary>
    private const int DEVICE_MINIMUM_SHUTDOWN_MAX_VALUE = 7;

    /// <summary>
    /// The minimum value stopDim device can have
    /// </summary>
    private const int DEVICE_MINIMUM_STOPDIM_MAX_VALUE = 5;

    /// <summary>
    /// The minimum value startDim device can have
    /// </summary>
    private const int DEVICE_MINIMUM_STARTDIM_MAX_VALUE = 0;

    /// <summary>
    /// Main method for validating the FeatureViewModel.
    /// </summary>
    /// <param name="viewModel">The FeatureViewModel object</param>
    internal static void ValidateViewModel(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        // Any other FeatureViewModel subtype is rejected with an ArgumentException rather than
        // ignored.
        var concreteViewModel = viewModel as DriverTemperatureProtectionViewModelData;

        if (concreteViewModel == null)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(DriverTemperatureProtectionViewModelData)));
        }

        if (concreteViewModel.IsValid)
        {
            // Only sets error states; values are not changed here. Stop dimming is checked against
            // its max and against start dimming, then shutdown against its max and against stop
            // dimming.
            GetShutdownMax(concreteViewModel);
            GetStopDimMax(concreteViewModel);
        }
    }

    /// <summary>
    /// Main method for applying the device limitations and
    /// standardizing the values in the model
    /// </summary>
    /// <param name="viewModel">The FeatureViewModel object. </param>
    internal static void ApplyViewModelRules(FeatureViewModel viewModel)
    {
        if (viewModel == null)
        {
            throw new ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        var concreteViewModel = viewModel as DriverTemperatureProtectionViewModelData;

        if (concreteViewModel == null)
        {
            throw new ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, nameof(DriverTemperatureProtectionViewModelData)));
        }

        if (concreteViewModel.IsValid)
        {
            if (concreteViewModel.HasShutdown)
            {
                // The shutdown feature is not available when the device max is below the minimum.
                if (concreteViewModel.ShutDown.Max < DEVICE_MINIMUM_SHUTDOWN_MAX_VALUE)
                {
                    concreteViewModel.ShutDown.Status = ParameterStatus.Error;
                    concreteViewModel.ShutDown.StatusMessage = string.Format(Strings.LocalizedText04, Strings.LocalizedText06);
                }
            }

            // The stopDim feature is not available when the device max is below the minimum.
            if (concreteViewModel.HasStopDim)
            {
                // A device whose stop dimming max is below 5 cannot support stop dimming.
                if (concreteViewModel.StopDim.Max < DEVICE_MINIMUM_STOPDIM_MAX_VALUE)
                {
                    concreteViewModel.StopDim.Status = ParameterStatus.Error;
                    concreteViewModel.StopDim.StatusMessage = string.Format(Strings.LocalizedText04, Strings.LocalizedText05);
                }
            }

            // The startDim feature is not available when the device max is zero.
            if (concreteViewModel.StartDim.Max == DEVICE_MINIMUM_STARTDIM_MAX_VALUE)
            {
                concreteViewModel.StartDim.Status = ParameterStatus.Error;
                concreteViewModel.StartDim.StatusMessage = string.Format(Strings.LocalizedText04, Strings.LocalizedText07);
            }
        }

        // IsValid is checked again because the device limit checks above can set parameters to
        // error, and the adjustments run only if the model is still valid.
        if (concreteViewModel.IsValid)
        {
            // Order matters: stop dimming is adjusted toward shutdown first, then start dimming is
            // pulled below the adjusted stop dimming, so the dimming distance is checked against
            // the final stop dimming value.
            GetStopDimR5(concreteViewModel);
            AdjustStopDimToShutdown(concreteViewModel);
            GetStartDimMax(concreteViewModel);
        }
    }

    /// <summary>
    /// Validates the stop dimming parameters when stop dimming is not disabled.
    /// If the stop dimming value is greater than its max value, the stop dimming status is set to error.
    /// If start dimming plus the dimming distance exceeds stop dimming, the start dimming status is set to error.
    /// </summary>
    /// <param name="concreteViewModel">The concreteViewModel must contain stop dimming and start dimming data</param>
    private static void GetShutdownMax(
        DriverTemperatureProtectionViewModelData concreteViewModel)
    {
        if (concreteViewModel.HasStopDim)
        {
            byte stopDimValue = concreteViewModel.StopDim.Value;

            // A value equal to the disabled value means the threshold is switched off, so no range
            // or distance check applies.
            if (!stopDimValue.Equals(concreteViewModel.StopDimDisabledValue))
            {
                if (concreteViewModel.StopDim.Value > concreteViewModel.StopDimMaxValue)
                {
                    concreteViewModel.StopDim.Status = ParameterStatus.Error;
                    concreteViewModel.StopDim.StatusMessage = string.Format(Strings.LocalizedText04, Strings.LocalizedText05);
                }

                // Start dimming must stay at least DimDistance below stop dimming. Example: start
                // 60, distance 10, stop 65 fails because 70 > 65.
                if (concreteViewModel.StartDim.Value + concreteViewModel.DimDistance > concreteViewModel.StopDim.Value)
                {
                    concreteViewModel.StartDim.Status = ParameterStatus.Error;
                    concreteViewModel.StartDim.StatusMessage = string.Format(Strings.LocalizedText02, concreteViewModel.DimDistance);
                }
            }
        }
    }

    /// <summary>
    /// Validates the shutdown parameters when shutdown is not disabled.
    /// If the shutdown value is greater than its max value, the shutdown status is set to error.
    /// Without the DtlLock exchange tag, stop dimming plus the minimum margin must not exceed shutdown.
    /// </summary>
    /// <param name="concreteViewModel">data with has Shutdown, ShutDown Data, StopDim.</param>
    private static void GetStopDimMax(DriverTemperatureProtectionViewModelData concreteViewModel)
    {
        if (concreteViewModel.HasShutdown)
        {
            byte shutDownValue = concreteViewModel.ShutDown.Value;

            if (!shutDownValue.Equals(concreteViewModel.ShutDownDisabledValue))
            {
                if (concreteViewModel.ShutDown.Value > concreteViewModel.ShutDownMaxValue)
                {
                    concreteViewModel.ShutDown.Status = ParameterStatus.Error;
                    concreteViewModel.ShutDown.StatusMessage = string.Format(Strings.LocalizedText04, Strings.LocalizedText06);
                }

                // With the DtlLock exchange tag present, the stop dimming to shutdown margin is
                // not enforced.
                if (!FeatureViewModel.ExchangeTags.ContainsKey(FeatureSet.DtlLock.FeatureId))
                {
                    // Example: stop dimming 78, margin 5, shutdown 80 gives 83 > 80, so stop
                    // dimming is flagged.
                    if (concreteViewModel.StopDim.Value + concreteViewModel.StopDimShutdownMinimumMargin > concreteViewModel.ShutDown.Value)
                    {
                        concreteViewModel.StopDim.Status = ParameterStatus.Error;
                        concreteViewModel.StopDim.StatusMessage = string.Format(Strings.LocalizedText03, concreteViewModel.StopDimShutdownMinimumMargin);
                    }
                }
            }
        }
    }

    /// <summary>
    /// If the shutdown value is not disabled and greater than its max value,
    /// it is set to the shutdown max value.
    /// </summary>
    /// <param name="tempModel">data with has Shutdown, ShutDown Data, StopDim.</param>
    private static void GetStopDimR5(DriverTemperatureProtectionViewModelData tempModel)
    {
        if (tempModel.HasShutdown)
        {
            byte shutDownValue = tempModel.ShutDown.Value;

            if (!shutDownValue.Equals(tempModel.ShutDownDisabledValue))
            {
                if (tempModel.ShutDown.Value > tempModel.ShutDownMaxValue)
                {
                    // The status is reset to OK because the value was just replaced by a value the
                    // code sets itself.
                    tempModel.ShutDown.Value = tempModel.ShutDownMaxValue;
                    tempModel.ShutDown.Status = ParameterStatus.Valid;
                    tempModel.ShutDown.StatusMessage = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// If stop dimming is not disabled and exceeds its max value, it is set to the stop dimming max value.
    /// Without the DtlLock exchange tag, stop dimming is lowered to shutdown minus the minimum margin
    /// when it is too close to shutdown, or flagged as error when it equals shutdown.
    ///</summary>
    ///<param name="tempModel">The tempModel. data with HasStopDim, HasShutdown, StopDim,
    ///StopDimShutdownMinimumMargin and StopDimMaxValue must be included in this data</param>
    private static void AdjustStopDimToShutdown(DriverTemperatureProtectionViewModelData tempModel)
    {
        if (tempModel.HasStopDim)
        {
            byte stopDimValue = tempModel.StopDim.Value;

            if (!stopDimValue.Equals(tempModel.StopDimDisabledValue))
            {
                byte stopDim = tempModel.StopDim.Value;
                byte minStopDim = tempModel.StopDimMaxValue;

                if (stopDim > minStopDim)
                {
                    // When stop dimming is above its max, it is set to StopDimMaxValue, and its
                    // error state is cleared.
                    tempModel.StopDim.Value = minStopDim;
                    tempModel.StopDim.Status = ParameterStatus.Valid;
                    tempModel.StopDim.StatusMessage = string.Empty;
                }
            }
        }

        // This second step also runs when stop dimming is disabled, since only HasStopDim and the
        // DtlLock tag are checked here.
        if (!FeatureViewModel.ExchangeTags.ContainsKey(FeatureSet.DtlLock.FeatureId) && tempModel.HasStopDim)
        {
            byte shutdownValue = tempModel.ShutDown.Value;

            // A disabled shutdown value skips the margin adjustment.
            if (!shutdownValue.Equals(tempModel.ShutDownDisabledValue) && tempModel.StopDim.Value + tempModel.StopDimShutdownMinimumMargin > tempModel.ShutDown.Value)
            {
                // A shutdown value below the margin would make the lowered stop dimming value
                // negative, so the method returns and leaves stop dimming unchanged.
                if (tempModel.ShutDown.Value < tempModel.StopDimShutdownMinimumMargin)
                {
                    return;
                }

                // Equal stop dimming and shutdown values are flagged as an error instead of being
                // moved.
                if (tempModel.StopDim.Value == tempModel.ShutDown.Value)
                {
                    tempModel.StopDim.Status = ParameterStatus.Error;
                    tempModel.StopDim.StatusMessage = string.Format(Strings.LocalizedText03, tempModel.StopDimShutdownMinimumMargin);
                }
                else
                {
                    // Only reached when ShutDown.Value is at least the margin, so the subtraction
                    // never goes below zero and Convert.ToByte never throws. Example: shutdown 80,
                    // margin 5 gives stop dimming 75.
                    tempModel.StopDim.Value = Convert.ToByte(tempModel.ShutDown.Value - tempModel.StopDimShutdownMinimumMargin);
                    tempModel.StopDim.Status = ParameterStatus.Valid;
                    tempModel.StopDim.StatusMessage = string.Empty;
                }
            }
        }
    }

    /// <summary>
    ///If start dimming plus the dimming distance exceeds stop dimming,
    ///start dimming is lowered by the excess when it is large enough.
    ///</summary>
    ///<param name="tempModel">The temp model. Data with HasStopDim, StopDim, DimDistance and StartDim.</param>
    private static void GetStartDimMax(DriverTemperatureProtectionViewModelData tempModel)
    {
        if (tempModel.HasStopDim)
        {
            // The sum is computed as int, so a byte value plus the distance cannot wrap before the
            // comparison.
            int shutdownMinusStopDimMargin = tempModel.StartDim.Value + tempModel.DimDistance;
            byte stopDimMaxValue = tempModel.StopDim.Value;

            if (shutdownMinusStopDimMargin > stopDimMaxValue)
            {
                int shutdownMinusStopDimMarginMinusThermalGap = tempModel.StartDim.Value + tempModel.DimDistance - tempModel.StopDim.Value;

                // When the excess is larger than start dimming itself, start dimming is left as it
                // is, because lowering it would go below zero.
                if (tempModel.StartDim.Value >= shutdownMinusStopDimMarginMinusThermalGap)
                {
                    // The excess is never larger than StartDim.Value here, so the result stays in
                    // byte range. Example: start 60, distance 10, stop 65 gives excess 5 and a new
                    // start dimming value of 55.
                    tempModel.StartDim.Value = Convert.ToByte(tempModel.StartDim.Value - shutdownMinusStopDimMarginMinusThermalGap);
                    tempModel.StartDim.Status = ParameterStatus.Valid;
                    tempModel.StartDim.StatusMessage = string.Empty;
                }
            }
        }
    }
}
