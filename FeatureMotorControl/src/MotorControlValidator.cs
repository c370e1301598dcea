/*
 * Checks the pan, tilt and zoom settings of a motor-control view model in one of two ways.
 * ValidateViewModel only reports: where a minimum is above its maximum, or a current speed is
 * outside its limits, it sets an error status and message on the affected fields and changes no
 * values. ClampRanges repairs instead: it overwrites an out-of-bounds or reversed range with fixed
 * values and marks those fields InvalidValue. Both entry points first reject a null model or one
 * of another type, then run the same per-axis steps in tilt, pan, zoom order.
 */
using FeatureGenerics.ViewModel;
using FeatureMotorControl;
using System;

static class MotorControlValidator
{
    /// <summary>
    /// Marks fields only with ParameterStatus.Error and never clears a status, so a field that
    /// passes keeps whatever status it had before the call.
    /// </summary>
    static internal void ValidateViewModel(FeatureViewModel viewModel)
    {
        if (viewModel == null)
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);

        // The type pattern both rejects other FeatureViewModel subtypes and binds vm for the
        // per-axis checks below.
        if (viewModel is MotorControlViewModelData vm == false)
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, typeof(MotorControlViewModelData).Name));

        // The three axes are independent; each check runs whether or not an earlier axis failed.
        ValidateTilt(vm);
        ValidatePan(vm);
        ValidateZoom(vm);
    }
    /// <summary>
    /// Unlike ValidateViewModel, this changes the model's values, and it checks only the range
    /// fields, not speeds.
    /// </summary>
    static internal void ClampRanges(FeatureViewModel viewModel)
    {
        if (viewModel == null)
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);

        if (viewModel is MotorControlViewModelData vm == false)
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided, typeof(MotorControlViewModelData).Name));

        ValidateTiltForManager(vm);
        ValidatePanForManager(vm);
        ValidateZoomForManager(vm);
    }

    /// <summary>
    /// Compares plain ints from each parameter's Value, so equal minimum and maximum pass.
    /// </summary>
    static private void ValidateTilt(MotorControlViewModelData viewModel)
    {
        int minTiltRange = viewModel.MinTiltRange.Value;
        int maxTiltRange = viewModel.MaxTiltRange.Value;

        // Both ends get the error, since either one could be the wrong one.
        if (minTiltRange > maxTiltRange)
        {
            viewModel.MinTiltRange.StatusMessage = Strings.MinTiltRangeInvaid;
            viewModel.MaxTiltRange.StatusMessage = Strings.MaxTiltRangeInvaid;
            viewModel.MinTiltRange.Status = ParameterStatus.Error;
            viewModel.MaxTiltRange.Status = ParameterStatus.Error;
        }

        int minTiltSpeed = viewModel.MinTiltSpeed.Value;
        int maxTiltSpeed = viewModel.MaxTiltSpeed.Value;

        if (minTiltSpeed > maxTiltSpeed)
        {
            viewModel.MinTiltSpeed.StatusMessage = Strings.MinTiltSpeedInvaid;
            viewModel.MaxTiltSpeed.StatusMessage = Strings.MaxTiltSpeedInvaid;
            viewModel.MinTiltSpeed.Status = ParameterStatus.Error;
            viewModel.MaxTiltSpeed.Status = ParameterStatus.Error;
        }

        // Uses the speed limits even when they were just flagged as reversed; with minimum 10 and
        // maximum 5, any current speed fails, because 7 is below 10 and 12 is above 5.
        if (viewModel.CurrentTiltSpeed.Value < minTiltSpeed || viewModel.CurrentTiltSpeed.Value > maxTiltSpeed)
        {
            viewModel.CurrentTiltSpeed.StatusMessage = Strings.CurrentTiltSpeedInvaid;
            viewModel.CurrentTiltSpeed.Status = ParameterStatus.Error;
        }
    }

    /// <summary>
    /// Same three checks as ValidateTilt, applied to the pan fields.
    /// </summary>
    static private void ValidatePan(MotorControlViewModelData viewModel)
    {
        int minPanRange = viewModel.MinPanRange.Value;
        int maxPanRange = viewModel.MaxPanRange.Value;

        if (minPanRange > maxPanRange)
        {
            viewModel.MinPanRange.StatusMessage = Strings.MinPanRangeInvaid;
            viewModel.MaxPanRange.StatusMessage = Strings.MaxPanRangeInvaid;
            viewModel.MinPanRange.Status = ParameterStatus.Error;
            viewModel.MaxPanRange.Status = ParameterStatus.Error;
        }

        int minPanSpeed = viewModel.MinPanSpeed.Value;
        int maxPanSpeed = viewModel.MaxPanSpeed.Value;

        if (minPanSpeed > maxPanSpeed)
        {
            viewModel.MinPanSpeed.StatusMessage = Strings.MinPanSpeedInvaid;
            viewModel.MaxPanSpeed.StatusMessage = Strings.MaxPanSpeedInvaid;
            viewModel.MinPanSpeed.Status = ParameterStatus.Error;
            viewModel.MaxPanSpeed.Status = ParameterStatus.Error;
        }

        if (viewModel.CurrentPanSpeed.Value < minPanSpeed || viewModel.CurrentPanSpeed.Value > maxPanSpeed)
        {
            viewModel.CurrentPanSpeed.StatusMessage = Strings.CurrentPanSpeedInvaid;
            viewModel.CurrentPanSpeed.Status = ParameterStatus.Error;
        }
    }

    /// <summary>
    /// Same three checks as ValidateTilt, applied to the zoom fields.
    /// </summary>
    static private void ValidateZoom(MotorControlViewModelData viewModel)
    {
        int minZoomRange = viewModel.MinZoomRange.Value;
        int maxZoomRange = viewModel.MaxZoomRange.Value;

        if (minZoomRange > maxZoomRange)
        {
            viewModel.MinZoomRange.StatusMessage = Strings.MinZoomRangeInvaid;
            viewModel.MaxZoomRange.StatusMessage = Strings.MaxZoomRangeInvaid;
            viewModel.MinZoomRange.Status = ParameterStatus.Error;
            viewModel.MaxZoomRange.Status = ParameterStatus.Error;
        }

        int minZoomSpeed = viewModel.MinZoomSpeed.Value;
        int maxZoomSpeed = viewModel.MaxZoomSpeed.Value;

        if (minZoomSpeed > maxZoomSpeed)
        {
            viewModel.MinZoomSpeed.StatusMessage = Strings.MinZoomSpeedInvaid;
            viewModel.MaxZoomSpeed.StatusMessage = Strings.MaxZoomSpeedInvaid;
            viewModel.MinZoomSpeed.Status = ParameterStatus.Error;
            viewModel.MaxZoomSpeed.Status = ParameterStatus.Error;
        }

        if (viewModel.CurrentZoomSpeed.Value < minZoomSpeed || viewModel.CurrentZoomSpeed.Value > maxZoomSpeed)
        {
            viewModel.CurrentZoomSpeed.StatusMessage = Strings.CurrentZoomSpeedInvaid;
            viewModel.CurrentZoomSpeed.Status = ParameterStatus.Error;
        }
    }

    /// <summary>
    /// Replaces the whole tilt range and its step count at once, so the three fields stay
    /// consistent after the reset.
    /// </summary>
    static private void ValidateTiltForManager(MotorControlViewModelData viewModel)
    {
        // Checks the minimum field against its own Min bound, the maximum field against its own
        // Max bound, and their order; a minimum of 50 with a maximum of 30 fails the third test.
        if (viewModel.MinTiltRange.Value < viewModel.MinTiltRange.Min
            || viewModel.MaxTiltRange.Value > viewModel.MaxTiltRange.Max
            || viewModel.MinTiltRange.Value > viewModel.MaxTiltRange.Value)
        {
            // The reset values are constants, not taken from Min or Max, and are applied together
            // with TiltFullRangeSteps.
            viewModel.MinTiltRange.Value = 20;
            viewModel.MaxTiltRange.Value = 40;
            viewModel.TiltFullRangeSteps.Value = 19;
            // InvalidValue, not Error, marks these fields as ones that were rewritten rather than
            // only reported.
            viewModel.MinTiltRange.Status = ParameterStatus.InvalidValue;
            viewModel.MaxTiltRange.Status = ParameterStatus.InvalidValue;
            viewModel.TiltFullRangeSteps.Status = ParameterStatus.InvalidValue;
        }
    }

    /// <summary>
    /// Same test and reset as ValidateTiltForManager, for pan, using reset values 10 and 13 and
    /// step count 19.
    /// </summary>
    static private void ValidatePanForManager(MotorControlViewModelData viewModel)
    {
        if (viewModel.MinPanRange.Value < viewModel.MinPanRange.Min
            || viewModel.MaxPanRange.Value > viewModel.MaxPanRange.Max
            || viewModel.MinPanRange.Value > viewModel.MaxPanRange.Value)
        {
            viewModel.MinPanRange.Value = 10;
            viewModel.MaxPanRange.Value = 13;
            viewModel.PanFullRangeSteps.Value = 19;
            viewModel.MinPanRange.Status = ParameterStatus.InvalidValue;
            viewModel.MaxPanRange.Status = ParameterStatus.InvalidValue;
            viewModel.PanFullRangeSteps.Status = ParameterStatus.InvalidValue;
        }
    }

    /// <summary>
    /// Same test and reset for zoom, with the same reset values as pan.
    /// </summary>
    static private void ValidateZoomForManager(MotorControlViewModelData viewModel)
    {
        if (viewModel.MinZoomRange.Value < viewModel.MinZoomRange.Min
            || viewModel.MaxZoomRange.Value > viewModel.MaxZoomRange.Max
            || viewModel.MinZoomRange.Value > viewModel.MaxZoomRange.Value)
        {
            viewModel.MinZoomRange.Value = 10;
            viewModel.MaxZoomRange.Value = 13;
            viewModel.ZoomFullRangeSteps.Value = 19;
            viewModel.MinZoomRange.Status = ParameterStatus.InvalidValue;
            viewModel.MaxZoomRange.Status = ParameterStatus.InvalidValue;
            viewModel.ZoomFullRangeSteps.Status = ParameterStatus.InvalidValue;
        }
    }
}
