/*
 * Validates tunable white view-model data by marking individual parameters invalid, each with a
 * status and a formatted message, instead of throwing. The only exceptions are for a null model or
 * one of the wrong type, which raise ArgumentException. Validate runs three passes in a fixed
 * order: range checks on the physical Tc values, a check that the selected light-output mode is
 * allowed by the control options, and ordering checks across the warmest, coolest, power-on and
 * system-failure Tc values. ValidateTunableWhite repeats the type check and then hands the model
 * to Validate. Parameters are only ever set invalid here, never back to valid, and a later check
 * can overwrite an earlier message on the same parameter.
 */
using FeatureGenerics;
using FeatureGenerics.ViewModel;
using FeatureTunableWhite;
using Utility;

/// <summary>
/// Used to validate the parameters affected by changes in the UI
/// </summary>
internal static class TunableWhiteValidator2
{
    /// <summary>
    /// checks to see if the parameter data being set in the view model is valid and if not sets the parameter to
    /// invalid, assumes that the data is a valid tunable white model data
    /// </summary>
    /// <param name="viewModel">the parameter data to be check for validity</param>
    internal static void Validate(FeatureViewModel viewModel)
    {
        // A null model throws ArgumentException before the type check, so callers get the same
        // exception type for null and for wrong-type input.
        if (viewModel == null)
        {
            throw new System.ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        // The pattern match both tests the runtime type and binds the typed model. Because the
        // three passes run in this order, the later message wins when two passes flag the same
        // parameter.
        if (viewModel is TunableWhiteViewModelData model)
        {
            ValidateAndSetDownstreamParameters(model);
            ValidateLightOutputOverTc(model);
            ValidateTcOrder(model);
        }
        else
        {
            throw new System.ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, Strings.TW_FeatureFriendlyName));
        }
    }
    /// <summary>
    /// checks that the view model holds tunable white model data and then validates all of its parameters
    /// </summary>
    /// <param name="viewModel">the parameter data to be check for validity</param>
    internal static void ValidateTunableWhite(FeatureViewModel viewModel)
    {
        // Uses the same null and type guards as Validate, so it throws the same exceptions; the
        // typed model is then passed to Validate, which checks it again.
        if (viewModel == null)
        {
            throw new System.ArgumentException(FeatureGenericStrings.Validator_ViewModelIsNull);
        }

        if (viewModel is TunableWhiteViewModelData model)
        {
            Validate(model);
        }
        else
        {
            throw new System.ArgumentException(string.Format(FeatureGenericStrings.Validator_IncorrectModelProvided, Strings.TW_FeatureFriendlyName));
        }
    }
    /// <summary>
    /// checks to see if the tunable white parameters being set in the view model are valid and if not sets the parameter to
    /// invalid
    /// </summary>
    /// <param name="viewModel">the parameter data to be check for validity</param>
    private static void ValidateAndSetDownstreamParameters(TunableWhiteViewModelData viewModel)
    {
        // Equal values also fail: warmest 4000 and coolest 4000 flag both parameters. The range
        // checks below can replace this message on TcPhysicalWarmest or TcPhysicalCoolest.
        if (viewModel.TcPhysicalCoolest.Value <= viewModel.TcPhysicalWarmest.Value)
        {
            viewModel.TcPhysicalWarmest.StatusMessage = Strings.LocalizedText30;
            viewModel.TcPhysicalCoolest.StatusMessage = Strings.LocalizedText30;
            viewModel.TcPhysicalWarmest.Status = (ParameterStatus)LocalizationDefaults.InvalidParameter;
            viewModel.TcPhysicalCoolest.Status = (ParameterStatus)LocalizationDefaults.InvalidParameter;
        }
        // In TC mode, the lower limit for the warmest physical Tc depends on light-output
        // flexibility, while the upper limit for the coolest is the same in both cases.
        if (viewModel.ConfigurationMethod.Value == TunableWhiteDefaults.CONFIGURATION_BY_TC)
        {
            if (viewModel.FlexTuneProperties.Value == TunableWhiteDefaults.LIGHT_OUTPUT_FLEXIBLE)
            {
                // Flexible output allows the extended lower limit. Warmest 1900 passes here
                // because 1900 >= 1798, but it would fail the constant-output check below because
                // 1900 < 2116.
                if (viewModel.TcPhysicalWarmest.Value < TunableWhiteDefaults.EXTEND_MIN_TC_VALUE)
                {
                    viewModel.TcPhysicalWarmest.StatusMessage = string.Format(Strings.LocalizedText24,
                                                                              TunableWhiteDefaults.EXTEND_MIN_TC_VALUE);
                    viewModel.TcPhysicalWarmest.Status = (ParameterStatus)LocalizationDefaults.InvalidParameter;
                }
            }
            else
            {
                if (viewModel.TcPhysicalWarmest.Value < TunableWhiteDefaults.MIN_TC_VALUE)
                {
                    viewModel.TcPhysicalWarmest.StatusMessage = string.Format(Strings.LocalizedText24,
                                                                              TunableWhiteDefaults.MIN_TC_VALUE);
                    viewModel.TcPhysicalWarmest.Status = (ParameterStatus)LocalizationDefaults.InvalidParameter;
                }
            }
            // Runs for both flexibility settings: coolest 7042 passes and 7043 is flagged.
            if (viewModel.TcPhysicalCoolest.Value > TunableWhiteDefaults.MAX_TC_VALUE)
            {
                viewModel.TcPhysicalCoolest.StatusMessage = string.Format(Strings.LocalizedText23,
                                                                          TunableWhiteDefaults.MAX_TC_VALUE);
                viewModel.TcPhysicalCoolest.Status = (ParameterStatus)LocalizationDefaults.InvalidParameter;

            }
        }
        // In XY mode, flexibility chooses the XY bounds, and a failure marks both x and y of the
        // warm or cool point with the same message.
        if (viewModel.ConfigurationMethod.Value == TunableWhiteDefaults.CONFIGURATION_BY_XY)
        {
            // Flexible output uses the extended XY range of 1500 to 9999 instead of 1000 to 10000,
            // which is tighter at both ends.
            if (viewModel.FlexTuneProperties.Value == TunableWhiteDefaults.LIGHT_OUTPUT_FLEXIBLE)
            {
                if (viewModel.TcPhysicalWarmest.Value < TunableWhiteDefaults.EXTEND_MIN_XY_VALUE)
                {
                    viewModel.WarmX.StatusMessage = string.Format(Strings.LocalizedText02,
                                                                  TunableWhiteDefaults.EXTEND_MIN_XY_VALUE);
                    viewModel.WarmX.Status = (ParameterStatus)LocalizationDefaults.InvalidParameter;
                    viewModel.WarmY.StatusMessage = string.Format(Strings.LocalizedText02,
                                                                  TunableWhiteDefaults.EXTEND_MIN_XY_VALUE);
                    viewModel.WarmY.Status = (ParameterStatus)LocalizationDefaults.InvalidParameter;
                }
                if (viewModel.TcPhysicalCoolest.Value > TunableWhiteDefaults.EXTEND_MAX_XY_VALUE)
                {
                    viewModel.CoolX.StatusMessage = string.Format(Strings.LocalizedText01,
                                                                  TunableWhiteDefaults.EXTEND_MAX_XY_VALUE);
                    viewModel.CoolX.Status = (ParameterStatus)LocalizationDefaults.InvalidParameter;
                    viewModel.CoolY.StatusMessage = string.Format(Strings.LocalizedText01,
                                                                  TunableWhiteDefaults.EXTEND_MAX_XY_VALUE);
                    viewModel.CoolY.Status = (ParameterStatus)LocalizationDefaults.InvalidParameter;
                }
            }
            else
            {
                if (viewModel.TcPhysicalWarmest.Value < TunableWhiteDefaults.MIN_XY_VALUE)
                {
                    viewModel.WarmX.StatusMessage = string.Format(Strings.LocalizedText02,
                                                                  TunableWhiteDefaults.MIN_XY_VALUE);
                    viewModel.WarmX.Status = (ParameterStatus)LocalizationDefaults.InvalidParameter;
                    viewModel.WarmY.StatusMessage = string.Format(Strings.LocalizedText02,
                                                                  TunableWhiteDefaults.MIN_XY_VALUE);
                    viewModel.WarmY.Status = (ParameterStatus)LocalizationDefaults.InvalidParameter;
                }
                if (viewModel.TcPhysicalCoolest.Value > TunableWhiteDefaults.MAX_XY_VALUE)
                {
                    viewModel.CoolX.StatusMessage = string.Format(Strings.LocalizedText01,
                                                                  TunableWhiteDefaults.MAX_XY_VALUE);
                    viewModel.CoolX.Status = (ParameterStatus)LocalizationDefaults.InvalidParameter;
                    viewModel.CoolY.StatusMessage = string.Format(Strings.LocalizedText01,
                                                                  TunableWhiteDefaults.MAX_XY_VALUE);
                    viewModel.CoolY.Status = (ParameterStatus)LocalizationDefaults.InvalidParameter;
                }
            }
        }
    }
    /// <summary>
    /// This is to check the power outout over tc is valid
    /// </summary>
    /// <param name="viewModel">view model for tunable white</param>
    private static void ValidateLightOutputOverTc(TunableWhiteViewModelData viewModel)
    {
        // IsBitSet receives the selected light-output value and the options mask. A false result
        // means the selected mode is not offered, so the parameter is flagged.
        bool isbitset = Calculation.IsBitSet(viewModel.LightOutputOverTc.Value, viewModel.CctLightOutputControlOptions);
        if (!isbitset)
        {
            viewModel.LightOutputOverTc.Status = (ParameterStatus)LocalizationDefaults.InvalidParameter;
            // The selected value also indexes LightOutputOverTcList to name the mode in the
            // message. A value other than 0 or 1 makes the Dictionary indexer throw
            // KeyNotFoundException.
            viewModel.LightOutputOverTc.StatusMessage = string.Format(Strings.LocalizedText26, TunableWhiteDefaults.LightOutputOverTcList
                                                                          [viewModel.LightOutputOverTc.Value]);
        }
    }

    /// <summary>
    /// checks to see that the Tc values are in the correct order
    /// </summary>
    /// <param name="viewModel">the tc order validation</param>
    private static void ValidateTcOrder(TunableWhiteViewModelData viewModel)
    {
        // If warmest is above coolest, both are flagged, and each message cites the other
        // endpoint. With warmest 5000 and coolest 3000, warmest gets the text used for maxima with
        // 3000, and coolest gets the text used for minima with 5000.
        ushort tempTcWarmVal = viewModel.TcWarmest.Value;
        ushort tempTcCoolVal = viewModel.TcCoolest.Value;
        if (tempTcWarmVal > tempTcCoolVal)
        {
            //set warmPoint error
            viewModel.TcCoolest.Status = (ParameterStatus)LocalizationDefaults.InvalidParameter;
            viewModel.TcWarmest.Status = (ParameterStatus)LocalizationDefaults.InvalidParameter;
            viewModel.TcWarmest.StatusMessage = string.Format(Strings.LocalizedText23, viewModel.TcCoolest.Value);
            viewModel.TcCoolest.StatusMessage = string.Format(Strings.LocalizedText24, viewModel.TcWarmest.Value);
        }

        // Power-on Tc must lie within TcWarmest to TcCoolest, inclusive at both ends. When warmest
        // exceeds coolest, both tests can fail and the second message replaces the first: with
        // warmest 5000, coolest 3000 and power-on 4000, the final message cites 3000.
        if (viewModel.PowerOnTc.Value < viewModel.TcWarmest.Value)
        {
            //set error
            viewModel.PowerOnTc.Status = (ParameterStatus)LocalizationDefaults.InvalidParameter;
            viewModel.PowerOnTc.StatusMessage = string.Format(Strings.LocalizedText24, viewModel.TcWarmest.Value);
        }
        if (viewModel.PowerOnTc.Value > viewModel.TcCoolest.Value)
        {
            //set error
            viewModel.PowerOnTc.Status = (ParameterStatus)LocalizationDefaults.InvalidParameter;
            viewModel.PowerOnTc.StatusMessage = string.Format(Strings.LocalizedText23, viewModel.TcCoolest.Value);
        }

        // System-failure Tc follows the same inclusive range and the same overwrite order as
        // power-on Tc.
        if (viewModel.SystemFailureTc.Value < viewModel.TcWarmest.Value)
        {
            //set error
            viewModel.SystemFailureTc.Status = (ParameterStatus)LocalizationDefaults.InvalidParameter;
            viewModel.SystemFailureTc.StatusMessage = string.Format(Strings.LocalizedText24, viewModel.TcWarmest.Value);
        }
        if (viewModel.SystemFailureTc.Value > viewModel.TcCoolest.Value)
        {
            //set error
            viewModel.SystemFailureTc.Status = (ParameterStatus)LocalizationDefaults.InvalidParameter;
            viewModel.SystemFailureTc.StatusMessage = string.Format(Strings.LocalizedText23, viewModel.TcCoolest.Value);
        }
    }
}
