/*
 * Checks a tunable-white view model for consistency. Problems are reported by setting Status to
 * Error and a localized StatusMessage on the offending parameters, not by throwing; only a null or
 * wrongly typed model throws ArgumentException. Both entry points end in Validate, which runs the
 * warm/cool point checks before the light output check. No check here clears a status, so results
 * build on whatever the parameters already carried. A later check can also overwrite an earlier
 * message on the same parameter.
 */
using FeatureGenerics.ViewModel;
using FeatureTunableWhite;
using System;
using Utility;

internal static class TunableWhiteValidator
{
    internal static void Validate(FeatureViewModel viewModel)
    {
        if (viewModel == null)
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);

        // The as-cast yields null for any FeatureViewModel that is not this data type, so wrong
        // types are rejected here and the two casts below cannot produce null.
        if ((viewModel as TunableWhiteWithoutDALI209ViewModelData) == null)
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided,
                ModuleIdentifier.MODULE_IDENTIFIER_CCTFLEXTUNE));

        ValidateCctFlexTuneWarmCoolPoint(viewModel as TunableWhiteWithoutDALI209ViewModelData);
        ValidateOutputSettings(viewModel as TunableWhiteWithoutDALI209ViewModelData);
    }

    internal static void ValidateTunableWhite(FeatureViewModel viewModel)
    {
        if (viewModel == null)
            throw new ArgumentException(FeatureGenerics.FeatureGenericStrings.Validator_ViewModelIsNull);

        TunableWhiteWithoutDALI209ViewModelData model = viewModel as TunableWhiteWithoutDALI209ViewModelData;
        if (model == null)
            throw new ArgumentException(string.Format(FeatureGenerics.FeatureGenericStrings.Validator_IncorrectModelProvided,
                ModuleIdentifier.MODULE_IDENTIFIER_CCTFLEXTUNE));

        // Validate repeats the null and type checks on the already cast model, then runs the
        // parameter checks.
        Validate(model);
    }

    private static void ValidateCctFlexTuneWarmCoolPoint(TunableWhiteWithoutDALI209ViewModelData viewModel)
    {
        int coolestPoint = viewModel.TcPhysicalCoolest.Value;
        int warmestPoint = viewModel.TcPhysicalWarmest.Value;

        // Equal values also count as an error, because the coolest point must lie strictly above
        // the warmest. Both parameters get the same message so either field shows the conflict.
        if (coolestPoint <= warmestPoint)
        {
            viewModel.TcPhysicalWarmest.StatusMessage = Strings.LocalizedText30;
            viewModel.TcPhysicalCoolest.StatusMessage = Strings.LocalizedText30;
            viewModel.TcPhysicalWarmest.Status = ParameterStatus.Error;
            viewModel.TcPhysicalCoolest.Status = ParameterStatus.Error;
        }

        //switching to factory
        if (viewModel.ConfigurationMethod.Value == (int)ManualValueOrFactory.Factory)
        {
            // In Factory mode the minimum warmest point depends on whether FlexTuneProperties is
            // Sequencer or any other value. A failure here overwrites the message set above: for
            // example, coolest <= warmest together with warmest below the default leaves
            // TcPhysicalWarmest showing only LocalizedText24.
            if (viewModel.FlexTuneProperties.Value == (int)FlexTuneProp.Sequencer)
            {
                if (viewModel.TcPhysicalWarmest.Value < TunableWhiteDefaults.TcSequencerWarmFmDefault)
                {
                    viewModel.TcPhysicalWarmest.StatusMessage = string.Format(Strings.LocalizedText24, TunableWhiteDefaults.TcSequencerWarmFmDefault);
                    viewModel.TcPhysicalWarmest.Status = ParameterStatus.Error;
                }
            }
            else
            {
                if (viewModel.TcPhysicalWarmest.Value < TunableWhiteDefaults.TcPatternWarmFmDefault)
                {
                    viewModel.TcPhysicalWarmest.StatusMessage = string.Format(Strings.LocalizedText24, TunableWhiteDefaults.TcPatternWarmFmDefault);
                    viewModel.TcPhysicalWarmest.Status = ParameterStatus.Error;
                }
            }

            // In Factory mode the coolest upper bound is one fixed limit, whatever
            // FlexTuneProperties holds.
            if (viewModel.TcPhysicalCoolest.Value > TunableWhiteDefaults.TcFmHighCoolTemp)
            {
                viewModel.TcPhysicalCoolest.StatusMessage = string.Format(Strings.LocalizedText23, TunableWhiteDefaults.TcFmHighCoolTemp);
                viewModel.TcPhysicalCoolest.Status = ParameterStatus.Error;
            }
        }

        //switching to FactoryMin
        if (viewModel.ConfigurationMethod.Value == (int)ManualValueOrFactory.FactoryMin)
        {
            // FactoryMin uses the same warm thresholds as Factory, but it reports on both WarmX
            // and WarmY rather than on TcPhysicalWarmest.
            if (viewModel.FlexTuneProperties.Value == (int)FlexTuneProp.Sequencer)
            {
                if (viewModel.TcPhysicalWarmest.Value < TunableWhiteDefaults.TcSequencerWarmFmDefault)
                {
                    viewModel.WarmX.StatusMessage = string.Format(Strings.LocalizedText02, TunableWhiteDefaults.TcSequencerWarmFmDefault);
                    viewModel.WarmX.Status = ParameterStatus.Error;
                    viewModel.WarmY.StatusMessage = string.Format(Strings.LocalizedText02, TunableWhiteDefaults.TcSequencerWarmFmDefault);
                    viewModel.WarmY.Status = ParameterStatus.Error;
                }
            }
            else
            {
                if (viewModel.TcPhysicalWarmest.Value < TunableWhiteDefaults.TcPatternWarmFmDefault)
                {
                    viewModel.WarmX.StatusMessage = string.Format(Strings.LocalizedText02, TunableWhiteDefaults.TcPatternWarmFmDefault);
                    viewModel.WarmX.Status = ParameterStatus.Error;
                    viewModel.WarmY.StatusMessage = string.Format(Strings.LocalizedText02, TunableWhiteDefaults.TcPatternWarmFmDefault);
                    viewModel.WarmY.Status = ParameterStatus.Error;
                }
            }

            // Unlike Factory mode, the cool limit here differs between Sequencer and other modes.
            // The return only ends the method, which has nothing left to run after this branch.
            if (viewModel.FlexTuneProperties.Value == (int)FlexTuneProp.Sequencer)
            {
                if (viewModel.TcPhysicalCoolest.Value > TunableWhiteDefaults.TcSequencerCoolFmDefault)
                {
                    viewModel.CoolX.StatusMessage = string.Format(Strings.LocalizedText01, TunableWhiteDefaults.TcSequencerCoolFmDefault);
                    viewModel.CoolX.Status = ParameterStatus.Error;
                    viewModel.CoolY.StatusMessage = string.Format(Strings.LocalizedText01, TunableWhiteDefaults.TcSequencerCoolFmDefault);
                    viewModel.CoolY.Status = ParameterStatus.Error;
                    return;
                }
            }
            else
            {
                if (viewModel.TcPhysicalCoolest.Value > TunableWhiteDefaults.TcPatternCoolFmDefault)
                {
                    viewModel.CoolX.StatusMessage = string.Format(Strings.LocalizedText01, TunableWhiteDefaults.TcPatternCoolFmDefault);
                    viewModel.CoolX.Status = ParameterStatus.Error;
                    viewModel.CoolY.StatusMessage = string.Format(Strings.LocalizedText01, TunableWhiteDefaults.TcPatternCoolFmDefault);
                    viewModel.CoolY.Status = ParameterStatus.Error;
                }
            }
        }
    }

    private static void ValidateOutputSettings(TunableWhiteWithoutDALI209ViewModelData viewModel)
    {
        // Calculation.IsBitSet receives the selected LightOutputOverTc value and
        // CctLightOutputControlOptions; a false result marks the selection as an error.
        bool cctLightOutputFlag = Calculation.IsBitSet(viewModel.LightOutputOverTc.Value, viewModel.CctLightOutputControlOptions);

        if (!cctLightOutputFlag)
        {
            viewModel.LightOutputOverTc.Status = ParameterStatus.Error;
            // The message names the selected entry by indexing LightOutputOverTcList with the same
            // value, so that value must be a valid index into the list.
            viewModel.LightOutputOverTc.StatusMessage = string.Format(Strings.LocalizedText26,
                TunableWhiteDefaults.LightOutputOverTcList[viewModel.LightOutputOverTc.Value]);
        }
    }

}
